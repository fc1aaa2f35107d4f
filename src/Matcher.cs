/*
 * Marks a column target that judges falling Element objects on layer 8. When an element flagged
 * check_finish enters, a colour matching _type plays effects and adds combo score through
 * Game_Manager. A mismatch starts MENU.Game_Over. Other elements just burst and are destroyed
 * after 0.1 s, and every element that enters gets Destruct. MENU and Game_Manager are found by
 * object name in Start.
 */
using UnityEngine;
using System.Collections;

public class Matcher : MonoBehaviour
{

		public Color_Type _type;
	
		public bool _active;
		public int column_index;
		/// <summary>
		/// Saved in Start so Reset can restore column_index.
		/// </summary>
		int init_column_index;
		public ParticleSystem aura;
		public ParticleSystem collector;
		public ParticleSystem sparkle;
		public SpriteRenderer core;
		public SpriteRenderer trail_sprite;
		public Animation laser_anim;
		public float init_pose_x;


		MENU menu;
    Game_Manager g_manager;

		void Start ()
		{
				_active = true;
				aura.Stop ();
				collector.Stop ();
        menu = GameObject.Find ("__MENU__").GetComponent<MENU> ();
        g_manager = GameObject.Find("Main Camera").GetComponent<Game_Manager>();
				laser_anim.gameObject.SetActive (false);
				init_pose_x = transform.localPosition.x;
				init_column_index = column_index;
				trail_sprite.enabled = false;
		}

		void Update ()
		{
		
	
		}

		void OnTriggerEnter2D (Collider2D col)
		{
				// Assumes each layer-8 collider carries an Element component.
				if (_active && col.gameObject.layer == 8) {
						if (col.GetComponent<Element> ().check_finish == true) {
				
								if (col.GetComponent<Element> ()._color == _type) {
										aura.playbackSpeed = 2f;
										aura.Play ();
										sparkle.playbackSpeed = 1f;
										sparkle.Play ();
										// Sets the menu's shared audio source directly, so the
										// pitch stays as the last Set_Sound left it.
										menu._audio.volume = 0.3f;
										menu._audio.clip = menu.clips [3];
										menu._audio.Play ();
										animation ["scale_anim"].speed = 2f;
										animation.Play ("scale_anim");
										Game_Manager.score += g_manager.Combo_Check ();
										g_manager.Update_SCORE ();
								} else {

                    StartCoroutine(menu.Game_Over());
								}

						} else {
                aura.playbackSpeed = 2f;
								aura.Play ();
        				sparkle.playbackSpeed = 1f;
								sparkle.Play ();
								Destroy (col.gameObject, 0.1f);
						}            
				
						col.GetComponent<Element> ().Destruct ();
				}
		
		}

		public IEnumerator Laser_Anim ()
		{
				laser_anim.gameObject.SetActive (true);
				Laser_Direction ();
				laser_anim.Play ("laser_anim");
				sparkle.playbackSpeed = 1.2f;
				sparkle.loop = true;
				sparkle.Play ();
				yield return new WaitForSeconds (1.5f);
				sparkle.loop = false;
				sparkle.Stop ();
				laser_anim.gameObject.SetActive (false);
		}

		void Laser_Direction ()
		{
				// -1 puts the laser above at y 5.1 and 1 flips it below; any other value keeps the
				// previous placement.
				if (Game_Manager.global_direction == -1) {
						laser_anim.transform.localScale = new Vector3 (1f, 1f, 1f);
						laser_anim.transform.localPosition = new Vector3 (0f, 5.1f, 0f);
				} else if (Game_Manager.global_direction == 1) {
						laser_anim.transform.localScale = new Vector3 (1f, -1f, 1f);
						laser_anim.transform.localPosition = new Vector3 (0f, -5.1f, 0f);
				}
				
		}

		public void Reset ()
		{
				column_index = init_column_index;
		}

		public void Correct_Trail ()
		{
				// Direction 1 places the trail above and -1 flips it below.
				if (Game_Manager.global_direction == 1) {
						trail_sprite.transform.localScale = new Vector3 (1f, 1f, 1f);
						trail_sprite.transform.localPosition = new Vector3 (0f, 0.531f, 0f);
				} else if (Game_Manager.global_direction == -1) {
						trail_sprite.transform.localScale = new Vector3 (1f, -1f, 1f);
						trail_sprite.transform.localPosition = new Vector3 (0f, -0.531f, 0f);					
				}

		}

		/// <summary>
		/// The trail is visible from 1 s to 1.5 s after this starts.
		/// </summary>
		public IEnumerator Trail_Enabler ()
		{
				yield return new WaitForSeconds (1f);
				trail_sprite.enabled = true;
				yield return new WaitForSeconds (0.5f);
				trail_sprite.enabled = false;
		}
}
