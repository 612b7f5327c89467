/// <summary>
/// Fixed screen size in pixels, 1064 by 552, and world size equal to each pixel dimension divided
/// by 200.
/// </summary>
public class StaticValue
{
    public const int SCREEN_HEIGHT = 552;
    public const int SCREEN_WIDTH = 1064;

    public static float worldWidth
    {
        get
        {
            return 5.32f;
        }
    }

    public static float worldHeight
    {
        get
        {
            return 2.76f;
        }
    }
}
