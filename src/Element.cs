/*
 * Moves a colored element each frame along the global direction, at the global speed times its own
 * speed factor. Start caches the trail's base height and color and flips the sprite to match the
 * direction before Update uses them. Boost and Select change speed or end the game, and both
 * notify called_object by message. Destruct spawns effects, hides the visuals and schedules
 * removal.
 */
using UnityEngine;
using Spine;

public enum Color_Type {ORANGE, RED, YELLOW, GREEN, BLUE, NONE}

public class Element : MonoBehaviour {

	public SpriteRenderer _sprite;

	public Color_Type _color;

	public SpriteRenderer trail_sprite;
	public Sprite long_trail;
	/// <summary>
	/// Resting trail height taken in Start, so the music pulse is added to a fixed base rather than
	/// compounding.
	/// </summary>
	float trail_scale_y;

	public SpriteRenderer blur;

	public SkeletonAnimation figure_skel;
	public Color figure_color;
	
	Color tr_color;

	//determines if element can be dragged in "standard" mode
	public bool can_drag;
	//determines if element reacts to the song's beat
	public bool music_affect = false;
	//determines if element can move
	public bool move;
	public bool check_finish;
	
	int direction;
	float speed;

	public float time_to_destroy;

	public int destroy_score;
	
	//prefab object that is shown after destruction
	public GameObject blow_prefab;

	public GameObject spark_prefab;

	public GameObject called_object; //object that is notified when this one is boosted or selected
	
	// Use this for initialization
	void Start () 
	{
		move = true;
	
		speed = 1;

		// Copied once, so later changes to global_direction do not turn an element that is already
		// moving.
		direction = Game_Manager.global_direction;

		trail_scale_y = trail_sprite.transform.localScale.y;

		Correct_Elem();

		tr_color = trail_sprite.color;

		if (figure_skel != null)
		{
			figure_skel.skeleton.R = figure_color.r;
			figure_skel.skeleton.G = figure_color.g;
			figure_skel.skeleton.B = figure_color.b;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (music_affect)
		{
			// Alpha follows the beat level; a packagedData of 1000 gives 1000/2000 + 0.3 = 0.8.
			trail_sprite.color = new Color(tr_color.r, tr_color.g, tr_color.b, Music_Effect.packagedData/2000f + 0.3f);

			trail_sprite.transform.localScale = new Vector3(1, Music_Effect.packagedData*0.002f + trail_scale_y, 1);
		}
		if (move)	transform.Translate(0, direction * Time.deltaTime * Game_Manager.global_speed * speed, 0);
	}

	public void Boost(int dir)
	{
		trail_sprite.sprite = long_trail;
		// dir sets the sign of the speed, so dir -1 reverses travel at 13 times the normal rate.
		speed = 13*dir;
		can_drag = false;
		if (figure_skel != null)
		{
			figure_skel.state.SetAnimation(0, "Slide Down", false);
			figure_skel.timeScale = 2;
		}

		if (called_object != null)
		{
			called_object.SendMessage("Called_Func");
		}
	}

	public void Select(MENU menu)
	{
		// With direction -1 this gives y = 1.12, the same flip Correct_Elem applies but 12%
		// larger.
		transform.localScale = new Vector3(1.12f, -1.12f*Game_Manager.global_direction , 1);

		for (int a = 0; a<Game_Manager.escape_colors_static.Length; a++)
		{
			if (_color == Game_Manager.escape_colors_static[a])
			{
				gameObject.tag = "unavailable";
				StartCoroutine(menu.Game_Over());
				Destruct();
			}
		}

		if (called_object != null)
		{
			called_object.SendMessage("Select_Func");
		}
	}

	public void Destruct()
	{
		GameObject blow = Instantiate(blow_prefab, transform.position, Quaternion.identity)as GameObject;
		GameObject spark = Instantiate(spark_prefab, transform.position, Quaternion.identity)as GameObject;

		blow.particleSystem.Play();
		spark.particleSystem.Play();

		// Turning off the collider stops further trigger contacts while the object waits out
		// time_to_destroy.
		collider2D.enabled = false;
		trail_sprite.enabled = false;
		if (_sprite != null)
		{
			_sprite.enabled = false;
		}

		if (figure_skel != null)
		{
			figure_skel.gameObject.SetActive(false);
		}

		if (blur != null)
		{
			blur.enabled = false;
		}

		Destroy(blow, 2);

		Destroy(spark,2);

		// The effects go after 2 seconds, while the element itself lingers for time_to_destroy.
		Destroy(gameObject, time_to_destroy);
	}

	void Correct_Elem()
	{
		// Any direction other than -1 or 1 leaves the scale unchanged.
		if (Game_Manager.global_direction == -1)
		{
			transform.localScale = new Vector3(1, 1, 1);
		}
		else if (Game_Manager.global_direction == 1)
		{
			transform.localScale = new Vector3(1, -1, 1);
		}
	}

	public void Change_Self_Speed(float var)
	{
		speed = var;
	}
}
