/*
 * Draws the settings menu with Unity's immediate-mode GUILayout and keeps the player's sound,
 * background and dot brightness choices in PlayerPrefs through cached static properties. OnGUI
 * reads and writes those properties every frame through GUIExt selectors, while Update watches the
 * sound and background values for changes to play a click and drops a pending reset confirmation
 * once another menu is current. A background or brightness change also resets the game's title
 * screen and GUIExt's ColorString cache. On Chinese systems two extra buttons switch Locale
 * between traditional and simplified text.
 */
using UnityEngine;
using Menus;


namespace Menus {
	public class Settings : Menu
	{
		public static bool dCMState;
		
		private bool resetYN = false;
		
		/// <summary>
		/// Textures are loaded by field initializers when the menu object is constructed; the icon
		/// buttons below size themselves from each texture's width and height.
		/// </summary>
		private Texture2D btnYes =  Resources.Load ("BtnYes") as Texture2D;
		private Texture2D btnNo = Resources.Load ("BtnNo") as Texture2D;
		private Texture2D btnReset = Resources.Load ("BtnReset") as Texture2D;
		private Texture2D btnFeedback = Resources.Load ("BtnFeedback") as Texture2D;
		private Texture2D btnSoundOn = Resources.Load ("BtnSoundOn") as Texture2D;
		private Texture2D btnSoundOff = Resources.Load ("BtnSoundOff") as Texture2D;
		private Texture2D btnSBright = Resources.Load ("BtnSBright") as Texture2D;
		private Texture2D btnDark = Resources.Load ("BtnDark") as Texture2D;

		/// <summary>
		/// Snapshots of the saved values taken at construction; Update compares them against the
		/// live values to detect a change and play one click per change.
		/// </summary>
		private int soundStateN = soundState;
		private int bkgColorStateN = backgroundColorState;

		//cached variables for PlayerPrefs
		private static int cachedSoundState = -1;
		static private int cachedBackgroundColorState = -1;
		static private int cachedDotBrightnessState = -1;


		//player settings that need to be saved
		public static int soundState {
			get
			{
				if (cachedSoundState != -1)
				{
					return cachedSoundState;
				}

				int val = 0;
				if (PlayerPrefs.HasKey("SoundState")) 
				{
					val=PlayerPrefs.GetInt("SoundState");
				} 
						
				cachedSoundState=val;
				
				return val;
			}
			set 
			{
				PlayerPrefs.SetInt("SoundState", value);
				cachedSoundState=value;
			}
		}

		public static int backgroundColorState {//0 for day, 1 for night (default)
			get
			{
				if (cachedBackgroundColorState != -1)
				{
					return cachedBackgroundColorState;
				}
				

				int val = 1;
				if (PlayerPrefs.HasKey("BackgroundColorState")) 
				{
					val=PlayerPrefs.GetInt("BackgroundColorState");
				} 
				
				
				cachedBackgroundColorState=val;
				
				return val;
			}
			set 
			{
				PlayerPrefs.SetInt("BackgroundColorState", value);
				cachedBackgroundColorState=value;
			}
		}

		public static int dotBrightnessState // 0 to 4 (default 2), scaled by dotBrightness
						
		{		
			get
			{
				if (cachedDotBrightnessState != -1)
				{
					return cachedDotBrightnessState;
				}
				
				int val = 2;
				if (PlayerPrefs.HasKey("DotBrightness")) 
				{
					val= PlayerPrefs.GetInt("DotBrightness", val);
				} 

				cachedDotBrightnessState=val;
				
				return val;
			}
			set 
			{
				PlayerPrefs.SetInt("DotBrightness", value);
				cachedDotBrightnessState=value;
			}
		}

		/// <summary>
		/// Maps the brightness state onto a 0 to 1 factor: the default state 2 gives 2 / 4.0 = 0.5,
		/// and the top state 4 gives 1.0.
		/// </summary>
		public static float dotBrightness {
			get  {
				return dotBrightnessState/4.0f;	//4.0f to make 0.25f 0.5f ...as 1/4 1/2 ...
			}
		}

		/// <summary>
		/// Menu index 2 is treated as this menu being shown. While it is, a sound or background
		/// value that differs from its snapshot plays clip 3 once and refreshes the snapshot; while
		/// another menu is current the reset confirmation is cleared, so returning shows the plain
		/// Reset button again.
		/// </summary>
		public override void Update(){
			if (this.manager.currentMenuIndex == 2) {
				if (soundStateN != soundState) {
					this.game.GetComponent<AudioSource> ().PlayOneShot (game.dotAudio [3]);
					soundStateN = soundState;
				}
				
				if (bkgColorStateN != backgroundColorState) {
					this.game.GetComponent<AudioSource> ().PlayOneShot (game.dotAudio [3]);
					bkgColorStateN = backgroundColorState;
				}
			} else if(this.manager.currentMenuIndex != 2) {
				resetYN = false;
			}
		}
	
