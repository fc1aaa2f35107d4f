/*
 * Runs the first tutorial on an Element. Start finds the game manager, hides the score, shows a
 * clear fade and disables dragging. Start_Tutor then slows the element to a stop over three
 * seconds while the screen darkens to half, plays a hint animation, sets game_ready and allows
 * dragging. Once Called_Func runs, the fade hides after 0.5 s and the game starts 0.5 s later with
 * the score shown.
 */
using UnityEngine;
using System.Collections;

public class tutor_1_el : MonoBehaviour
{
    Element el;

    SpriteRenderer sp_fade;
    Game_Manager g_manager;

    GameObject score;

    Animation anim;

    void Start()
    {
		// GameObject.Find matches only active objects, so these names must be active when Start
		// runs.
		g_manager = GameObject.Find("Main Camera").GetComponent<Game_Manager>();
        score = GameObject.Find("3Dtext_current");
        score.SetActive(false);

        sp_fade = GameObject.Find("fade_screen_2").GetComponent<SpriteRenderer>();

        sp_fade.gameObject.SetActive(true);
        sp_fade.color = new Color(0, 0, 0,0);

        el = GetComponent<Element>();
        el.can_drag = false;
        el.called_object = gameObject;

        // The hint animation sits on the fifth child.
        anim = transform.GetChild(4).animation;

        StartCoroutine(Start_Tutor());
    }

    IEnumerator Start_Tutor()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 3f, "onupdate", "Slow", "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(2.5f);
        anim.Play();
        yield return new WaitForSeconds(1f);

        Game_Manager.game_ready = true;

        el.can_drag = true;

        yield return new WaitForSeconds(5f);
        anim.Stop();
        anim.gameObject.SetActive(false);
    }

    void Slow(float var)
    {
        el.Change_Self_Speed(var);

        // var runs from 1 to 0, so the alpha goes from 0 to 0.5; e.g. var 0.5 gives 0.25.
        sp_fade.color = new Color(0, 0, 0, (1 - var) * 0.5f);
    }

    void Called_Func()
    {
        StartCoroutine(Timer());
    }

    void Select_Func()
    {
        anim.Stop();
        anim.gameObject.SetActive(false);
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(0.5f);

        sp_fade.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
		g_manager.Start_GAME();
        score.SetActive(true);
    }
}
