public static class Consts
{
    public const int NUM_HEALTH = 5;
    /// <summary>
    /// Platforms 0 to 4 make the row; index 5 is off it.
    /// </summary>
    public const int NUM_PLATFORMS = 5;
    public const int NUM_ACTIONS_PER_TURN = 3;
    public const int NUM_PLAYERS = 2;
    public const int PLAYER_1_START_INDEX = 1;
    public const int PLAYER_2_START_INDEX = 3;
    public const float PLATFORM_WIDTH = 2.5f;
    public const float GROUND_YPOS = -0.5f;
}
