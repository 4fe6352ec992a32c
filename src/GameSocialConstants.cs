/*
 * Google Play Games achievement and leaderboard ids, with dictionaries that map level numbers to
 * them. Keys 1 to 8 are story levels, and leaderboard keys 9 and 10 are the two survival boards.
 * Adding a level means adding both its id constant and its dictionary entries.
 */
using System.Collections.Generic;

class GameSocialConstants
{
    /// <summary>
    /// Fixed trophy count; it does not follow the size of LEVEL_TROPHIES, which has eight keys.
    /// </summary>
    public const int ACHIEVEMENT_TROPHY_COUNT = 5;

    #region GP
    #region Diagram
    public const string ACHIEVEMENT_TIME_1 = "CgkItrWN-uMTEAIQEA";
    public const string ACHIEVEMENT_TIME_2 = "CgkItrWN-uMTEAIQEQ";
    public const string ACHIEVEMENT_TIME_3 = "CgkItrWN-uMTEAIQEg";
    
    public const string ACHIEVEMENT_KILL_1 = "CgkItrWN-uMTEAIQDQ";
    public const string ACHIEVEMENT_KILL_2 = "CgkItrWN-uMTEAIQDg";
    public const string ACHIEVEMENT_KILL_3 = "CgkItrWN-uMTEAIQDw";
    #endregion
    #region Trophies
    public const string ACHIEVEMENT_TROPHY_1 = "CgkItrWN-uMTEAIQBw";
    public const string ACHIEVEMENT_TROPHY_2 = "CgkItrWN-uMTEAIQCA";
    public const string ACHIEVEMENT_TROPHY_3 = "CgkItrWN-uMTEAIQCQ";
    public const string ACHIEVEMENT_TROPHY_4 = "CgkItrWN-uMTEAIQCg";
    public const string ACHIEVEMENT_TROPHY_5 = "CgkItrWN-uMTEAIQCw";
    public const string ACHIEVEMENT_TROPHY_6 = "";
    public const string ACHIEVEMENT_TROPHY_7 = "";
    public const string ACHIEVEMENT_TROPHY_8 = "";

    public const string ACHIEVEMENT_TROPHY_ALL = "CgkItrWN-uMTEAIQDA";
    #endregion
    #region Leaderboards
    //Storylevels
    public const string LEADERBOARD_LEVEL1 = "CgkItrWN-uMTEAIQAg";
    public const string LEADERBOARD_LEVEL2 = "CgkItrWN-uMTEAIQAw";
    public const string LEADERBOARD_LEVEL3 = "CgkItrWN-uMTEAIQBA";
    public const string LEADERBOARD_LEVEL4 = "CgkItrWN-uMTEAIQBQ";
    public const string LEADERBOARD_LEVEL5 = "CgkItrWN-uMTEAIQBg";
    public const string LEADERBOARD_LEVEL6 = "";
    public const string LEADERBOARD_LEVEL7 = "";
    public const string LEADERBOARD_LEVEL8 = "";

    //Survival
    public const string LEADERBOARD_SURVIVAL1 = "CgkItrWN-uMTEAIQAA";
    public const string LEADERBOARD_SURVIVAL2 = "CgkItrWN-uMTEAIQAQ";
    #endregion

    /// <summary>
    /// Keyed by level number, e.g. LEVEL_TROPHIES[3] gives ACHIEVEMENT_TROPHY_3; the indexer throws
    /// KeyNotFoundException for keys outside 1 to 8.
    /// </summary>
    public static IDictionary<int, string> LEVEL_TROPHIES = new Dictionary<int, string>()
    {
        {1,ACHIEVEMENT_TROPHY_1},
        {2,ACHIEVEMENT_TROPHY_2},
        {3,ACHIEVEMENT_TROPHY_3},
        {4,ACHIEVEMENT_TROPHY_4},
        {5,ACHIEVEMENT_TROPHY_5},
        {6,""},
        {7,""},
        {8,""},
    };

    /// <summary>
    /// Same numbering for 1 to 8, plus 9 and 10 for survival, e.g. key 9 gives
    /// LEADERBOARD_SURVIVAL1; any other key throws on indexer lookup.
    /// </summary>
    public static IDictionary<int, string> LEVEL_LEADERBOARDS = new Dictionary<int, string>()
    {
        {1,LEADERBOARD_LEVEL1},
        {2,LEADERBOARD_LEVEL2},
        {3,LEADERBOARD_LEVEL3},
        {4,LEADERBOARD_LEVEL4},
        {5,LEADERBOARD_LEVEL5},
        {6,""},
        {7,""},
        {8,""},
        {9,LEADERBOARD_SURVIVAL1},
        {10,LEADERBOARD_SURVIVAL2},
    };
    #endregion
}
