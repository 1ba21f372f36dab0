/// <summary>
/// Process-wide static flags, read and written across scripts and tests.
/// </summary>
public class StaticVariables {
	public static bool game_Pause;
	public static bool isTouchPressed;
}
