/*
 * Draws the title menu with Unity's immediate-mode GUI: a scaled title graphic, a row of buttons,
 * and a rank label with the best score. OnGUI reads the static Game.highScore and Game.savRnds to
 * decide which buttons appear. Each start button calls into the game instance and plays
 * game.dotAudio[4] through its AudioSource. The private ranking property turns the high score into
 * a localized rank string for the bottom label. Button textures load from Resources when the menu
 * object is constructed, and drawn sizes are scaled by the manager's scale factors.
 */
namespace Menus {
	using UnityEngine;
	
	// =========================================================================================
	public class Title : Menu {
		
		/// <summary>
		/// These rectangles are reassigned from GUILayoutUtility.GetRect on every OnGUI pass. They
		/// are not read anywhere else here.
		/// </summary>
		Rect playRect;
		Rect savedRect;
		Rect rectB24;
		Rect rectB60;
		Rect rectB117;
		Rect rectB292;
		Rect tutRect;

		/// <summary>
		/// Field initializers run at construction. Resources.Load returns null when no asset has
		/// the given name.
		/// </summary>
		Texture2D btnPlay       = Resources.Load<Texture2D>("BtnPlay");
		Texture2D btnSaved      = Resources.Load<Texture2D>("BtnSaved");
		Texture2D btnTut        = Resources.Load<Texture2D>("BtnTut");
		Texture2D btnB24        = Resources.Load<Texture2D>("Btn24");
		Texture2D btnB60        = Resources.Load<Texture2D>("Btn60");
		Texture2D btnB117       = Resources.Load<Texture2D>("Btn117");
		Texture2D btnB292       = Resources.Load<Texture2D>("Btn292");
		
		/// <summary>
		/// OnGUI checks this for null before drawing, so the menu still lays out without a title
		/// graphic.
		/// </summary>
		public Texture2D titleG        = Resources.Load<Texture2D>("TitleGraphic");
		
		/// <summary>
		/// Maps Game.highScore to a rank string by checking upper bounds in ascending order. For
		/// example, a score of 30 fails &lt; 25, passes &lt; 37 and returns Locale.l3s36. A score
		/// of zero or less returns an empty string.
		/// </summary>
		private static string ranking {
			get{
				int score = Game.highScore;
				if (score <= 60) {
					if (score <= 0) {
						return string.Empty;
					} else if (score < 7) {
						return Locale.l0s6;
					} else if (score < 13) {
						return Locale.l1s12;
					} else if (score < 25) {
						return Locale.l2s24;
					} else if (score < 37) {
						return Locale.l3s36;
					} else if (score < 49) {
						return Locale.l4s48;
					} else {
						return Locale.l5s60;
					}
				} else if (60 < score && score < 503) {
					if (score < 73) {
						return Locale.l6s72;
					} else if (score < 86) {
						return Locale.l7s85;
					} else if (score < 101) {
						return Locale.l8s100;
					} else if (score < 116) {
						return Locale.l9s115;
					} else if (score < 136) {
						return Locale.l10s135;
					} else if (score < 161) {
						return Locale.l11s160;
					} else if (score < 191) {
						return Locale.l12s190;
					} else if (score < 226) {
						return Locale.l13s225;
					} else if (score < 271) {
						return Locale.l14s270;
					} else if (score < 326) {
						return Locale.l15s325;
					} else if (score < 391) {
						return Locale.l16s390;
					} else {
						return Locale.l17s502;
					}
				} else {
					return Locale.max503;
				}
			}	
		}
		
