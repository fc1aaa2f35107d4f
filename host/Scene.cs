/*
 * Builds the whole scene inside the callback given to Engine.Load_Scene, after pointing
 * PlayerPrefs at the given file. Prefab objects come first: pieces, enemies, the tutor, floating
 * texts, the banner, the music track and a digit. Then it builds the camera carrying Game_Manager,
 * the columns, matchers and score texts, followed by the music, background, menu, modes panel and
 * music list. These objects are wired to one another by assigning fields directly. Small helpers
 * create each object with a name, parent, local position and layer, and the music object is sent
 * _Set_Music with 0 once loading returns.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds the scene of shared/scene.md from the real components of src/, with placeholder art
// (1x1 sprites, silent clips, Animations whose states do nothing).
public static class Scene
{
	/// <summary>
	/// Column centres are 1.6 apart, matching the 1.6-wide column boxes, so neighbours meet without
	/// overlapping: column 0 spans -3.2 to -1.6 and column 1 spans -1.6 to 0. The overlap test is
	/// strict, so shared edges never count as touching.
	/// </summary>
	static readonly float[] column_x = { -2.4f, -0.8f, 0.8f, 2.4f };
	/// <summary>
	/// These three arrays are parallel and indexed by colour index 0 to 3. Matcher i gets
	/// colour_types[i] and column_x[i], so the matcher in column i collects colour i.
	/// </summary>
	static readonly string[] colour_names = { "orange", "red", "yellow", "green" };
	static readonly Color_Type[] colour_types = { Color_Type.ORANGE, Color_Type.RED, Color_Type.YELLOW, Color_Type.GREEN };
	static readonly Color[] colours = { new Color(1, 0.5f, 0), new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0) };

	public static void Build(string prefs_file)
	{
		// The PlayerPrefs.file setter reads the file's key=value lines at once, so this must come
		// before the scene is built if any component reads saved values while loading.
		PlayerPrefs.file = prefs_file;
		Engine.Load_Scene(() => {
			// PREFABS
			GameObject blow = Prefab(Particles("blow").gameObject), spark = Prefab(Particles("spark").gameObject);
			// The same four pieces array later feeds all five elements_pref fields. Each enemy
			// keeps colour index i only for its figure colour.
			GameObject[] pieces = new GameObject[4], enemies = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				pieces[i] = Prefab(Piece("piece_" + colour_names[i], i, false, blow, spark));
				enemies[i] = Prefab(Piece("enemy_" + colour_names[i], i, true, blow, spark));
			}
			// The tutor is a green (index 3) draggable piece with a "hand" Animation child. It is
			// made a prefab and handed to menu.tutor_el.
			GameObject tutor = Piece("tutor", 3, false, blow, spark);
			Add<Animation>("hand", tutor.transform, 0.5f, -0.5f);
			Prefab(tutor).AddComponent<tutor_1_el>();
			// combo_text becomes gm.text_prefab and laser_text goes to every laser_trigger. They
			// differ only in their combo and laser flags.
			GameObject combo_text = Prefab(Floating_Text("combo_text", false)), laser_text = Prefab(Floating_Text("laser_text", true));
			GameObject banner = Make("restore_banner");
			// Prefab returns the object it was given, so the TextMesh lands on the banner itself
			// and becomes Restore_Banner.tmesh.
			banner.AddComponent<Restore_Banner>().tmesh = Text_Mesh(Prefab(banner), "No ads restored");
			// The track row needs its RectTransform, a name Text and a check Image before it is
			// marked as a prefab. Music_Player.track_prefab points to it.
			GameObject track = Ui("track");
			track.AddComponent<Button>();
			Music_Track music_track = track.AddComponent<Music_Track>();
			music_track.rect = track.GetComponent<RectTransform>();
			music_track.txt = Ui("name", track.transform).AddComponent<Text>();
			music_track.check = Ui("check", track.transform).AddComponent<Image>();
			Prefab(track);
			// Only a sprite renderer goes on this object; it becomes the prefab that sprite_text
			// clones for each digit.
			GameObject digit = Prefab(Rend(Make("digit")).gameObject);

			// CAMERA AND GAME
			GameObject cam = Make("Main Camera");
			// The stub's Camera.main looks for the enabled camera tagged MainCamera. Size 6.4
			// shows 12.8 units high, and with the 1080x1920 screen it shows 6.4*1080/1920*2 = 7.2
			// wide. That matches the column, tile and border sizes used below.
			cam.transform.position = new Vector3(0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>().orthographicSize = 6.4f;
			cam.AddComponent<Spawn_Order>();
			Game_Manager gm = cam.AddComponent<Game_Manager>();
			SpriteRenderer[] glows = new SpriteRenderer[4];
			for (int i = 0; i < 4; i++) {
				// Columns sit on layer 9 at y 0, and each box covers the full visible height. The
				// glow child of each column is handed later to Music_Effect.blured_columns.
				GameObject col = Make("column_" + i, null, column_x[i], 0, 9);
				Box(col, 1.6f, 12.8f);
				glows[i] = Rend(Make("glow", col.transform));
				gm.columns.Add(col.transform);
			}
			// The spawn points at y ±7.2 lie just outside the visible range of ±6.4.
			gm.spawn_up_point = Make("spawn_up", null, 0, 7.2f).transform; gm.spawn_down_point = Make("spawn_down", null, 0, -7.2f).transform;
			gm.col_border_a = Border("border_a", 6.2f); gm.col_border_b = Border("border_b", -6.2f);
			// NONE is the only escape colour, and it is exactly the colour Piece gives enemies.
			gm.escape_colors = new Color_Type[] { Color_Type.NONE };
			gm.elements_pref = gm.elements_pref_2 = gm.elements_pref_3 = gm.elements_pref_4 = gm.elements_pref_5 = pieces;
			gm.elements_pref_enemy = enemies; gm.text_prefab = combo_text;

			// With the container at y -5.1, each laser child at local y 5.1 sits at world y 0. Its
			// 10.2-high box therefore reaches from the matcher line at -5.1 up to 5.1.
			GameObject matchers = Make("matchers", null, 0, -5.1f);
			gm._matcher_container = matchers.transform;
			gm._matchers = new Matcher[4];
			for (int i = 0; i < 4; i++) {
				GameObject m_go = Make("matcher_" + i, matchers.transform, column_x[i], 0);
				Box(m_go, 1.4f, 0.6f);
				m_go.AddComponent<Animation>();
				Matcher m = m_go.AddComponent<Matcher>();
				m._type = colour_types[i]; m.column_index = i;
				m.aura = Particles("aura", m_go.transform);
				m.collector = Particles("collector", m_go.transform);
				m.sparkle = Particles("sparkle", m_go.transform);
				m.core = Rend(Make("core", m_go.transform));
				m.trail_sprite = Rend(Make("trail", m_go.transform, 0, -0.531f));
				m.laser_anim = Add<Animation>("laser", m_go.transform, 0, 5.1f);
				Box(m.laser_anim.gameObject, 1.4f, 10.2f);
				laser_trigger lt = m.laser_anim.gameObject.AddComponent<laser_trigger>();
				lt.g_manager = gm; lt.text_prefab = laser_text;
				gm._matchers[i] = m;
			}

			gm.current_score = Text_Mesh(Make("3Dtext_current", null, 0, 2.19f), "0");
			gm.high_score_main = Text_Mesh(Make("high_score_main", null, 0, 3.5f), "0");
			GameObject high_score = Make("high_score", null, -0.42f, 2.02f);
			gm.small_High_Score = Text_Mesh(Make("small_high_score", high_score.transform), "0");
			// The "new" marker under the high score starts inactive.
			Rend(Make("new", high_score.transform, 1, 0)).gameObject.SetActive(false);
			Particles("stars", high_score.transform);
			gm.p_system = Particles("particles"); gm.selection_particle = Particles("selection");

			// MUSIC
			GameObject music = Make("music");
			// Two sources and two low-pass filters share one object. The filters start disabled
			// and are handed to SLow_Effects. Each 30-second clip holds 44100*30 = 1,323,000
			// silent samples.
			AudioSource music_a = music.AddComponent<AudioSource>(), music_b = music.AddComponent<AudioSource>();
			AudioLowPassFilter[] filters = { music.AddComponent<AudioLowPassFilter>(), music.AddComponent<AudioLowPassFilter>() };
			filters[0].enabled = filters[1].enabled = false;
			Music_Switcher switcher = music.AddComponent<Music_Switcher>();
			switcher.music_audio_a = music_a; switcher.music_audio_b = music_b;
			switcher.music_clips = new AudioClip[] { Clip("music_0", 30), Clip("music_1", 30) };
			music_a.clip = switcher.music_clips[0];

			// The box spans y -15.075 to -6.025. Its top edge is thus 0.375 units inside the
			// visible bottom, and the lower spawn point at -7.2 lies within it.
			GameObject slow_zone = Make("slow_zone", null, 0, -10.55f);
			Box(slow_zone, 9.86f, 9.05f);
			slow_zone.AddComponent<Animation>();
			slow_zone.AddComponent<AudioSource>().clip = Clip("slow_motion", 1);
			SLow_Effects slow = slow_zone.AddComponent<SLow_Effects>();
			slow.g_manager = gm; slow.filters = filters;
			slow.gr_fade = Rend(Make("fade", slow_zone.transform));
			gm.slow_motion = slow;
			// This full-screen fade starts fully transparent.
			Rend(Make("fade_screen_2")).color = new Color(0, 0, 0, 0);

			// BACKGROUND
			GameObject bg_go = gm.background = Make("background");
			Back_Ground bg = bg_go.AddComponent<Back_Ground>();
			bg._fig_colors = new Color[] { colours[0], colours[2], colours[3] };
			bg.all_figs = new Sprite[] { Blank(), Blank(), Blank() };
			bg.all_conturs = new Sprite[] { Blank(), Blank(), Blank() };
			// Two 12.8-high tiles are stacked one screen apart. Each tile's border_trigger targets
			// the other with a destination of 12.8, so the pair can loop.
			GameObject city_1 = Make("city 1", bg_go.transform), city_3 = Make("city 3", bg_go.transform, 0, 12.8f);
			Tile(city_1, city_3, bg, out bg.fig_rends_a, out bg.contur_rends_a);
			Tile(city_3, city_1, bg, out bg.fig_rends_b, out bg.contur_rends_b);
			// This box spans y -6.9 to -6.5, just below the visible bottom.
			Box(Make("border_col", null, 0, -6.7f), 7.2f, 0.4f);
			Rend(Make("backdrop")).gameObject.AddComponent<sprite_rescale>();
			sprite_text st = Add<sprite_text>("digits", null, 0, 4.5f);
			st.container = Make("container", st.transform).transform;
			st.numbers = new Sprite[10];
			// The ten sprites are indexed by digit 0 to 9.
			for (int i = 0; i < 10; i++) st.numbers[i] = Blank();
			st.pref = digit;
			st._scale = st.centering = true;
			st._color = new Vector3(1, 1, 1);

			// MENU
			GameObject menu_go = Make("__MENU__");
			MENU menu = menu_go.AddComponent<MENU>();
			menu_go.AddComponent<Animation>();
			menu._audio = menu_go.AddComponent<AudioSource>();
			menu.achivements = menu_go.AddComponent<Game_Achivement>();
			menu.g_manager = gm; gm.menu = menu;
			menu._music = music_a; menu.music_switcher = switcher;
			menu.clips = new AudioClip[7];
			// The menu gets seven one-second silent clips, clip_0 to clip_6.
			for (int i = 0; i < 7; i++) menu.clips[i] = Clip("clip_" + i, 1);
			// Each button has its own place; the game-over ones are inactive at start.
			GameObject leader = Button_At("leader", -2.4f, -2.5f), home = Button_At("home", -2.4f, -1.2f, false);
			GameObject achiv = Button_At("achiv", -0.8f, -2.5f), replay = Button_At("replay", -0.8f, -1.2f, false);
			GameObject no_ads = Button_At("no_ads", 0.8f, -2.5f), share = Button_At("share", 0.8f, -1.2f, false);
			GameObject sound = Button_At("sound", 2.4f, -2.5f), play = Button_At("play", 0, 0.5f);
			GameObject watch_to_ad = Button_At("watch_to_ad", 1.2f, -4, false), modes = Button_At("modes", -2.4f, -5.5f);
			GameObject music_player = Button_At("music_player", 2.4f, -5.5f);
			Rend(Make("modes_glow", modes.transform)).enabled = false;
			// rate_us and music_on_pause are created inline and start inactive. swap_buttons pairs
			// the top-row buttons with the game-over row.
			menu.buttons = new GameObject[] { leader, achiv, no_ads, sound, play, Button_At("rate_us", -1.2f, -4, false), watch_to_ad,
				modes, music_player, Button_At("music_on_pause", 0, -5.5f, false) };
			menu.swap_buttons = new GameObject[] { leader, achiv, home, replay, no_ads, share };
			menu.sound_rend = sound.GetComponent<SpriteRenderer>(); menu.watch_to_ad = watch_to_ad;
			menu.pause = Button_At("pause", 3.1f, 5.9f).GetComponent<Collider2D>();
			menu.resume = Button_At("resume", 0, 2, false).GetComponent<Collider2D>();
			menu.buttons_effects = new ParticleSystem[4];
			for (int i = 0; i < 4; i++) menu.buttons_effects[i] = Particles("effect_" + i);
			menu.line_1 = Particles("line_1"); menu.line_2 = Particles("line_2"); menu.line_3 = Particles("line_3");
			menu.start_light_anim = Add<Animation>("start_light");
			menu.no_ads_anim = Add<Animation>("no_ads_anim"); menu.no_ads_anim_2 = Add<Animation>("no_ads_anim_2");
			GameObject back_color = Make("back_color");
			menu.back_color = back_color.AddComponent<Animation>();
			back_color_event bce = back_color.AddComponent<back_color_event>();
			bce.bg = bg; bce.sp_rend = Rend(back_color);
			// The back colour starts as dark purple.
			bce.sp_rend.color = new Color(0.2f, 0.1f, 0.2f);
			menu.high_score = high_score;
			menu.splash = Rend(Make("splash")).gameObject; menu.yellow = Rend(Make("yellow"));
			menu.Restore_Banner = banner; menu.tutor_el = tutor;

			// Children are added before the panel is deactivated. The close_modes and classic
			// buttons are active themselves but hidden through their inactive parent.
			GameObject panel = Make("modes_panel", null, 0, 13);
			panel.AddComponent<Modes>().g_manager = gm;
			Button_At("close_modes", 2.6f, 5.2f, true, panel.transform);
			Button_At("classic", 0, 3, true, panel.transform);
			menu.coming_soon = Text_Mesh(Make("coming_soon", panel.transform, 0, 1.5f), "Coming soon");
			panel.SetActive(false); menu.mode_object = panel;

			// MUSIC LIST
			GameObject canvas = menu._canvas = Ui("canvas"), content = Ui("content", canvas.transform);
			Music_Player player = menu._Music_Player = content.AddComponent<Music_Player>();
			player.menu = menu; player.switcher = switcher;
			player._music_a = music_a; player._music_b = music_b;
			player.track_prefab = track; player.content = content.GetComponent<RectTransform>();
			player.checker = Ui("checker", content.transform).AddComponent<Image>().GetComponent<RectTransform>();
			player.close = Ui("close_music", canvas.transform).AddComponent<Button>();
			player.info_open = Ui("info_open", canvas.transform).AddComponent<Button>();
			player.info_close = Ui("info_close", canvas.transform).AddComponent<Button>();
			player.info_container = Ui("info", canvas.transform);
			player.loader_container = Ui("loader", canvas.transform);
			Ui("loader_text", player.loader_container.transform).AddComponent<Text>().text = "Loading";
			// The info and loader containers start hidden.
			player.info_container.SetActive(false); player.loader_container.SetActive(false);

			Music_Effect effect = Add<Music_Effect>("music_effect");
			effect.columns = gm.columns.ToArray(); effect.blured_columns = glows;
			// start_rend and start_blur_rend share the play button's one renderer.
			effect.start = play.transform; effect.start_rend = effect.start_blur_rend = play.GetComponent<SpriteRenderer>();
			effect.watch_ad = watch_to_ad.transform; effect.watch_ad_glow = watch_to_ad.GetComponent<SpriteRenderer>();
			effect.music_icon = music_player.transform; effect.clone_rend = music_player.GetComponent<SpriteRenderer>();
		});
		// The editor's wiring sets the music going once the scene is loaded.
		GameObject.Find("music").SendMessage("_Set_Music", 0);
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, int layer = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.layer = layer;
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	static ParticleSystem Particles(string name, Transform parent = null) { return Add<ParticleSystem>(name, parent); }

	/// <summary>
	/// UI objects get a RectTransform but no position. They keep the default local position.
	/// </summary>
	static GameObject Ui(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Prefab returns its argument, so it can wrap a creation call inline.
	/// </summary>
	static GameObject Prefab(GameObject go) { Engine.Make_Prefab(go); return go; }
	static Sprite Blank() { return Sprite.Create(new Vector2(1, 1)); }
	/// <summary>
	/// Samples are 44100 per second of length in mono, for example 1 s gives 44,100.
	/// </summary>
	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false); }
	
	static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static SpriteRenderer Rend(GameObject go) { SpriteRenderer rend = go.AddComponent<SpriteRenderer>(); rend.sprite = Blank(); return rend; }
	static TextMesh Text_Mesh(GameObject go, string text) { TextMesh mesh = go.AddComponent<TextMesh>(); mesh.text = text; return mesh; }

	/// <summary>
	/// Components are added before SetActive(false), so inactive buttons are fully built. Each gets
	/// a 0.9-unit square collider on layer 5.
	/// </summary>
	static GameObject Button_At(string name, float x, float y, bool active = true, Transform parent = null)
	{
		GameObject go = Make(name, parent, x, y, 5);
		Box(go, 0.9f, 0.9f);
		Rend(go);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Borders are built with disabled colliders, so they take part in no overlaps until enabled.
	/// </summary>
	static Collider2D Border(string name, float y)
	{
		BoxCollider2D box = Box(Make(name, null, 0, y), 7.2f, 0.4f);
		box.enabled = false;
		box.gameObject.AddComponent<Border_Collider>();
		return box;
	}

	// A piece (or, with enemy, an escape-colour piece) of colour index i.
	static GameObject Piece(string name, int i, bool enemy, GameObject blow, GameObject spark)
	{
		// Pieces use layer 8 and the Player tag, which Program.Look lists as pieces.
		GameObject go = Make(name, null, 0, 0, 8);
		go.tag = "Player";
		Box(go, 1, 1);
		Element el = go.AddComponent<Element>();
		el._color = enemy ? Color_Type.NONE : colour_types[i]; el.figure_color = colours[i];
		// Enemies can't be dragged and skip the finish check; only they get the hidden "Don't tap"
		// hint.
		el.can_drag = el.check_finish = !enemy;
		el.music_affect = true; el.destroy_score = 5; el.time_to_destroy = 2;
		el.blow_prefab = blow; el.spark_prefab = spark; el.long_trail = Blank();
		el._sprite = Rend(Make("sprite", go.transform));
		el.trail_sprite = Rend(Make("trail", go.transform, 0, 0.6f));
		el.blur = Rend(Make("blur", go.transform));
		el.figure_skel = Add<SkeletonAnimation>("figure", go.transform);
		if (enemy) {
			GameObject hint = Make("hint", go.transform, 0, 0.8f);
			go.AddComponent<tutor_el_enemy>()._text = Text_Mesh(hint, "Don't tap");
			hint.SetActive(false);
		}
		return go;
	}

	static GameObject Floating_Text(string name, bool laser)
	{
		GameObject go = Make(name);
		Text_Up_Effect up = go.AddComponent<Text_Up_Effect>();
		up._text = Text_Mesh(go, "");
		// combo and laser are always opposite, so each text has exactly one role.
		up.combo = !laser; up.laser = laser;
		up.words = new string[] { "Zap" };
		return go;
	}

	// A background tile that loops with other, with two figures and their contours.
	static void Tile(GameObject tile, GameObject other, Back_Ground bg, out SpriteRenderer[] figs, out SpriteRenderer[] conturs)
	{
		Box(tile, 7.2f, 12.8f);
		border_trigger trigger = tile.AddComponent<border_trigger>();
		trigger.bg = bg; trigger.target = other.transform; trigger.destination = 12.8f;
		figs = new SpriteRenderer[2]; conturs = new SpriteRenderer[2];
		for (int i = 0; i < 2; i++) {
			// figure_0 sits at (-1.5, 2.5) and figure_1 at (1.5, -2.5), diagonally apart. Each has
			// a contour child.
			GameObject fig = Make("figure_" + i, tile.transform, i == 0 ? -1.5f : 1.5f, i == 0 ? 2.5f : -2.5f);
			figs[i] = Rend(fig);
			conturs[i] = Rend(Make("contour", fig.transform));
			fig.AddComponent<background_obj>().music_affect = true;
		}
	}
}
