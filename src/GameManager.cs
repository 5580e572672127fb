/// <summary>
/// Sound and music choices for the whole game: set by the main menu from the saved "Sound" and
/// "Music" and by its buttons, and read by the race's audio when it starts.
/// </summary>
public class GameManager
{
	public static bool isSoundMute;
	public static bool isMusicMute;
}
