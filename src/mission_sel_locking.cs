/// <summary>
/// Static levels_in_mission, 5; scene.main_menu sizes its level arrays one larger.
/// </summary>
public class mission_sel_locking
{
    public static int levels_in_mission = 5;
}
