/*
 * Draws the second credits page, crediting sound sources with links to each source page and to its
 * license text. Like Credits, it nests GUILayout groups whose FlexibleSpace counts set where the
 * free space goes. Here that is six units above the heading, four to the left of the sound list
 * against one to its right, and a footnote near the bottom.
 */
using UnityEngine;

namespace Menus {
	public class Credits2 : Menu {

		Texture2D dalnolinLogo;
		Texture2D obvovioLogo;
		Texture2D pelbeNexLogo; 

		public override void OnGUI() {
			GUILayout.BeginVertical ();
			GUILayout.FlexibleSpace ();
		
		
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();

			GUILayout.FlexibleSpace ();

			// The heading is itself a label-styled button that opens the sound site.
			if (GUILayout.Button ( GUIExt.ColorString(Locale.sCredits), "Label")) { //credits
				Application.OpenURL ("http://freesound.org");
			}
			
			GUILayout.FlexibleSpace ();




			GUILayout.BeginHorizontal ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();


			GUILayout.BeginVertical ();
			// The two flexible spaces here and the two before EndVertical center the rows
			// vertically within the horizontal block.
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();

			GUILayout.BeginHorizontal ();
			// Each row is two label-styled buttons side by side: the author name in "Label", then
			// the license in the smaller "Label2" style. Each opens its own page.
			if (GUILayout.Button (GUIExt.ColorString("sound_author_one") , "Label")) { 
				Application.OpenURL ("https://www.freesound.org/people/sound_author_one/sounds/205999/");
			}
			if (GUILayout.Button (GUIExt.ColorString(" / CC by 3.0"), "Label2")) { 
				Application.OpenURL ("http://creativecommons.org/licenses/by/3.0/legalcode");
			}


			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();

			GUILayout.BeginHorizontal ();
			if (GUILayout.Button (GUIExt.ColorString("sound_author_two") , "Label")) { 
				Application.OpenURL ("https://www.freesound.org/people/sound_author_two/sounds/216090/");
			}
			if (GUILayout.Button (GUIExt.ColorString(" / CC by 3.0"), "Label2")) { 
				Application.OpenURL ("http://creativecommons.org/licenses/by/3.0/legalcode");
			}

			
			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();

			GUILayout.BeginHorizontal ();
			if (GUILayout.Button (GUIExt.ColorString("sound_author_three"), "Label")) { 
				Application.OpenURL ("https://www.freesound.org/people/sound_author_three/sounds/191749/");
			}
			// This row's license link differs from the two above it.
			if (GUILayout.Button (GUIExt.ColorString(" / CC0 1.0"), "Label2")) { 
				Application.OpenURL ("http://creativecommons.org/publicdomain/zero/1.0/legalcode");
			}

			GUILayout.FlexibleSpace ();

			GUILayout.EndHorizontal ();






			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();
			GUILayout.EndVertical ();

			GUILayout.FlexibleSpace ();
			GUILayout.EndHorizontal ();
			GUILayout.FlexibleSpace ();
			GUILayout.FlexibleSpace ();


			// The embedded \n splits the footnote over two lines. Label2 is the style MenuManager
			// shrinks to scaleFactor / 2.5 of its skin size.
			GUILayout.Label (GUIExt.ColorString("*All sound clips are used and modified \n under corresponding distribution licenses."), "Label2");
			GUILayout.FlexibleSpace ();


			GUILayout.EndVertical ();
		}
	}
}
