/// <summary>
/// Holds one static flag, make_character_selection, which starts false.
/// </summary>
public class GameManager1
{
    public static bool make_character_selection;
}
