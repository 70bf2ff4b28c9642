/*
 * Hosts the title-screen pages as a horizontal strip one screen wide each, switched by swiping or
 * by animated arrow buttons. Awake creates five pages and a scaled copy of the GUI skin. Update
 * turns mouse drags into a target pan offset and eases panOffset toward it. OnGUI shifts the GUI
 * matrix by panOffset and draws the pages near the view. Update and OnGUI do this only while
 * game.guiState is Title.
 */
using UnityEngine;
using System.Collections.Generic;
using Menus;

public class MenuManager : MonoBehaviour {
	public GUISkin skin;
	
	public List<Menu> menus = new List<Menu>();
	
	float panOffset = 0f;

	Vector2 mouseDownPos;
	bool isSwipeDragging = false;
	
	/// <summary>
	/// -1 means no page is selected, and it is the value whenever menus is empty.
	/// </summary>
	int _currentMenuIndex = -1;
	
	public int currentMenuIndex {
		get {
			return _currentMenuIndex;
		}
		// Out-of-range values are clamped, not rejected, so with five pages setting 7 selects 4
		// and setting -3 selects 0. The old page gets OnSwitchFrom before the index changes and
		// the new page gets OnSwitchTo after; neither is called when the clamped value equals the
		// current one.
		set {
			
			if (menus.Count == 0) {
				value = -1;
			}
			else {
				value = Mathf.Clamp( value, 0, menus.Count - 1 );
			}
			if (_currentMenuIndex != value) {
				if (currentMenu != null) {
					currentMenu.OnSwitchFrom();
				}
				
				_currentMenuIndex = value;
				
				if (currentMenu != null) {
					currentMenu.OnSwitchTo();
				}

			}
		}
	}
	
	public Menu currentMenu {
		get {
			if (_currentMenuIndex == -1) {
				return null;
			}
			return menus[currentMenuIndex];
		}
		// Assigning a page that is not in menus is ignored; unlike currentMenuIndex, this setter
		// fires neither OnSwitchFrom nor OnSwitchTo.
		set {
			int index = menus.IndexOf( value );
			if (index != -1) {
				_currentMenuIndex = index;
			}
		}
	}
	
	public Game game {
		get {
			return Game.current;
		}
	}
	
	/// <summary>
	/// Scales sizes against an 800-pixel-tall reference, so a 1600-pixel screen gives 2.0.
	/// </summary>
	public float scaleFactor {
		get {
			return Screen.height / 800.0f;
		}
	}
	
	public float scaleFactorIcon {
		get {
			return Screen.height / 800.0f;
		}
	}
	
	/// <summary>
	/// List order fixes the page indices: HighScore 0, Title 1, Settings 2, Credits 3, Credits2 4.
	/// OnGUI relies on Title being 1.
	/// </summary>
	void Awake() {
		HighScore highScore = new HighScore();
		highScore.manager = this;
		menus.Add( highScore );
		
		Title title = new Title();
		title.manager = this;
		menus.Add( title );

		Settings settings = new Settings();
		settings.manager = this;
		menus.Add( settings );

		Credits credits = new Credits();
		credits.manager = this;
		menus.Add( credits );

		Credits2 credits2 = new Credits2();
		credits2.manager = this;
		menus.Add( credits2 );

		currentMenu = title;
		
		// Font sizes are changed on a copy of the skin. With scaleFactor 2.0, a button font of 30
		// becomes 60, a label of 30 becomes 40, and Label2 of 30 becomes 24.
		skin = Instantiate( skin );
		skin.button.fontSize = Mathf.RoundToInt( skin.button.fontSize * scaleFactor );
		skin.label.fontSize = Mathf.RoundToInt( skin.label.fontSize * scaleFactor / 1.5f );
		skin.GetStyle( "Label2" ).fontSize = Mathf.RoundToInt( skin.GetStyle( "Label2" ).fontSize * scaleFactor / 2.5f );
		skin.GetStyle( "Score" ).fontSize = Mathf.RoundToInt( skin.GetStyle( "Score" ).fontSize * scaleFactor);
	}
	
