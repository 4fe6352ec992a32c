/*
 * String and number keys that must match setup outside the code: animator state and transition
 * names, animation event names, physics layers, input axes, PlayerPrefs keys and defaults, app and
 * ad settings, gallery sprite names and scene build indices. They are matched only by exact string
 * or index, so a change here needs the matching asset or setting changed too.
 */
using System.Collections.Generic;

public class GameTechConstants 
{
    /// <summary>
    /// State names carry the base. prefix; each must match its animation state exactly.
    /// </summary>
    public const string ANIMATION_IDLE = "base.idle";
    public const string ANIMATION_MOVE = "base.run";
    public const string ANIMATION_JUMP = "base.jump";
    public const string ANIMATION_FOLLOW = "base.follow";
    public const string ANIMATION_ATTACK = "base.attack";
    public const string ANIMATION_DEATH1 = "base.death1";
    public const string ANIMATION_DEATH2 = "base.death2";
    public const string ANIMATION_DEATH = "base.death";
    public const string ANIMATION_HARM = "base.harm";
    public const string ANIMATION_RELOAD = "base.reload";
    public const string ANIMATION_RELOADING = "base.reloading";

    /// <summary>
    /// Transitions pair with states by constant name, e.g. ANIMATION_TRANSITION_TO_MOVE leads
    /// toward ANIMATION_MOVE.
    /// </summary>
    public const string ANIMATION_TRANSITION_TO_ATTACK = "toAttack";
    public const string ANIMATION_TRANSITION_TO_MOVE = "toRun";
    public const string ANIMATION_TRANSITION_TO_JUMP = "toJump";
    public const string ANIMATION_TRANSITION_TO_FOLLOW = "toFollow";
    public const string ANIMATION_TRANSITION_TO_IDLE = "toIdle";
    public const string ANIMATION_TRANSITION_TO_DEATH1 = "toDeath1";
    public const string ANIMATION_TRANSITION_TO_DEATH2 = "toDeath2";
    public const string ANIMATION_TRANSITION_TO_DEATH = "toDeath";
    public const string ANIMATION_TRANSITION_TO_HARM = "toHarm";
    public const string ANIMATION_TRANSITION_TO_RELOAD = "toReload";
    public const string ANIMATION_TRANSITION_TO_RELOADING = "toReloading";
    
    /// <summary>
    /// Event names raised by animation clips; the receiving handler needs the same name.
    /// </summary>
    public const string ANIMATION_EVENT_DEATH_BEGAN = "OnDeathBegan";
    public const string ANIMATION_EVENT_ATTACK_DONE = "OnAttackDone";
    public const string ANIMATION_EVENT_ACTION_DONE = "OnActionEnded";

    /// <summary>
    /// Layer indices in Unity's 0 to 31 range; they must agree with the project's layer list.
    /// </summary>
    public const int DEFAULT_LAYER = 0;
    public const int COLLIDABLE_LAYER = 8;
    public const int LADDERS_LAYER = 9;
    public const int ENEMY_LAYER = 10;
    public const int DECORATION_LAYER = 13;
    public const int LADDER_TRIGGER_LAYER = 14;
    public const int DEAD_ENEMY_PHYS_LAYER = 16;
    public const int LADDER_IGNORE_ENEMY_LAYER = 18;
    public const int ENEMY_LAYER_MASK = 263168;

    public const string INPUT_MOVE_AXIS = "Horizontal";
    public const string INPUT_AIM_AXIS = "Vertical";
    public const string INPUT_JUMP_AXIS = "Jump";
    public const string INPUT_FALL_AXIS = "Fall";
    public const string INPUT_FIRE_AXIS = "Fire";
    public const string INPUT_INTERACT_AXIS = "Interact";

    /// <summary>
    /// DeathType to short cause name; a DeathType with no entry here makes an indexer lookup throw
    /// KeyNotFoundException.
    /// </summary>
    public static IDictionary<DeathType, string> DEATH_DICTIONARY = new Dictionary<DeathType, string>
    {
        { DeathType.ZombieMelee, "Zombie" },
        { DeathType.Fireball, "Fireball" },
        { DeathType.BearMelee, "Bear" },
        { DeathType.Slimer, "Slimer" },
        { DeathType.Lava, "Lava"},
        { DeathType.Spikes, "Spikes" }
    };

