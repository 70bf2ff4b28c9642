/*
 * One high-score entry: a username paired with an integer score, held as a value type.
 */
namespace Menus {
	
	// +++++++++++++++++++++++++++++++
	public struct HighScoreData {
		public string username;
		public int score;
	}
}
