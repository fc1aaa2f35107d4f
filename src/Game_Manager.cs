/*
 * Runs one falling-element matching game. Awake and Start set tuning values, saved keys, layer
 * masks and text and particle sorting, and Start_GAME turns on game_ready and starts the
 * self-restarting Generate_Elements and Increase coroutines. Each frame Update reads the mouse to
 * grab an element, drag it across columns or swipe it one column, and boosts it when it lands in
 * the column of a matcher of its color, which also feeds the combo counters. Timers in Update
 * start matcher swaps, gravity flips and slow motion; these pause spawning through generate and
 * share global_speed and spawn_time. _Game_OVER saves speed and spawn time, and Continue resumes
 * from them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_Manager : MonoBehaviour {
	/// <summary>
	/// Static speed shared across the class; Increase raises it by speed_step every 2 s up to
	/// max_speed, and Swap_Matchers holds it at 2 during its warning.
	/// </summary>
	public static float global_speed;
	public static bool game_ready;
	public bool generate,combo_ready;
	/// <summary>
	/// Toggled only by Direction(): false pairs with global_direction -1 and gravity_destination
	/// 5.1, true with 1 and -5.1.
	/// </summary>
	private bool direction;
	/// <summary>
	/// global_direction -1 spawns at spawn_up_point and 1 at spawn_down_point; wave_count counts
	/// spawns and is passed to Spawn_Order.GET_MODE to pick the prefab set.
	/// </summary>
	public static int global_direction,wave_count,mode,score,high_score;
	/// <summary>
	/// Snapshot written by _Game_OVER and Swap_Matchers and read back by Continue.
	/// </summary>
	private float last_speed,last_spawn_time;
	public static float spawn_time,speed_step,spawn_step,max_speed,min_spawn_time;
	/// <summary>
	/// Local y the matcher container moves to on the next Change_Gravity.
	/// </summary>
	private float gravity_destination;
	/// <summary>
	/// Seconds since the last swap, gravity change and slow motion, counted only while game_ready.
	/// </summary>
	private float time_swap,time_grav,time_slow;
	private Spawn_Order order;
	/// <summary>
	/// Score of the finished game; Update_SCORE compares it with high_score, and Continue restores
	/// score from it.
	/// </summary>
	private int last_score;
	/// <summary>
	/// Set to 3 by Start_GAME and lowered by Continue; nothing in this class checks it.
	/// </summary>
	public int continue_points;
	public Collider2D col_border_a,col_border_b;

	public Color_Type[] escape_colors;
	public static Color_Type[] escape_colors_static;

	/// <summary>
	/// Matcher indices picked by the latest swap; fade_core reads them, and the next swap resets
	/// their collector speed.
	/// </summary>
	private int _rnd_a,_rnd_b;
	// INPUT
	private Vector3 m_pos;
	/// <summary>
	/// Element grabbed on the last press; stays set after release until the next press overwrites
	/// it.
	/// </summary>
	private Collider2D current_col;
	private SkeletonAnimation current_skel;
	private LayerMask lm_el,lm_column;
	/// <summary>
	/// first_column is under the press point, last_column under the pointer in the latest drag
	/// frame, and new_column the column last entered, used to pick the slide animation direction.
	/// </summary>
	private Collider2D first_column,last_column,new_column;
	// -----------
	private Vector3 first_touch,last_touch;
	// COMBO
	private int combo_status,combo_score,combo_mode;
	// UNITY STOLB
	public Transform spawn_up_point,spawn_down_point;
	/// <summary>
	/// IndexOf on this list gives the index compared with Matcher.column_index, and swipes move to
	/// index ±1, so list neighbours must be neighbouring columns.
	/// </summary>
	public List<Transform> columns = new List<Transform>();
	// ----------------
	public GameObject[] elements_pref,
						elements_pref_2,
						elements_pref_3,
						elements_pref_4,
						elements_pref_5,
						elements_pref_enemy;
	// BACKGROUND
	public Transform spawn_back_pos;
	public GameObject[] back_objs;
	// ------------
	// ASSETS
	public GameObject background;
	public TextMesh high_score_main,small_High_Score,current_score;
	/// <summary>
	/// Moved between y 5.1 and -5.1 by gravity changes and back to -5.1 on game over.
	/// </summary>
	public Transform _matcher_container;
	// -------------
	public Matcher[] _matchers;

	/// <summary>
	/// Spawned at a combo to show "2X" or "3X".
	/// </summary>
	public GameObject text_prefab;

	public MENU menu;
	public SLow_Effects slow_motion;
	public ParticleSystem p_system;
	public ParticleSystem selection_particle;
	/// <summary>
	/// Static fields keep their values across scene loads, so the tuning and combo state are set
	/// back to defaults here.
	/// </summary>
	void Awake () {
		global_direction = -1;
		gravity_destination = 5.1f;
		global_speed = 3f;
		max_speed = 5.3f;
		direction = false;
		spawn_time = 1.4f;
		min_spawn_time = 0.69f;

		speed_step = 0.025f;
		spawn_step = 0.01f;

		combo_status = 0;
		combo_ready = true;
		wave_count = 0;
		mode = 1;
		order = GetComponent<Spawn_Order> ();
		// A missing high_score key marks a first launch, and all seven saved keys are created as 0
		// together.
		if(PlayerPrefs.HasKey("high_score") == false){
			PlayerPrefs.SetInt("high_score",0);
			PlayerPrefs.SetInt("no_ads",0);
			PlayerPrefs.SetInt("tutor_1",0);
			PlayerPrefs.SetInt("tutor_2",0);
			PlayerPrefs.SetInt("start_show_banner",0);
			PlayerPrefs.SetInt("games_played",0);
			PlayerPrefs.SetInt("continue_used",0);
		}
		high_score = PlayerPrefs.GetInt("high_score");
	}
	void Start () {
		lm_el = (1 << 8);
		lm_column = (1 << 9);

		high_score_main.renderer.sortingLayerID = 0;
		high_score_main.renderer.sortingOrder = 10;
		high_score_main.gameObject.SetActive(true);

		small_High_Score.renderer.sortingLayerID = 0;
		small_High_Score.renderer.sortingOrder = 10;

		current_score.renderer.sortingLayerID = 0;
		current_score.renderer.sortingOrder = 10;
		current_score.gameObject.SetActive(false);
		// score is static, so a score left from before is moved into last_score first, letting
		// Update_SCORE save it as a high score if it is higher.
		last_score = score;
		score = 0;
		Update_SCORE ();

		// Simulating to time 0 and stopping leaves the system ready but not emitting until
		// Start_GAME plays it.
		p_system.Simulate(0);
		p_system.renderer.sortingLayerName = "element";
		p_system.renderer.sortingOrder = -10;
		p_system.Stop();

		escape_colors_static = escape_colors;

		selection_particle.renderer.sortingLayerName = "menu";
	}
	void Update() {
		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Depth is dropped so the point can be used for the 2D overlap tests.
		pos = new Vector3 (pos.x,pos.y,0f);

		// Press: only a hit on the element layer records the start column and touch point and
		// shows the selection particle.
		if (game_ready && Input.GetMouseButtonDown(0)) {
			current_col = Physics2D.OverlapPoint(new Vector2 (pos.x,pos.y),lm_el);
			if(current_col != null){
				first_column = Physics2D.OverlapPoint(new Vector2 (pos.x,pos.y),lm_column);
				first_touch = pos;
				new_column = first_column;
				Element el = current_col.GetComponent<Element>();
				el.Select(menu);
				if(el.figure_skel != null){
					current_skel = el.figure_skel;
				}
				selection_particle.startColor = new Color(el.figure_color.r,el.figure_color.g,el.figure_color.b,1f);
				selection_particle.transform.position = el.transform.position;
				selection_particle.Play();
			}
		} 
		// Drag: each frame the element snaps to the x of the column under the pointer and keeps
		// its own y.
		if(game_ready && current_col != null && Input.GetMouseButton(0)){
			last_column = Physics2D.OverlapPoint(new Vector2 (pos.x,pos.y),lm_column);
			if(last_column != null && current_col.GetComponent<Element>().can_drag){
				current_col.transform.position = new Vector3(last_column.transform.position.x,current_col.transform.position.y,0f);
				selection_particle.transform.position = current_col.transform.position ;
				// Moving right (larger x) plays "Slide Right", otherwise "Slide Left", at double
				// speed with a sound.
				if(new_column != last_column){
					// NEW_ COLUMN
					if(last_column.transform.position.x > new_column.transform.position.x){
						// RIGHT
						current_skel.state.SetAnimation(0,"Slide Right",false);
						current_skel.timeScale = 2f;
					}else{
						// LEFT
						current_skel.state.SetAnimation(0,"Slide Left",false);
						current_skel.timeScale = 2f;
					}
					new_column = last_column;
					menu.Set_Sound(1f,1f,2);
				}
			}
		}
		if(game_ready && current_col != null && Input.GetMouseButtonUp(0)){
			// Scale y is -global_direction: 1 when falling (-1), -1 when rising (1).
			current_col.transform.localScale = new Vector3(1f,-1f * global_direction,1f);
			last_touch = pos;
			// A swipe needs release in the start column, more than 0.3 horizontal travel and under
			// 0.35 vertical, e.g. from (0, 1) to (0.5, 1.1).
			if(last_column == first_column && Mathf.Abs(first_touch.x - last_touch.x) > 0.3f && Mathf.Abs(first_touch.y - last_touch.y) < 0.35f){
				int column_index = -1;
				if(first_touch.x < last_touch.x){
					// SWIPE TO RIGHT
					column_index = columns.IndexOf(last_column.transform);
					// On the last column a right swipe does nothing; a move boosts the element if
					// the target column's matcher has its color, but does not count toward combos.
					if(column_index != columns.Count - 1){
						// CANT BE COLUMN
						current_col.transform.position = new Vector3(columns[column_index+1].transform.position.x,current_col.transform.position.y,0f);
						int next_index = column_index + 1;
						for(int i = 0;i < _matchers.Length;++i){
							if(_matchers[i].column_index == next_index && _matchers[i]._type == current_col.GetComponent<Element>()._color){
								current_col.GetComponent<Element>().Boost(1);
							}
						}
					}
				}else if(first_touch.x > last_touch.x){
					// SWIPE TO LEFT
					column_index = columns.IndexOf(last_column.transform);
					// On column 0 a left swipe does nothing.
					if(column_index != 0){
						// CANT BE COLUMN
						current_col.transform.position = new Vector3(columns[column_index-1].transform.position.x,current_col.transform.position.y,0f);
						int next_index = column_index - 1;
						for(int i = 0;i < _matchers.Length;++i){
							if(_matchers[i].column_index == next_index && _matchers[i]._type == current_col.GetComponent<Element>()._color){
								current_col.GetComponent<Element>().Boost(1);
							}
						}
					}
				}
			}
			// A drag that ends in another column is the only move that counts toward combos; the
			// "2X"/"3X" text appears when combo_status reaches exactly 3.
			if(last_column != null && last_column != first_column){
				int column_index = columns.IndexOf(last_column.transform);
				// BOOST
				for(int i = 0;i < _matchers.Length;++i){
					if(_matchers[i].column_index == column_index && _matchers[i]._type == current_col.GetComponent<Element>()._color){
						Element el = current_col.GetComponent<Element>();
						el.Boost(1);
						if(combo_ready){
							Combo_Collect(el.transform.position.y);
							if(combo_status == 3){
								GameObject combo_text = Instantiate(text_prefab,el.transform.position,Quaternion.identity) as GameObject;
								combo_text.GetComponent<TextMesh>().color = el.figure_color;
								if(combo_mode == 2){
									combo_text.GetComponent<TextMesh>().text = "2X";
								}
								if(combo_mode == 3){
									combo_text.GetComponent<TextMesh>().text = "3X";
								}
							}
						}
					}
				}
			}
		}
		if (game_ready) {
			// A gravity change or slow motion also zeroes time_swap, so the next swap comes a full
			// 22 s after either.
			time_swap += Time.deltaTime;
			time_grav += Time.deltaTime;
			time_slow += Time.deltaTime;
			if(time_swap >= 22f){
				StartCoroutine(Swap_Matchers());
				time_swap = 0f;
			}
			if(time_grav >= 30f){
				StartCoroutine(Change_Gravity());
				time_grav = 0f;
				time_swap = 0f;
			}
			if(time_slow >= 40f){
				StartCoroutine(slow_motion.Start_Slow());
				time_slow = 0f;
				time_swap = 0f;
			}
		}
	}

	/// <summary>
	/// Start_GAME starts Increase by name so that _Game_OVER's StopCoroutine("Increase") can stop
	/// it; the first Generate_Elements is started by reference, and later ones restart themselves
	/// by name.
	/// </summary>
	public void Start_GAME(){
		game_ready = true;
		generate = true;
		wave_count = 0;
		continue_points = 3;
		Colliders_Activating(false);
		StartCoroutine(Generate_Elements());
		Back_Ground.speed = 1f;
		global_speed = 3f;
		spawn_time = 1.4f;
		StartCoroutine("Increase");

		last_score = score;
		score = 0;
		Update_SCORE ();
		p_system.Play();
		p_system.loop = true;
	}

	// CONTINUE
	public void Continue() {
		// Resumes at the speed, spawn time and score saved by _Game_OVER instead of the starting
		// values.
		game_ready = true;
		generate = true;
		continue_points -= 1;
		Colliders_Activating(false);
		StartCoroutine(Generate_Elements());
		global_speed = last_speed;
		spawn_time = last_spawn_time;
		StartCoroutine("Increase");

		score = last_score;
		Update_SCORE ();
		p_system.Play();
		p_system.loop = true;
	}

	public void _Game_OVER(){
		game_ready = false;
		generate = false;
		time_grav = 0f;
		time_swap = 0f;
		time_slow = 0f;
		global_direction = -1;
		// Every object tagged "Player" is destroyed to clear the field.
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Player");
		for(int i = 0;i < pieces.Length;++i){
			Destroy(pieces[i]);
		}

		// UPDATE MATCHERS
		iTween.MoveTo(_matcher_container.gameObject,iTween.Hash("y",-5.1f,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeInBack));
		// Each matcher slides back to init_pose_x and is reset, undoing swaps.
		for(int i = 0;i < _matchers.Length;++i){
			iTween.MoveTo(_matchers[i].gameObject,iTween.Hash("x",_matchers[i].init_pose_x,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeInBack));
			_matchers[i].Reset();
		}

		// Passing score through last_score lets Update_SCORE save it as a high score.
		last_score = score;
		Update_SCORE ();
		// Setting true before Direction() toggles it to false, which restores falling direction,
		// gravity_destination 5.1 and the score text at y 2.19.
		direction = true;
		Direction ();
		last_speed = global_speed;
		last_spawn_time = spawn_time;
		StopCoroutine("Increase");
		p_system.loop = false;
	}
	public void Update_SCORE(){
		current_score.text = score.ToString ();
		// The high-score check uses last_score, so a new record is only saved when a game ends or
		// a scene starts.
		if(last_score > high_score){
			high_score = last_score;
			menu.new_high_score = true;
			PlayerPrefs.SetInt("high_score",high_score);
			high_score_main.text = high_score.ToString();
			small_High_Score.text = high_score.ToString();
		}else{
			menu.new_high_score = false;
			high_score_main.text = high_score.ToString();
			small_High_Score.text = high_score.ToString();
		}
		menu.achivements.Check_Achivements_B(score);
	}
	public IEnumerator Generate_Elements(){
		// rnd_1 picks the column and rnd_2 the prefab slot; every prefab array must have at least
		// four entries.
		int rnd_1 = Random.Range (0, 4);
		int rnd_2 = Random.Range (0, 4);
		Vector3 vec = Vector3.zero;
		bool _break = false;
		// rnd_2 is rerolled while the elements_pref color equals the color of the matcher at
		// column rnd_1, even when another set is spawned.
		while(_break == false){
			for (int i = 0; i < _matchers.Length; ++i) {
				if (_matchers [i].column_index == rnd_1) {
					if (elements_pref [rnd_2].GetComponent<Element> ()._color == _matchers [i]._type) {
						rnd_2 = Random.Range (0, 4);
					} else {
						_break = true;
					}
				}
			}
		}
		// Elements start at the end opposite the matchers and travel toward them.
		if(global_direction == -1){
			vec = new Vector3(columns[rnd_1].position.x,spawn_up_point.position.y,0f);
		}else if(global_direction == 1){
			vec = new Vector3(columns[rnd_1].position.x,spawn_down_point.position.y,0f);
		}
		// A mode outside 1–6 spawns nothing, but wave_count still advances.
		mode = order.GET_MODE (wave_count);
		switch (mode) {
		case 1:
			Instantiate (elements_pref [rnd_2], vec, Quaternion.identity);
			break;
		case 2:
			Instantiate (elements_pref_2 [rnd_2], vec, Quaternion.identity);
			break;
		case 3:
			Instantiate (elements_pref_3 [rnd_2], vec, Quaternion.identity);
			break;
		case 4:
			Instantiate (elements_pref_4 [rnd_2], vec, Quaternion.identity);
			break;
		case 5:
			Instantiate (elements_pref_5 [rnd_2], vec, Quaternion.identity);
			break;
		case 6:
			Instantiate (elements_pref_enemy [rnd_2], vec, Quaternion.identity);
			break;
		}
		wave_count++;

		yield return new WaitForSeconds (spawn_time);
		// Clearing generate ends the chain after the current wait, which is how the timed events
		// pause spawning.
		if(generate){
			StartCoroutine("Generate_Elements");
		}
	}
	/// <summary>
	/// Each 2-s step from the defaults: speed 3 reaches 5.3 after 92 steps (184 s), and spawn time
	/// 1.4 reaches 0.69 after 71 steps (142 s); background speed rises by 0.0325 per step up to 8.
	/// </summary>
	private IEnumerator Increase(){
		yield return new WaitForSeconds(2f);
		global_speed += speed_step;
		spawn_time -= spawn_step;
		Back_Ground.speed += speed_step * 1.3f;
		if(Back_Ground.speed > 8f){
			Back_Ground.speed = 8f;
		}
		if(global_speed > max_speed){
			global_speed = max_speed;
		}

		if(spawn_time < min_spawn_time){
			spawn_time = min_spawn_time;
		}
		if(game_ready){
			StartCoroutine("Increase");
		}
	}
	public IEnumerator Swap_Matchers(){
		float speed = global_speed;
		global_speed = 2f;
		float spawn = spawn_time;
		spawn_time = 2.25f;
		// Two different matchers from indices 0–3 are picked, so _matchers needs at least four.
		int rnd_a = Random.Range (0, 4);
		int rnd_b = Random.Range (0, 4);
		while(rnd_a == rnd_b){
			rnd_b = Random.Range (0, 4);
		}
		// The previous pair gets normal collector speed back, since Change_Gravity sets it to 2.
		_matchers[_rnd_a].collector.playbackSpeed = 1f;
		_matchers[_rnd_b].collector.playbackSpeed = 1f;
		_matchers[rnd_a].collector.Play();
		_matchers[rnd_b].collector.Play();
		_rnd_a = rnd_a;_rnd_b = rnd_b;
		// A linear 0-to-1 tween over 3 s calls fade_core every update.
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"time",3f,"onupdate","fade_core","easetype",iTween.EaseType.linear));
		StartCoroutine(Attention(2f,_rnd_a,_rnd_b));
		// Speed and spawn time are lowered for the three-second warning; the saved values are
		// restored after both waits, before the swap, also as the ones Continue resumes at, since
		// a game over during the warning saved the lowered ones.
		yield return new WaitForSeconds(2f);
		StartCoroutine(_matchers[_rnd_a].Laser_Anim());
		StartCoroutine(_matchers[_rnd_b].Laser_Anim());
		menu.Set_Sound(1f,0.55f,4);
		// Spawning stops for the final second before the swap.
		generate = false;
		yield return new WaitForSeconds(1f);
		global_speed = last_speed = speed;
		spawn_time = last_spawn_time = spawn;
		if(game_ready){
			Swap_Elements(_matchers[rnd_a].transform,_matchers[rnd_b].transform);
			generate = true;
			StopCoroutine("Generate_Elements");
			StartCoroutine("Generate_Elements");
		}
	}
	/// <summary>
	/// Alpha grows by var/30 on every call, so it adds up over the tween, while scale follows var
	/// and snaps to 0 once var passes 0.95.
	/// </summary>
	private void fade_core(float var){
		_matchers[_rnd_a].core.color += new Color(0f,0f,0f,var / 30f);
		_matchers[_rnd_b].core.color += new Color(0f,0f,0f,var / 30f);
		_matchers [_rnd_a].core.transform.localScale = new Vector3 (var, var, var);
		_matchers [_rnd_b].core.transform.localScale = new Vector3 (var, var, var);
		if(var > 0.95f){
			_matchers [_rnd_a].core.transform.localScale = new Vector3 (0f, 0f, 0f);
			_matchers [_rnd_b].core.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
	}
	/// <summary>
	/// Column indices are swapped at once, so matching uses the new columns before the 0.4-s slide
	/// ends.
	/// </summary>
	private void Swap_Elements(Transform first,Transform last){
		int first_index = first.GetComponent<Matcher> ().column_index;
		first.GetComponent<Matcher> ().column_index = last.GetComponent<Matcher> ().column_index;
		last.GetComponent<Matcher> ().column_index = first_index;
		Vector3 first_vec = first.localPosition;
		Vector3 last_vec = last.localPosition;
		iTween.MoveTo(first.gameObject,iTween.Hash("x",last_vec.x,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeOutCubic));
		iTween.MoveTo(last.gameObject,iTween.Hash("x",first_vec.x,"islocal",true,"time",0.4f,"easetype",iTween.EaseType.easeOutCubic));
	}
	public IEnumerator Change_Gravity(){
		generate = false;
		// The border colliders turn on and the matcher colliders turn off while the container
		// moves.
		Colliders_Activating(true);
		StartCoroutine(Attention(1f,0,1,2,3));
		for(int i = 0;i < _matchers.Length;++i){
			_matchers[i].collector.playbackSpeed = 2f;
			_matchers[i].collector.Play();
			_matchers[i].collider2D.enabled = false;
			StartCoroutine(_matchers[i].Trail_Enabler());
			_matchers[i].Correct_Trail();
		}
		yield return new WaitForSeconds(1f);
		// gravity_destination still holds the value for the old direction here; Direction() below
		// flips it for the next change. After a game over the collectors stay where it sent them.
		if(game_ready)
			iTween.MoveTo(_matcher_container.gameObject,iTween.Hash("y",gravity_destination,"time",0.5f,"easetype",iTween.EaseType.easeInBack));
		menu.Set_Sound(1f,1f,6);
		yield return new WaitForSeconds(0.5f);
		for(int i = 0;i < _matchers.Length;++i){
			_matchers[i].collider2D.enabled = true;
		}
		// After a game over, spawning stays off and the direction _Game_OVER set stays.
		if(game_ready){
			generate = true;
			Colliders_Activating(false);
			Direction();
			StopCoroutine("Generate_Elements");
			StartCoroutine("Generate_Elements");
		}
	}
	/// <summary>
	/// Example: with direction false, a call sets global_direction 1, gravity_destination -5.1 and
	/// score text y -2.19.
	/// </summary>
	private void Direction(){
		direction = !direction;
		if(direction == false){
			global_direction = -1;
			gravity_destination = 5.1f;
			iTween.MoveTo(current_score.gameObject,iTween.Hash("y",2.19f,"islocal",true,"time",0.6f,"easetype",iTween.EaseType.easeOutBack));
		}
		if(direction == true){
			global_direction = 1;
			gravity_destination = -5.1f;
			iTween.MoveTo(current_score.gameObject,iTween.Hash("y",-2.19f,"islocal",true,"time",0.6f,"easetype",iTween.EaseType.easeOutBack));
		}
	}
	/// <summary>
	/// -1 marks an unused slot; when the wait ends, every matcher's animation stops and its scale
	/// returns to 1, not only the ones started here.
	/// </summary>
	private IEnumerator Attention(float duration,int a,int b = -1,int c = -1,int d = -1){
		if(a != -1)
			_matchers[a].animation.Play("attention");
		if(b != -1)
			_matchers[b].animation.Play("attention");
		if(c != -1)
			_matchers[c].animation.Play("attention");
		if(d != -1)
			_matchers[d].animation.Play("attention");
		yield return new WaitForSeconds(duration);
		for(int i = 0;i < _matchers.Length;++i){
			_matchers[i].animation.Stop();
			_matchers[i].transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	private void Colliders_Activating(bool active){
		if(active == true){
			col_border_a.enabled = true;
			col_border_b.enabled = true;
		}else if(active == false){
			col_border_a.enabled = false;
			col_border_b.enabled = false;
		}
	}
	/// <summary>
	/// Falling (-1): y ≥ 2 is zone 3, -1.5 ≤ y &lt; 2 is zone 2, and lower resets. Rising mirrors
	/// this with y ≤ -2 and y ≤ 1.5. Repeats in one zone count up, and a new zone restarts at 1, so
	/// catches at y 2.5, 3.0 and 2.2 give status 1, 2, 3 with mode 3.
	/// </summary>
	private void Combo_Collect(float y){
		if(global_direction == -1){
			if(y >= 2f){
				if(combo_mode != 3){
					combo_status = 1;
					combo_mode = 3;
				}else if(combo_mode == 3){
					combo_status++;
				}
			}else if(y >= -1.5f && y < 2f){
				if(combo_mode != 2){
					combo_status = 1;
					combo_mode = 2;
				}else if(combo_mode == 2){
					combo_status++;
				}
			}else if(y < -1.5f){
				combo_mode = 1;
				combo_status = 0;
			}
		}else if(global_direction == 1){
			if(y <= -2f){
				if(combo_mode != 3){
					combo_status = 1;
					combo_mode = 3;
				}else if(combo_mode == 3){
					combo_status++;
				}
			}else if(y <= 1.5f && y > -2f){
				if(combo_mode != 2){
					combo_status = 1;
					combo_mode = 2;
				}else if(combo_mode == 2){
					combo_status++;
				}
			}else if(y > 1.5f){
				combo_mode = 1;
				combo_status = 0;
			}
		}
	}
	/// <summary>
	/// Returns the zone multiplier once when status is exactly 3 and resets it to 0; any other
	/// status returns 1.
	/// </summary>
	public int Combo_Check (){
		if(combo_status == 3){
			combo_status = 0;
			if(combo_mode == 3){
				return 3;
			}
			if(combo_mode == 2){
				return 2;
			}
		}
		return 1;
	}
	/// <summary>
	/// Only instances started by name stop here, and the chain's restarts are all by name.
	/// </summary>
	public void Stop_Generate ()
	{
		StopCoroutine("Generate_Elements");
	}
	public void Start_Generate ()
	{
		StartCoroutine("Generate_Elements");
	}
	/// <summary>
	/// One tutorial element is spawned at the top of column 0.
	/// </summary>
	public IEnumerator Tutor_1 ()
	{
		Vector3 vec = new Vector3(columns[0].position.x,spawn_up_point.position.y,0f);
		Instantiate(menu.tutor_el,vec,Quaternion.identity);
		yield return new WaitForSeconds(0.6f);
	}
}
