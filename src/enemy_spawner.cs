/// <summary>
/// Only a static rocket cap, max_rockets, which starts at zero.
/// </summary>
public class enemy_spawner
{
    public static int max_rockets;
}
