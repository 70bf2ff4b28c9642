/// <summary>
/// Title shows the menus; Play shows the round of dots and the score.
/// </summary>
public enum GUIState { Title, Play }
