/// <summary>
/// Flags a level's scripts share: the level is over, the fuel countdown runs, the control chosen.
/// </summary>
public class Constants
{
    public static bool LevelOver;
    public static bool starttime;
    public static bool tiltcontrol;
    public static bool steercontrol;
}