    public const string TAG_PLAYER = "Player";
    public const string UNKNOWN_LEVEL_KEY = "level_unknown";
    public const string GALLERY_UNAVAILABLE_SPRITE = "lock_image";

    /// <summary>
    /// PlayerPrefs keys; renaming one leaves values saved under the old key unread, so players lose
    /// that setting.
    /// </summary>
    public const string PLAYER_PREF_COLLECTED_TROPHIES = "trophies";
    public const string PLAYER_PREF_OPENED_STORY_LEVELS = "storylevels";
    public const string PLAYER_PREF_SOUNDS_VOLUME = "soundsvolume";
    public const string PLAYER_PREF_MUSIC_VOLUME = "musicvolume";
    public const string PLAYER_PREF_GALLERY_VISITED = "galleryvisited";
    public const string PLAYER_PREF_PASSING_START_PREFIX = "passingstart";
    public const string PLAYER_PREF_PASSING_END_PREFIX = "passingend";
    public const string PLAYER_PREF_NGUI_LANGUAGE = "Language";
    public const string PLAYER_PREF_AD_REMOVED = "adremoved";
    
    /// <summary>
    /// Levels open on first run, pipe-separated: level 1, plus 9 and 10, the survival keys in
    /// GameSocialConstants.LEVEL_LEADERBOARDS.
    /// </summary>
    public const string PLAYER_PREF_DEFAULT_STORY_LEVELS = "1|9|10";
    public const float PLAYER_PREF_DEFAULT_SOUNDS_VOLUME = 1;
    public const float PLAYER_PREF_DEFAULT_MUSIC_VOLUME = 1;
    public const string PLAYER_PREF_DEFAULT_COLLECTED_TROPHIES = "";
    public const bool PLAYER_PREF_DEFAULT_GALLERY_VISITED = false;
    public const bool PLAYER_PREF_DEFAULT_AD_REMOVED = false;
    
    public const string BUNDLE_ID = "com.melbetra.ivan";
    public const string GOOGLE_ANALYTICS_DEBUG_PROPERTY_ID = "YOUR_GOOGLE_ANALYTICS_DEBUG_PROPERTY_ID";
    public const string GOOGLE_ANALYTICS_RELEASE_PROPERTY_ID = "YOUR_GOOGLE_ANALYTICS_RELEASE_PROPERTY_ID";
    public const string APP_NAME = "Dangerous Ivan";
    public const string APP_VERSION = "1.0.3";
    public const string APPLE_ID = "YOUR_APPLE_ID";
    public const string APPLICATION_PUBLIC_KEY_GP = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    public const string ANDROID_INTERSTITIAL_AD_UNIT_ID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>
    /// Used by GoogleAdMobController.ShowInterstitialIfNeed: with 2, an ad shows on every second
    /// call that finds one loaded.
    /// </summary>
    public const int INTERSTITIAL_AD_FREQUENCY = 2;

    public const float ANALYTICS_DELTA_SEND_INTERVAL = 60;

    #region GalleryInfo
    /// <summary>
    /// Gallery texture name to its mini sprite name; each entry maps to the same name.
    /// </summary>
    public static IDictionary<string, string> GALLERY_TEXTURE_MINI_SPRITE_MAP = new Dictionary<string, string>()
    {
        {"arni", "arni"},
        {"gbear", "gbear"},
        {"road", "road"},
        {"simps", "simps"},
        {"sw", "sw"}
    };
    #endregion

    /// <summary>
    /// Build indices: GameController.GoHome loads 0, and NextLevel stops at 8, so from level 8 it
    /// loads nothing.
    /// </summary>
    public const int MENU_LEVEL_INDEX = 0;
    public const int FIRST_STORY_LEVEL_INDEX = 1;
    public const int LAST_AVAILABLE_STORY_LEVEL_INDEX = 5;
    public const int LAST_STORY_LEVEL_INDEX = 8;
}
