/// <summary>
/// Shared gameplay values: ammo cap, knockback power, speech bubble and rising number timings,
/// enemy harm amounts, jump multipliers for normal and jumper states, and a time format.
/// </summary>
public class GameConstants
{
    public const int MAX_AMMO = 5;
    public const float KICKBACK_POWER = 10;
    public const float SPEECH_BUBBLE_VISIBLE_TIME = 2f;
    public const float SPEECH_BUBBLE_MULTILINE_INTERVAL = 2.1f;
    public const float RISING_NUM_LIFETIME = 2f;
    public const float RISING_NUM_SPEED = 0.2f;
    public const float ZOMBIE_HARM = 100;
    public const float SLIMER_HARM = 100;
    public const float ACTOR_JUMP_MUL_NORMAL = 1f;
    public const float ACTOR_JUMP_MUL_JUMPER = 2f;

    public const string TIME_FORMAT = "{0:[hh:]mm:ss}";
}
