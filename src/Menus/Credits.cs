/*
 * Draws the credits page as one GUILayout column: a heading, then a block of label-styled rows
 * that each open a web page in the browser when clicked. Stacked FlexibleSpace calls weight the
 * empty space: two above the heading and two below the block, and four to the left of the block
 * against one to its right, which pushes the rows right of center.
 */
using UnityEngine;
namespace Menus {
public class Credits : Menu {

	
	
	public override void OnGUI() {
		GUILayout.BeginVertical ();
		GUILayout.FlexibleSpace ();
		GUILayout.FlexibleSpace ();
		GUILayout.Label (GUIExt.ColorString(Locale.credits)); //"Credits"
		GUILayout.FlexibleSpace ();

		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();

		GUILayout.FlexibleSpace ();
		GUILayout.FlexibleSpace ();
		GUILayout.FlexibleSpace ();

		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal ();
		// A Button with the "Label" style looks like plain text but still reports clicks; the
		// trailing FlexibleSpace in each row keeps the text left-aligned within the block.
		if (GUILayout.Button( GUIExt.ColorString("Alex Morgan : " + Locale.gDesign), "Label")) {
			Application.OpenURL ("http://alexmorgan.example/");
		}
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if (GUILayout.Button( GUIExt.ColorString("Sam Taylor : " + Locale.coder), "Label")) { //"Programming"
			Application.OpenURL ("http://samtaylor.example/");
		}
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if (GUILayout.Button( GUIExt.ColorString("Partner Studio : " + Locale.spThx), "Label")) {
			Application.OpenURL ("http://partnerstudio.example/");
		}
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();

		GUILayout.BeginHorizontal ();
		if (GUILayout.Button( GUIExt.ColorString(Locale.parseCom), "Label")) { //"Analytics"	

			Application.OpenURL ("https://parse.com/");
		}
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
	
	

		GUILayout.EndVertical ();

		GUILayout.FlexibleSpace ();
		
		GUILayout.EndHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.FlexibleSpace ();
		
		
		GUILayout.EndVertical ();
	}
}
}
