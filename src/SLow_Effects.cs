/*
 * Runs the slow-motion effect. Start_Slow slides this object into view, enables two low-pass
 * filters, pauses spawning and then restarts it with a longer spawn time, and slides the object
 * away about 9.2 seconds later. Layer-8 Elements entering its trigger move at 0.6 speed and go
 * back to 1 when they leave. While ready is set, the fade sprite pulses with the music level.
 */
using UnityEngine;
using System.Collections;

public class SLow_Effects : MonoBehaviour 
{

    public SpriteRenderer gr_fade;

    public bool ready;

    public AudioLowPassFilter[] filters;

    public Game_Manager g_manager;

	void Start()
	{
        ready = false;
	}
    void Update()
    {
        if (ready)
        {
            gr_fade.color = new Color(1f,1f,1f,(Music_Effect.packagedData * 0.005f + 0.6f));
            // E.g. a level of 100 gives an alpha of 1.1 and a height of 1.8.
            gr_fade.transform.localScale = new Vector3 (30f,(1.5f + Music_Effect.packagedData * 0.003f),1f);
        }
    }

	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.gameObject.layer == 8)
        {
            Element el = col.GetComponent<Element>();

            el.Change_Self_Speed(0.6f);
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {

        if (col.gameObject.layer == 8)
        {
            Element el = col.GetComponent<Element>();

            // Leaving the trigger resets the speed to 1, not to whatever it was before.
            el.Change_Self_Speed(1);
        }
    }

	/// <summary>
	/// Reset is Unity's editor callback, and here it sets the default box size of the collider.
	/// </summary>
	void Reset()
	{
        BoxCollider2D col = collider2D as BoxCollider2D;

        col.size = new Vector2(9.86f, 9.05f);
    }

	public IEnumerator Start_Slow()
	{

		iTween.MoveTo(gameObject,iTween.Hash("y",0.85f,"time",0.7f,"easetype",iTween.EaseType.easeOutExpo));
		yield return new WaitForSeconds(0.8f);

		animation.Play("SLow_Motion");
		audio.Play();
		ready = true;
		// filters needs at least two entries.
		filters[0].enabled = true;
		filters[1].enabled =  true;

		// combo_ready stays false until the effect ends, about 7.5 seconds from here.
		g_manager.combo_ready = false;

        yield return new WaitForSeconds(3f);

		g_manager.generate = false;
		// spawn_time goes up by 0.25 here and down by 0.25 later. The net change is zero only if
		// nothing else changes it in between.
		Game_Manager.spawn_time += 0.25f;

		yield return new WaitForSeconds(2f);

		// Spawning is restarted only if the game is still running; otherwise generate stays false.
		if (Game_Manager.game_ready)
		{
			g_manager.generate = true;
			g_manager.Stop_Generate();
			g_manager.Start_Generate();
		}

		yield return new WaitForSeconds(2f);

		Game_Manager.spawn_time -= 0.25f;
		ready = false;
		filters[0].enabled = false;
		filters[1].enabled = false;

		g_manager.combo_ready = true;

		animation.Play("SLow_Motion_end");

		yield return new WaitForSeconds(0.7f);

		iTween.MoveTo(gameObject,iTween.Hash("y",-10.55f,"time",0.7f,"easetype",iTween.EaseType.easeOutExpo));
    }
}