		// +++++++++++++++++++++++++++++++
		public override void OnGUI(){
			
			GUILayout.BeginVertical();
				GUILayout.FlexibleSpace();
				// Gaps are fractions of the screen height, so the vertical spacing follows the
				// resolution.
				GUILayout.Space(Screen.height / 8);
				GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					if (titleG) {	
						// Calculates new size due to changed screen resolution
						float width  = titleG.width  * manager.scaleFactor /2f;
						float height = titleG.height * manager.scaleFactor /2f;
						// The fixed Width and Height options make GetRect reserve exactly the
						// scaled size. For example, a 400px-wide graphic at scaleFactor 1.5 gets
						// 400 × 1.5 / 2 = 300px.
						Rect rect = GUILayoutUtility.GetRect(width, height, GUILayout.Width(width), GUILayout.Height(height));
						GUI.DrawTexture(rect, titleG);
					}
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.Space(Screen.height / 6);
				GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.FlexibleSpace();
					// A tiered start button appears only when savRnds is below 2 and the best
					// score is above 23. The tier follows the high score: 24–59 shows Btn24,
					// 60–116 Btn60, 117–291 Btn117, and 292 or more Btn292.
					if (Game.savRnds < 2 && Game.highScore > 23){
					if (Game.highScore < 60) {
						float widthB24  = btnB24.width  * manager.scaleFactorIcon;
						float heightB24 = btnB24.height * manager.scaleFactorIcon;
						rectB24 = GUILayoutUtility.GetRect(widthB24, heightB24, GUILayout.Width(widthB24), GUILayout.Height(heightB24));
						if (GUI.Button(rectB24, btnB24)) {
							game.StartNew24();
							game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
						}
					} else if (Game.highScore >= 60) {
						if (Game.highScore < 117){
							float widthB60  = btnB60.width  * manager.scaleFactorIcon;
							float heightB60 = btnB60.height * manager.scaleFactorIcon;
							rectB60 = GUILayoutUtility.GetRect(widthB60, heightB60, GUILayout.Width(widthB60), GUILayout.Height(heightB60));
							if (GUI.Button(rectB60, btnB60)) {
								game.StartNew60();
								game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
							}
						} else if (Game.highScore >= 117){
							if (Game.highScore < 292) {
								float widthB117  = btnB117.width  * manager.scaleFactorIcon;
								float heightB117 = btnB117.height * manager.scaleFactorIcon;
								rectB117 = GUILayoutUtility.GetRect(widthB117, heightB117, GUILayout.Width(widthB117), GUILayout.Height(heightB117));
								if (GUI.Button(rectB117, btnB117)) {
									game.StartNew117();
									game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
								}
							} else {
								float widthB292  = btnB292.width  * manager.scaleFactorIcon;
								float heightB292 = btnB292.height * manager.scaleFactorIcon;
								rectB292 = GUILayoutUtility.GetRect(widthB292, heightB292, GUILayout.Width(widthB292), GUILayout.Height(heightB292));
								if (GUI.Button(rectB292, btnB292)) {
									game.StartNew292();
									game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
								}
							}
						}
					}
					// This flexible space is added only when a tier button branch was entered, so
					// it changes the spacing of the row only then.
					GUILayout.FlexibleSpace();
				}
					// With fewer than 2 saved rounds a Play button is shown, otherwise a Saved
					// button. Both call StartNewGame.
					if(Game.savRnds < 2){
						float widthP  = btnPlay.width  * manager.scaleFactorIcon;
						float heightP = btnPlay.height * manager.scaleFactorIcon;
						playRect = GUILayoutUtility.GetRect(widthP, heightP, GUILayout.Width(widthP), GUILayout.Height(heightP));
						if (GUI.Button(playRect, btnPlay)) {
							game.StartNewGame();
							game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
						}
					}
					else{
						float widthS  = btnSaved.width  * manager.scaleFactorIcon;
						float heightS = btnSaved.height * manager.scaleFactorIcon;
						savedRect = GUILayoutUtility.GetRect(widthS, heightS, GUILayout.Width(widthS), GUILayout.Height(heightS));
						if (GUI.Button(savedRect, btnSaved)) {
							game.StartNewGame();
							game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
						}
					}
					GUILayout.FlexibleSpace();
					float widthT  = btnTut.width  * manager.scaleFactorIcon;
					float heightT = btnTut.height * manager.scaleFactorIcon;
					tutRect = GUILayoutUtility.GetRect(widthT, heightT, GUILayout.Width(widthT), GUILayout.Height(heightT));
					// The tutorial button plays the video. It stores 2 under PressedPlayCount only
					// if that key does not exist yet, and an existing value is left unchanged.
					if (GUI.Button(tutRect, btnTut)) {
						manager.PlayTutorialVideo();
						if(!PlayerPrefs.HasKey("PressedPlayCount")){
							PlayerPrefs.SetInt("PressedPlayCount",2);
						}
					}
					GUILayout.FlexibleSpace();
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.Space(Screen.height/2.5f);
				GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			// A second full-screen area is laid out after the main column. Its flexible space
			// pushes the rank label to the bottom, above a gap of one twentieth of the screen
			// height.
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
				GUILayout.BeginVertical();
					GUILayout.FlexibleSpace();
					// The copy constructor lets this copy take the Score style's text colour
					// without recolouring the skin's shared label style.
					GUIStyle myLabelStyle = new GUIStyle(GUI.skin.label);
					myLabelStyle.normal.textColor = GUI.skin.GetStyle("Score").normal.textColor;
					// Two lines: the rank text passed through ColorString, then Locale.bestScore
					// followed by the numeric high score.
					GUILayout.Label(ranking.ColorString() + "\n" + Locale.bestScore + Game.highScore, myLabelStyle);
					GUILayout.Space(Screen.height/20f);
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
}
