/*
 * Runs the game's menu and the flow between rounds. On each mouse or touch release it hit-tests
 * layer 5 at the cursor and dispatches by collider name to coroutines. These hide or reveal the
 * button set, start, replay or continue a round through Game_Manager, and open the store, ads,
 * leaderboard, achievements and share dialogs. Static flags gate input: _active enables the menu
 * buttons, ADS_mode blocks everything while a rewarded video plays, and modes_mode sends taps to
 * the modes panel or playlist instead. Game_Over swaps entries 0–2 of buttons for game-over
 * versions from swap_buttons, and Home swaps them back.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using Prime31;
using UnityEngine.SocialPlatforms.GameCenter;

public class MENU : MonoBehaviour
{
		//************  MAIN  ************//

		public Game_Manager g_manager;

		//************  SWITCHERS  ************//
		public bool _active;
		/// <summary>
		/// Bitmask set to 1 &lt;&lt; 5 in Start, so the overlap test in Update only finds colliders
		/// on layer 5.
		/// </summary>
		private LayerMask lm_inter;
		/// <summary>
		/// True from the moment a rewarded video is shown until HandleShowResult runs; while true
		/// Update ignores every tap.
		/// </summary>
		public static bool ADS_mode;
		/// <summary>
		/// Sampled once in Start; later changes in reachability are not picked up.
		/// </summary>
		public static bool Network_Connection;
		/// <summary>
		/// Current sound state, flipped by Sound.
		/// </summary>
		public static bool sounds;

		//************  AUDIO  ************//
		[Header ("___________________________  AUDIO  ______________________________")]
		public SpriteRenderer sound_rend;
		/// <summary>
		/// Original tint of the sound icon, captured in Start so Sound can restore it after the
		/// grey muted tint.
		/// </summary>
		Color _color;
		public AudioSource _audio;
		public AudioSource _music;
		public AudioClip[] clips;

		//************  OBJECTS  ************//
		[Header ("___________________________  ***  ______________________________")]
		public GameObject[] buttons;
		/// <summary>
		/// Indices 0, 1 and 4 hold the home-screen versions of buttons 0–2, and indices 2, 3 and 5
		/// hold the game-over versions.
		/// </summary>
		public GameObject[] swap_buttons;
		public ParticleSystem[] buttons_effects;
		public bool new_high_score;
		/// <summary>
		/// Countdown of game overs until the next interstitial attempt in Set_Ads.
		/// </summary>
		int admob_next_show;
		/// <summary>
		/// Lowered by each Replay; when Game_Over finds it at zero it is reset to 3 and continue
		/// points are refilled.
		/// </summary>
		int replay_count;
		public Animation start_light_anim;
		public Animation no_ads_anim;
		public Animation no_ads_anim_2;
		public ParticleSystem line_1;
		public ParticleSystem line_2;
		public ParticleSystem line_3;
		public Animation back_color;
		public GameObject high_score;
		public GameObject watch_to_ad;
		public GameObject splash;
		public GameObject Restore_Banner;
		public SpriteRenderer yellow;
		public GameObject tutor_el;
		public Game_Achivement achivements;
		public Music_Switcher music_switcher;
		public Music_Player _Music_Player;
		public GameObject _canvas;
		public GameObject mode_object;
		/// <summary>
		/// True while the modes panel or the playlist is open. It switches Update to the modes
		/// switch and blocks pause handling during play.
		/// </summary>
		public static bool modes_mode;
		public TextMesh coming_soon;
		public Collider2D pause;
		public Collider2D resume;

		//************  START  ************//
		void Awake ()
		{
				// Static fields survive scene reloads, so the flag is cleared here before any
				// Start or Update reads it.
				modes_mode = false;
		}
		void Start ()
		{
				lm_inter = 1 << 5;
				_color = sound_rend.color;
				// Set true so that the following Sound call flips it to false, which starts the
				// game muted; Start_Splash calls Sound again to unmute.
				sounds = true;
				Sound ();

				splash.SetActive (true);

				pause.gameObject.SetActive (false);

				coming_soon.renderer.sortingLayerName = "menu";
				coming_soon.renderer.sortingOrder = 11;

				PlayGamesPlatform.Activate ();
				GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

				// These handlers are removed again in OnDisable.
				GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
				GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;

				StartCoroutine (Start_Splash ());
				high_score.SetActive (false);
				high_score.transform.GetChild (2).particleSystem.Stop ();
				// The integer overload of Random.Range excludes the maximum, so the first
				// interstitial comes after 3 or 4 game overs.
				admob_next_show = Random.Range (3, 5);
				replay_count = 3;
				Network_Connection = Application.internetReachability != NetworkReachability.NotReachable;
				// Zero wait and show false: this only initializes the ad SDK and shows nothing.
				StartCoroutine (Check_ADS_Status (0, false));
		}

		//************  UPDATE  ************//
		void Update ()
		{      
				Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// z is dropped because the hit test below works on the 2D plane.
				pos = new Vector3 (pos.x, pos.y, 0);

				// Acts on release rather than press; `at` is null when nothing on layer 5 lies
				// under the cursor.
				if (Input.GetMouseButtonUp (0)) {
						Collider2D at = Physics2D.OverlapPoint (new Vector2 (pos.x, pos.y), lm_inter);
		
						if (_active) {

								if (!ADS_mode && at != null) {

										if (!modes_mode) {

												switch (at.name) {

												case "play":
														StartCoroutine (Start_Game ());
														// Preloads an interstitial so one may be ready when
														// Set_Ads runs at the next game over.
														AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_ID");
														break;
												case "home":
														StartCoroutine (Home ());
														break;
												case "replay":
														StartCoroutine (Replay ());
														AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_ID");
														break;
												case "sound":
														Sound ();
														break;
												case "no_ads":
														Disable_ADS ();
														break;
												case "leader":
														LeaderBoard ();
														break;
												case "share":
														StartCoroutine (Share ());
														break;
												case "achiv":
														Achivements ();
														break;
												case "watch_to_ad":
														// show true plays a rewarded video; only a finished
														// video leads to Continue, through HandleShowResult.
														StartCoroutine (Check_ADS_Status (0, true));
														AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_ID");
														break;
												case "rate_us":
														Application.OpenURL ("market://details?id=com.ralrirel.Neogen");
														Set_Sound (1f, 1f, 0);
														break;
												case "modes":
														StartCoroutine (Modes_Open ());
														break;
												case "music_player":
														Show_Playlist ();
														break;

												} 
										}

										// Not an else branch. Opening the panel or playlist sets
										// modes_mode synchronously, either directly or in
										// Modes_Open before its first yield. So this block also
										// runs for that same tap, but "modes" and "music_player"
										// match no case here.
										if (modes_mode) {
			
												switch (at.name) {

												case "close_modes":
														StartCoroutine (Modes_Close ());
														break;   
												case "classic":
														StartCoroutine (Modes_Close ());
														break;

												}

										}

								}     
						} else {
								// During play only pause, resume and music_on_pause respond, and
								// an open playlist blocks them through modes_mode.
								if (!_active && !ADS_mode && !modes_mode && at != null) {

										if (at.name == "pause") {
												// A time scale of 0 freezes physics and stalls every
												// WaitForSeconds coroutine until resume restores 1.
												Time.timeScale = 0;
												Game_Manager.game_ready = false;
												pause.gameObject.SetActive (false);
												resume.gameObject.SetActive (true);
                        _music.volume = 0.4f;
                        // buttons[9] is shown only while paused.
                        buttons[9].SetActive(true);										
                						
										} else if ( at.name == "resume") {
												Time.timeScale = 1;
												Game_Manager.game_ready = true;
												pause.gameObject.SetActive (true);
												resume.gameObject.SetActive (false);
												_music.volume =  1f;
                        buttons[9].SetActive(false);
            
										}else if(at.name == "music_on_pause"){
                      Show_Playlist();
                    }

								}
						}

				}

		}

		//************  SOUND  ************//
		void Sound ()
		{ 
				// Flips the state and plays clip 0 through Set_Sound, then applies the mute to
				// both sources.
				sounds = !sounds;
				Set_Sound (1f, 1f, 0);
				_audio.mute = !sounds;
				_music.mute = !sounds;

				if (sounds) {
						sound_rend.color = _color;
				} else {
						sound_rend.color = new Color (0.6f, 0.6f, 0.6f, 1f);
				} 
		}



		//************  ANIMATIONS  ************//

		//************  START GAME  ************//
		IEnumerator Start_Game ()
		{
				// Clearing _active disables the menu switch in Update and stops the sparks and
				// no-ads loops from rescheduling themselves.
				_active = false;
				buttons [4].SetActive (false);
				yellow.enabled = true;
				animation ["start_game_anim"].speed = 1f;
				animation.Play ("start_game_anim");//button animation
				start_light_anim.Stop ();
				start_light_anim ["start_anim_2"].speed = 1f;
				start_light_anim.Play ("start_anim_2");
				Set_Sound (1f, 1f, 2);
				// Stopping by name works because sparks_anim is always started by its string name.
				StopCoroutine ("sparks_anim");
				StartCoroutine (Reset_Yellow ());
				yield return new WaitForSeconds (0.5f);
				start_light_anim.gameObject.SetActive (false);
				g_manager.high_score_main.gameObject.SetActive (false);
				buttons [8].SetActive (false);
				buttons [7].SetActive (false);



				// Hides one button per effect with a 0.3 s stagger, so buttons needs at least as
				// many entries as buttons_effects.
				for (int i = 0; i < buttons_effects.Length; i++) {
						buttons_effects [i].Play ();
						buttons [i].SetActive (false);

						yield return new WaitForSeconds (0.3f);
				}
		
				g_manager.current_score.gameObject.SetActive (true);
				g_manager.current_score.transform.localScale = new Vector3(0.197f, 0.197f,1f);
				g_manager.current_score.transform.localPosition = new Vector3(0f,2.19f, 0f);
				g_manager.current_score.color = new Color (1f, 1f, 1f, 0.16f); // active color
				yield return new WaitForSeconds (0.5f);
				pause.gameObject.SetActive (true);
				achivements.Check_Achivements_A ();
				// GetInt returns 0 for a missing key, so the tutorial runs only on the first play;
				// on that path Start_GAME and Back_Ground.move are not called here.
				if (PlayerPrefs.GetInt ("tutor_1") == 0) {
						StartCoroutine (g_manager.Tutor_1 ());
						PlayerPrefs.SetInt ("tutor_1", 1);

				} else {


						g_manager.Start_GAME (); 
						Back_Ground.move = true;
				}
		}

		//************  REPLAY GAME  ************//
		public IEnumerator Replay ()
		{    
				_active = false;
				_music.volume = 1f;
				Set_Sound (1f, 1f, 0);
				AdMobAndroid.destroyBanner ();
				StartCoroutine (Reset_Yellow ());
		
				// Same staggered hide as Start_Game, but at 0.2 s per button.
				for (int i = 0; i < buttons_effects.Length; i++) {
						buttons_effects [i].Play ();
						buttons [i].SetActive (false);
            
						yield return new WaitForSeconds (0.2f);
				}
        
				buttons [5].SetActive (false);
				buttons [6].SetActive (false);
				high_score.SetActive (false);
				yellow.enabled = true;
				yellow.color = new Color (yellow.color.r, yellow.color.g, yellow.color.b, 1f);

				yield return new WaitForSeconds (0.5f);
				g_manager.current_score.transform.localScale = new Vector3(0.197f, 0.197f,1f);
				g_manager.current_score.transform.localPosition = new Vector3(0f,2.19f, 0f);     
				g_manager.current_score.color = new Color (1f, 1f, 1f, 0.16f); // active color
				pause.gameObject.SetActive (true);
				g_manager.Start_GAME (); 
				Back_Ground.move = true;
				// Counts this replay toward the refill check in Game_Over.
				replay_count--;
				achivements.Check_Achivements_A ();
			
		}

		//************  GAME CONTINUE  ************//
		public IEnumerator Continue ()
		{  
				_active = false;
				_music.volume = 1f;
				Set_Sound (1f, 1f, 0);
				StartCoroutine (Reset_Yellow ());
		
				for (int i = 0; i < buttons_effects.Length; i++) {
						buttons_effects [i].Play ();
						buttons [i].SetActive (false);
            
						yield return new WaitForSeconds (0.2f);
				}
				buttons [5].SetActive (false);
				buttons [6].SetActive (false);
				high_score.SetActive (false);

				g_manager.current_score.transform.localScale = new Vector3(0.197f, 0.197f,1f);
				g_manager.current_score.transform.localPosition = new Vector3(0f,2.19f, 0f);
				g_manager.current_score.color = new Color (1f, 1f, 1f, 0.16f); // active color

				yellow.enabled = true;
				AdMobAndroid.destroyBanner ();
				yield return new WaitForSeconds (0.5f);
				pause.gameObject.SetActive (true);
				g_manager.Continue ();
				Back_Ground.move = true;
				achivements.Check_Achivements_C ();
		}

		//************  GAME OVER  ************//
		public IEnumerator Game_Over ()
		{ 
		
				g_manager._Game_OVER ();
				// Clip 4 at half volume, with the music lowered to 0.3, marks the loss before the
				// buttons reappear.
				Set_Sound (1f, 0.5f, 4);
        _music.volume = 0.3f;
				pause.gameObject.SetActive (false);
				yield return new WaitForSeconds (0.7f);

				Set_Sound (1f, 1f, 1);
		
				// Entries 0–2 now point at the game-over versions and the home versions are
				// hidden; the loop below then reveals buttons 0–3.
				buttons [0] = swap_buttons [2];
				buttons [1] = swap_buttons [3];
				buttons [2] = swap_buttons [5];
				swap_buttons [0].SetActive (false);
				swap_buttons [1].SetActive (false);
				swap_buttons [4].SetActive (false);
		
				for (int i = 0; i < 4; i++) {
						buttons [i].SetActive (true);
            
						yield return new WaitForSeconds (0.2f);
				}
        
				buttons [5].SetActive (true);
				buttons [6].SetActive (true);
				high_score.SetActive (true);
				g_manager.current_score.transform.localScale = new Vector3(0.14f, 0.14f,0.14f);
				g_manager.current_score.transform.localPosition = new Vector3(0f,3.75f, 0f);
				// The score is shrunk, moved up and made half-opaque; Replay and Continue restore
				// the in-game size and position.
				g_manager.current_score.color = new Color (1f, 1f, 1f, 0.5f);

				if (new_high_score) {

						_High_Score (true);

				} else {

						_High_Score (false);
				}
        
				// Set only after the reveal, so taps during the 0.7 s delay and the button stagger
				// are ignored.
				_active = true;
				StartCoroutine ("no_ads_Anim");

				// Example: three replays bring the count from 3 to 0, so the next game over resets
				// it to 3 and sets continue points to 5.
				if (replay_count == 0) {
						replay_count = 3;  
						g_manager.continue_points = 5;
				}

				// With no continue points left, the continue button (buttons[6]) stays hidden.
				if (g_manager.continue_points <= 0) {
						buttons [6].SetActive (false);
				}

				// A stored value of 1 means the no-ads purchase was recorded, which skips both
				// interstitial and banner.
				if (PlayerPrefs.GetInt ("no_ads") != 1) {
						Set_Ads ();
				}
            
		}
     
		//************  HOME  ************//
		public IEnumerator Home ()
		{
				_active = false;
				Back_Ground.move = true;
				Set_Sound (1f, 1f, 0);
        _music.volume = 1f;
				AdMobAndroid.destroyBanner ();
		
				// Reverses the swap made in Game_Over so entries 0–2 point at the home versions
				// again.
				buttons [0] = swap_buttons [0];
				buttons [1] = swap_buttons [1];
				buttons [2] = swap_buttons [4];
				swap_buttons [2].SetActive (false);
				swap_buttons [3].SetActive (false);
				swap_buttons [5].SetActive (false);
				high_score.SetActive (false);
				g_manager.current_score.gameObject.SetActive (false);
				for (int i = 0; i < 4; i++) {
						buttons [i].SetActive (true);
            
						yield return new WaitForSeconds (0.2f);
				}       
		
				buttons [8].SetActive (true);
				buttons [7].SetActive (true);
				buttons [4].SetActive (true);
				buttons [5].SetActive (false);
				buttons [6].SetActive (false);
				g_manager.high_score_main.gameObject.SetActive (true);
		
				for (int i = 0; i < buttons_effects.Length; i++) {
            
						buttons [i].SetActive (true);
				}        
				// Reset_Anims restarts the sparks and no-ads loops before _active is set. This
				// works because each loop checks _active only after its first wait.
				Reset_Anims ();
				_active = true;
				replay_count = 3; 
        
		}
		//************  MODES MENU  ************//
		public IEnumerator Modes_Open(){
				modes_mode = true;
				buttons[7].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				mode_object.SetActive(true);
				Set_Sound (1f, 1f, 0);
				// Slides the panel to local y 0 over 0.7 s; the zero wait only makes this a
				// coroutine.
				iTween.MoveTo(mode_object, iTween.Hash("y",0f,"islocal",true,"time",0.7f,"easetype",iTween.EaseType.easeOutBack));
				yield return new WaitForSeconds(0f);

		}

		public IEnumerator Modes_Close(){
				iTween.MoveTo(mode_object, iTween.Hash("y",13f,"islocal",true,"time",0.7f,"easetype",iTween.EaseType.easeInBack));

				Set_Sound (1f, 1f, 0);
				// The 1 s wait outlasts the 0.7 s slide-out, so the panel is deactivated only
				// after it leaves the screen.
				yield return new WaitForSeconds(1f);
				mode_object.SetActive(false);
				buttons[7].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				// Cleared last, so taps keep going to the modes switch during the slide-out.
				modes_mode = false;
		}

		public void Show_Playlist(){
				// Set so that Update ignores both the menu buttons and pause handling while the
				// playlist canvas is open; Close_Playlist clears it and removes the banner.
				modes_mode = true;
				_canvas.SetActive(true);
				_Music_Player.Show_Tracks();
				if(PlayerPrefs.GetInt ("no_ads") != 1 && Network_Connection){
						AdMobAndroid.createBanner( "YOUR_ADMOB_BANNER_ID", AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.BOTTOM_CENTER);
				} 

		}

		public void Close_Playlist(){
    modes_mode = false;
				_canvas.SetActive(false);
				AdMobAndroid.destroyBanner ();
		}

 		//************  Unity_Ads  ************//
		public IEnumerator Check_ADS_Status (float wait, bool show)
		{
				yield return new WaitForSeconds (wait);

				if (Network_Connection) {
						// Initializes at most once per run. When it does, the second wait becomes
						// 3 s to give ads time to load. Example: a first call with (0, true) waits
						// 0 s, initializes, waits 3 s, then checks readiness.
						if (!Advertisement.isInitialized) {
								if (Advertisement.isSupported) {
										Advertisement.allowPrecache = false;
										
										Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
										wait = 3;
								}
						}
				}

				yield return new WaitForSeconds (wait);
				if (Network_Connection) {
						// If the zone is not ready, nothing is shown and ADS_mode stays false, so
						// input is never locked.
						if (show && Advertisement.isReady ("rewardedVideoZone")) {
								ShowOptions opt = new ShowOptions ();
								opt.pause = true;
								opt.resultCallback = HandleShowResult;
								Advertisement.Show ("rewardedVideoZone", opt);
								ADS_mode = true;
						}  
				}
		}

		/// <summary>
		/// Only a finished video grants Continue, and every result clears ADS_mode, which unlocks
		/// input in Update.
		/// </summary>
		public void HandleShowResult (ShowResult result)
		{
				switch (result) {
				case ShowResult.Finished:
						StartCoroutine (Continue ());
						break;
				case ShowResult.Skipped:

						break;
				case ShowResult.Failed:

						break;
				}

				ADS_mode = false;
		}

    //********   No ADS   ***************//
    void Disable_ADS ()
    {
    
            string[] skus = { "neogen_no_ads" };
            // Queries the inventory first; queryInventorySucceededEvent then decides whether to
            // restore the flag or buy.
            GoogleIAB.queryInventory (skus);
						Set_Sound (1f, 1f, 0);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
				
						foreach (GoogleSkuInfo sku in skus) {
								if (sku.productId == "neogen_no_ads") {
										// A purchased no-ads record sets the flag and shows the
										// restore banner, but only when the flag was still 0. An
										// empty purchase list starts a new purchase.
										if (purchases.Count > 0) {
												foreach (GooglePurchase purchase in purchases) {
						
														if (purchase.productId == "neogen_no_ads" && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
							
																int no_ads_get = PlayerPrefs.GetInt ("no_ads");
							
																if (no_ads_get == 0) {
																		PlayerPrefs.SetInt ("no_ads", 1);
																		GameObject rest = Instantiate (Restore_Banner, new Vector3 (0, 7.45F, 0), Quaternion.identity) as GameObject;
																}
						
														}
												}
				
										} else if (purchases.Count == 0) {
												GoogleIAB.purchaseProduct ("neogen_no_ads");
										}
								}
						}
		}

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        string[] skus = { "neogen_no_ads" };
        // Only a purchased no-ads product sets the flag; no banner is shown on this path.
        if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
        {
            if (purchase.productId == "neogen_no_ads")
            {
                PlayerPrefs.SetInt("no_ads", 1);
            }
        }
      
    }



		//************  Achivements  ************//
		public void Achivements ()
		{
				if (!Social.localUser.authenticated) {
						// Authentication is asynchronous with an empty callback, so the
						// achievements UI is requested right away whether or not sign-in has
						// finished.
						Social.localUser.Authenticate ((bool success) => {
                
						});
				} 
				Set_Sound (1f, 1f, 0);
		
				achivements.Check_Achivements_A ();
				Social.ShowAchievementsUI ();
		}   

		//************  LeaderBoard  ************//
		public void LeaderBoard ()
		{
				if (!Social.localUser.authenticated) {
						Social.localUser.Authenticate ((bool success) => {
                
						});
				} 
				// Reports the stored high score and checks achievement set B before opening the
				// leaderboard.
				Set_LeaderBoard ();
        
				PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
				Set_Sound (1f, 1f, 0);
		}  

    //************  Share Facebook  ************//
    public IEnumerator Share ()
		{

    
				FacebookAndroid.init (true);
				FacebookAndroid.loginWithReadPermissions (new string[]{ "email","user_birthday" });

				// A zero wait yields one frame between login and the share dialog.
				yield return new WaitForSeconds (0);

				Dictionary <string, object> parameters = new  Dictionary<string, object> (){
						{ "link", "https://play.google.com/store/apps/details?id=com.ralrirel.Neogen" },
						{ "name", "I just got " + Game_Manager.high_score + " Highscore in Neogen, Can you beat me?"},
						{ "picture", "http://s5.postimg.org/6jnyzo5rr/Icon_Neogen_FB.png" },
						{ "caption", "Check it out"},
						{ "description", "I'm trying to beat the highscore, join me!"}
				};
		
				
				FacebookAndroid.showFacebookShareDialog (parameters);
				Set_Sound (1f, 1f, 0);
    
		}    

		//************  Final Touches  ************//
		IEnumerator Start_Splash ()
		{
				// Splash timeline: hide the canvas at 1 s; at 2 s unmute and start the music; at 3
				// s start the no-ads pulse; at 4 s enable the buttons and sign in; at 6 s start
				// the sparks and remove the splash.
				yield return new WaitForSeconds (1f);
				_canvas.SetActive (false);
				yield return new WaitForSeconds (1f);
				Sound ();
				_music.Play ();
				// Sound has just played its click through Set_Sound at volume 1; zeroing the
				// volume silences that click.
				_audio.volume = 0f;
				back_color.Play ();
				yield return new WaitForSeconds (1f);
				StartCoroutine ("no_ads_Anim");
				yield return new WaitForSeconds (1f);
				_active = true;

				Social.localUser.Authenticate ((bool success) => {						
				});    
				yield return new WaitForSeconds (2f);
				StartCoroutine ("sparks_anim");
				splash.SetActive (false);
		}

		/// <summary>
		/// Loops while _active: line_1 with clip 3 at 0.3 volume, a 2–3 s wait, line_2, then a 3–4
		/// s wait. It is always started by name so StopCoroutine can end it.
		/// </summary>
		IEnumerator sparks_anim ()
		{
				line_1.playbackSpeed = 0.7f;
				line_1.Play ();
				Set_Sound (1f, 0.3f, 3);
				yield return new WaitForSeconds (Random.Range (2, 4));

				line_2.playbackSpeed = 0.7f;
				line_2.Play (); 
				// Plays directly rather than through Set_Sound, so the 0.3 volume and pitch set
				// just above still apply.
				_audio.clip = clips [3];
				_audio.Play ();
				yield return new WaitForSeconds (Random.Range (3, 5));
				if (_active) {
						StartCoroutine ("sparks_anim");
				}
		}

		/// <summary>
		/// Replays both no-ads animations every 10 s until _active is cleared or Reset_Yellow stops
		/// it.
		/// </summary>
		IEnumerator no_ads_Anim ()
		{
				no_ads_anim.enabled = true;
				no_ads_anim_2.enabled = true;
				no_ads_anim.Play ();
				no_ads_anim_2.Play ("no_ads_anim_2");
		
				yield return new WaitForSeconds (10f);
				if (_active) {
						StartCoroutine ("no_ads_Anim");
				}
		}

		/// <summary>
		/// Stops and disables both no-ads animations; the zero wait only makes this a coroutine.
		/// </summary>
		IEnumerator Reset_Yellow ()
		{
				StopCoroutine ("no_ads_Anim");
				no_ads_anim.Stop ();
				no_ads_anim_2.Stop ("no_ads_anim_2");
				no_ads_anim.enabled = false;
				no_ads_anim_2.enabled = false;

				yield return new WaitForSeconds (0f);
		}

		void _High_Score (bool _new)
		{
				// For a new high score, shows child 1, shifts the panel, plays child 2's particles
				// and reports the score when online.
				if (_new) {
						high_score.transform.GetChild (1).gameObject.SetActive (true);
						high_score.transform.localPosition = new Vector3 (0.33f, 2.02f, 0f);
						high_score.transform.GetChild (2).particleSystem.Play ();
						Set_Sound (0.8f, 0.7f, 4);
						if (Network_Connection) {
								Set_LeaderBoard ();
						}
				} else {
						high_score.transform.GetChild (1).gameObject.SetActive (false);
						high_score.transform.localPosition = new Vector3 (-0.42f, 2.02f, 0f);
				}
		}

		/// <summary>
		/// Rewinds both animations to time 0 with speed 0, so they hold their first frame until
		/// Start_Game sets speed 1.
		/// </summary>
		void Reset_Anims ()
		{
				start_light_anim.gameObject.SetActive (true);
				start_light_anim ["start_anim_2"].time = 0f;
				start_light_anim ["start_anim_2"].speed = 0f;
				start_light_anim.Play ("start_anim_2");
				StartCoroutine ("sparks_anim");
				StartCoroutine ("no_ads_Anim");
				animation ["start_game_anim"].time = 0f;
				animation ["start_game_anim"].speed = 0f;
				animation.Play ("start_game_anim");
		}

		//************  OTHER  ************//
		public void Set_Sound (float pitch, float volume, int clip)
		{
				// The clip index must be inside clips; this class uses indices 0 to 4.
				_audio.pitch = pitch;
				_audio.volume = volume;
				_audio.clip = clips [clip];
				_audio.Play ();
		}

		void Set_LeaderBoard ()
		{
				Social.ReportScore (Game_Manager.high_score, "YOUR_LEADERBOARD_ID", (bool success) => {
				});
				achivements.Check_Achivements_B (Game_Manager.high_score);
		}

    void Set_Ads ()
    {
        // Example: at 1, this game over brings it to 0; the interstitial shows if loaded and the
        // count resets to 2 or 3. Offline the count keeps falling and fires at the next online
        // game over.
        admob_next_show--;
        if (admob_next_show <= 0)
        {
            if (Network_Connection)
            {
								if (AdMobAndroid.isInterstitalReady ()) {
										AdMobAndroid.displayInterstital ();
								}
                admob_next_show = Random.Range(2,4);
            }
        }
        if (Network_Connection) {
					int show_count = PlayerPrefs.GetInt ("start_show_banner");
					// The persisted count rises through 0–3 on the first four online game overs,
					// and from the fifth on a top banner is created.
					if (show_count > 3) {
							AdMobAndroid.createBanner( "YOUR_ADMOB_BANNER_ID", AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.TOP_CENTER);
					}else{
							show_count++;
							PlayerPrefs.SetInt ("start_show_banner", show_count);
					} 
				   
        }
       
    }

    void OnDisable()
    {
				GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
				GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
    }
}
