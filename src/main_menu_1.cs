/// <summary>
/// One static mission number, mission_no, which starts at zero.
/// </summary>
public class main_menu_1
{
    public static int mission_no = 0;
}
