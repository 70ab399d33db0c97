// Placeholders: the code holds no real store addresses.
public class links
{
    public static string rate_us_link = "https://example.com/store/game";
    public static string more_games_link1 = "https://example.com/store/developer";
}