	public override void OnGUI(){
		GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				// The text selector and the icon selector may both change soundState in one frame;
				// the icon call sees the value left by the text call, and both look up their
				// arrays with the current state.
				string[] soundText = new string[] {Locale.soundOn, Locale.soundOff};
				Texture2D[] soundLabels = new Texture2D[] {btnSoundOn, btnSoundOff};
				soundState = GUIExt.LayoutIntSelector3(soundState, 2, GUIExt.ColorString(soundText[soundState])
				                                     , GUI.skin.GetStyle("Score").normal.textColor);
				soundState = GUIExt.LayoutIntSelector2(soundState, soundLabels[soundState].width, soundLabels[soundState],soundLabels[soundState].height);
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				string[] bkgText = new string[]{Locale.sceneL, Locale.sceneD};
				Texture2D[] bkgLabel = new Texture2D[]{btnSBright, btnDark};
				// tempBSS keeps the value from before both selectors, so a change made by either
				// one is caught once below.
				int tempBSS = backgroundColorState;
				backgroundColorState = GUIExt.LayoutIntSelector3(backgroundColorState, 2, GUIExt.ColorString(bkgText[backgroundColorState])
				                                                 ,GUI.skin.GetStyle("Score").normal.textColor);
				backgroundColorState = GUIExt.LayoutIntSelector2(backgroundColorState,bkgLabel[backgroundColorState].width,bkgLabel[backgroundColorState],bkgLabel[backgroundColorState].height);
				if (tempBSS != backgroundColorState) {
					// A new background resets dotCount to 6, restarts the title fade and empties
					// the ColorString cache, so later ColorString calls do not reuse strings
					// cached before the change.
					game.dotCount = 6;
					game.RestartTitleScreenFade();
					GUIExt.ClearColorStringCache();
				}			
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
				
			//dot brightness selection
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				int tempDBS = dotBrightnessState;
				// The label shows the state plus one, so states 0 to 4 read as 1 to 5, and the
				// default 2 reads as 3. It is built from the value before the selector, so a
				// change appears in the label on the next frame.
				dotBrightnessState = GUIExt.LayoutIntSelector(dotBrightnessState, 5, GUIExt.ColorString(Locale.dotBgt + (tempDBS + 1))
				                                              ,GUI.skin.GetStyle("Score").normal.textColor);

				// Same reset as for the background; the click is played here because Update only
				// watches sound and background.
				if (tempDBS != dotBrightnessState) {
					game.dotCount = 6;
					game.RestartTitleScreenFade();
					GUIExt.ClearColorStringCache();
					this.game.GetComponent<AudioSource> ().PlayOneShot (game.dotAudio[3]);
				}
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
						
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				// Either the text button or the icon button opens the store page; icons in this
				// row and the reset row are drawn at 0.8 of the scaled icon size.
				if (GUILayout.Button(GUIExt.ColorString(Locale.feedback))||GUILayout.Button(btnFeedback, GUILayout.Width(btnFeedback.width* manager.scaleFactorIcon*0.8f), GUILayout.Height(btnFeedback.height*manager.scaleFactorIcon*0.8f))){
					Application.OpenURL("market://details?id=com.Dalnolin.DotDotDot");
				} 
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
				
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				// Reset takes two steps: the first press only sets resetYN, which swaps this row
				// for Yes and No buttons. Yes zeroes Game.highScore and plays clip 2, No plays
				// clip 4, and both return to the single Reset button.
				if (!resetYN) {if (GUILayout.Button(GUIExt.ColorString(Locale.resetS)) || GUILayout.Button(btnReset, GUILayout.Width(btnReset.width* manager.scaleFactorIcon*0.8f), GUILayout.Height(btnReset.height * manager.scaleFactorIcon*0.8f))) {
							this.game.GetComponent<AudioSource> ().PlayOneShot (game.dotAudio [3]);
							resetYN = true;
						}
				} else if (resetYN) { GUILayout.FlexibleSpace();
					if (GUILayout.Button(btnYes,GUILayout.Width(btnYes.width* manager.scaleFactorIcon), GUILayout.Height(btnYes.height*manager.scaleFactorIcon))) {
						Game.highScore = 0;
						this.game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[2]);
						resetYN = false;
					} GUILayout.FlexibleSpace();
					if (GUILayout.Button(btnNo,GUILayout.Width(btnNo.width* manager.scaleFactorIcon), GUILayout.Height(btnNo.height*manager.scaleFactorIcon))) {
						this.game.GetComponent<AudioSource> ().PlayOneShot (game.dotAudio [4]);
						resetYN = false;
					} GUILayout.FlexibleSpace();
				} 
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			// Shown only when the system language's enum name is exactly Chinese, the same test
			// Locale uses. Each button stores the choice, 1 for traditional and 2 for simplified,
			// then rebuilds all Locale strings at once, so the next frame draws in the chosen
			// script.
			if (Application.systemLanguage.ToString () == "Chinese") {
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				if (GUILayout.Button(GUIExt.ColorString("繁 ")))
				{
					Locale.chineseTSswitch = 1;
					this.game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
					Locale.ChineseSpecialCase();
				}
				if (GUILayout.Button(GUIExt.ColorString(" 简")) ){
					Locale.chineseTSswitch = 2;
					this.game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[4]);
					Locale.ChineseSpecialCase();
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}
}
}//namespace
