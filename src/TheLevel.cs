/*
 * Carries the chosen level into the Game scene: LevelSystem sets the number, its waves and its gift
 * count before the scene loads, and the Game scene's managers read them.
 */
public static class TheLevel
{
    public static int LevelNumber;
    public static Wave[] TheWave;
    public static int giftsAmount;
}
