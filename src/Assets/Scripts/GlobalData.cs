/*
 * Holds static state shared across scenes for the whole time the app runs: coins, experience,
 * mode, level states, skills, equipment and settings. OpenedLevel has 22 entries (indices 0 to
 * 21); GameManager sets them to 1 for unlocked and 2 for completed, and 0 is the default.
 */
using UnityEngine;

public static class GlobalData
{
    // Levels
    public static int LevelGame;
    public static float CurrentExp;
    // ------

    //=================Player Stuff End Game Properties
    public static int Coin = 0;
    public static int Level = 1;
    public static float UpLevelExp = 10;
    // ------

    // Game Mode
    public static string GameMode = "Classic";
    /// <summary>
    /// While 0, a Classic non-boss scene opens in learning mode.
    /// </summary>
    public static int FirstPlay = 0;
    // ------

    // Opened Level
    public static int[] OpenedLevel = new int[22];
    // ------

    //=========Spawn Properties============
    public static Vector2 TowerPosition;
    public static Vector2 StartTowerPosition;
    // ------


    public static int[] Skills = new int[4];

    /// <summary>
    /// GameManager sets every entry to false when leaving via Home or Next.
    /// </summary>
    public static bool[] ActiveSkills = new bool[4];

    //==============Setting Globals========
    public static bool Music = true;
    public static bool Sound = true;
    // ------

    //==============Update Global Data=====
    public static bool newShopContent;
    public static bool newSkillsContent;
    public static int[] Hat = new int[] { 1, 0, 0, 0 };
    public static int[] Pen = new int[] { 1, 0, 0, 0 };
    public static int CurrentHand;
    /// <summary>
    /// Index into GameManager.DamageEffect for the mini-boss hit effect.
    /// </summary>
    public static int CurrentPen;

    public static int CurrentNewContent;
    // ------
}