	void Update() {
		if (game.guiState != GUIState.Title) {
			panOffset = 0.0f;
			return;
		}
		// Each page sits one screen width to the right of the one before it, so resting on page 2
		// means a target of 2 * Screen.width.
		float panTarget = currentMenuIndex * Screen.width;

		if (Input.GetMouseButtonDown(0)) {
			mouseDownPos = Input.mousePosition;
			isSwipeDragging = false;
		}

		if (Input.GetMouseButton(0)) {
			
			float mouseTotalOffsetX = Input.mousePosition.x - mouseDownPos.x;

			// A drag counts as a swipe only after it moves more than 10 pixels horizontally, so
			// small taps still reach the page buttons.
			if (!isSwipeDragging && Mathf.Abs(mouseTotalOffsetX) > 10f) {
				isSwipeDragging = true;
			}

			if (isSwipeDragging) {

				// At either end, a drag off the strip is damped. On a 1000-pixel screen, a -400
				// drag on the last page is scaled by 0.6 to -240, while a -800 drag hits the 0.5
				// floor and is then capped at -250, a quarter width.
				if (currentMenuIndex >= menus.Count - 1) {
					if (mouseTotalOffsetX < 0f) {
						float progress = Mathf.Clamp(1f + (mouseTotalOffsetX / Screen.width), 0.5f, 1f);
						mouseTotalOffsetX *= progress;
						
						mouseTotalOffsetX = Mathf.Max(mouseTotalOffsetX, -Screen.width / 4f);
					}
					
				}
				else if (currentMenuIndex == 0) {
					if (mouseTotalOffsetX > 0f) {
						float progress = Mathf.Clamp(1f - (mouseTotalOffsetX / Screen.width), 0.5f, 1f);
						mouseTotalOffsetX *= progress;
						
						mouseTotalOffsetX = Mathf.Min(mouseTotalOffsetX, Screen.width / 4f);
					}
				}

				panTarget -= mouseTotalOffsetX;
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			if (isSwipeDragging) {

				float mouseTotalOffsetX = Input.mousePosition.x - mouseDownPos.x;

				// A release beyond a quarter width moves one page against the drag direction, so
				// dragging left advances the index; the setter's clamp stops the end pages from
				// overshooting.
				if (Mathf.Abs(mouseTotalOffsetX) > Screen.width / 4) {

					int inputSign = (int)Mathf.Sign(mouseTotalOffsetX);

					currentMenuIndex -= inputSign;

				}

				panTarget -= mouseTotalOffsetX;
			}
		}

		// Each frame panOffset covers 5 * deltaTime of the remaining distance to panTarget, which
		// gives an eased slide.
		panOffset = Mathf.Lerp(panOffset, panTarget, 5f * Time.deltaTime);

		for (int i = 0; i < menus.Count; i++) {
			Menu menu = menus[i];
			menu.Update();
		}
	}
	
	void OnGUI() {
		if (game.guiState != GUIState.Title) {
			return;
		}
		GUI.skin = skin;
		
		// Every page except Title, at index 1, gets a darkening overlay.
		if (currentMenuIndex != 1) {
			GUIExt.DrawFadeOverlay( 0.85f ); 
			
		}
		
		
		
		// t repeats from 0 to 1 every 1.5 seconds with smoothed ends. The alpha is 0 at t = 0 and
		// peaks at the 0.5 clamp at t = 0.5, and the arrow color steps to the next dot color each
		// cycle.
		float interval = 1.5f;
		float t = Mathf.Repeat (Time.timeSinceLevelLoad, interval);
		t = Mathf.SmoothStep (0.0f, 1.0f, t);

		Color arrowMainColor = GUIExt.GetDotColor((int)(Time.timeSinceLevelLoad / interval) % GUIExt.dotColorCount);
		arrowMainColor.a = Mathf.Clamp (Mathf.SmoothStep (0.0f, 1.0f, 1.0f - Mathf.PingPong (t + 0.5f, 0.5f) * 2.0f), 0.0f, 0.5f);

		Vector2 labelSize = GUI.skin.button.CalcSize( new GUIContent("◄") );

		Rect leftButtonRect = new Rect( 0, 0, labelSize.x, labelSize.y ); 
		leftButtonRect.y = Screen.height / 2f - leftButtonRect.height / 2f;
		// The left arrow slides from half its width to the screen edge as t rises, and the right
		// arrow mirrors it.
		leftButtonRect.x = 0.5f * (leftButtonRect.width - leftButtonRect.width * t); 
		
		Rect rightButtonRect = leftButtonRect; 
		rightButtonRect.x = Screen.width - rightButtonRect.width * 1.5f + rightButtonRect.width * t * 0.5f;

		GUI.color = arrowMainColor;
		// The index check runs first, so no arrow is drawn on an end page.
		if (currentMenuIndex > 0    &&    GUI.Button( leftButtonRect,  "◄" )) {
			currentMenuIndex--;
		}
		
		if (currentMenuIndex < menus.Count - 1  &&  GUI.Button( rightButtonRect,  "►" )) {
			currentMenuIndex++;
		}
		GUI.color = Color.white;
		Matrix4x4 lastMatrix = GUI.matrix;

		float verticalOffset = 0f;
		
		GUI.matrix *= Matrix4x4 .TRS(new Vector3(-panOffset, verticalOffset, 0f), Quaternion.identity,  Vector3.one);

		// Consuming the mouse-up that ends a swipe keeps page buttons from treating the release as
		// a click.
		if (Event.current.type == EventType.MouseUp  &&  isSwipeDragging) {
			Event.current.Use();
		}
		
		for (int i=0; i<menus.Count; i++) {
			// Pages more than a screen width away from panOffset are skipped; each drawn page gets
			// its own screen-sized area at its strip position.
			if (panOffset > i * Screen.width + Screen.width - 1  ||  panOffset < i * Screen.width - Screen.width + 1) {
				continue;
			}
			Menu menu = menus[i];
			GUILayout.BeginArea (new Rect (i * Screen.width, 0, Screen.width, Screen.height));
			menu.OnGUI();
			GUILayout.EndArea ();
		}
		
		GUI.matrix = lastMatrix;
	}

	public void PlayTutorialVideo() {
		// The SystemLanguage enum name picks the video, and any other language opens the default
		// link.
		if (Application.systemLanguage.ToString() == "Chinese") {
			Application.OpenURL("http://youtu.be/o1jxMrnOwE4");
		} else if (Application.systemLanguage.ToString() == "Japanese") {
			Application.OpenURL("http://youtu.be/TxRt35cMJHo");
		} else { /* default: */
			Application.OpenURL("http://youtu.be/QUvrK8V4c50");
		}
	}
}
