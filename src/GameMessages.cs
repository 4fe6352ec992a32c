/// <summary>
/// Message names kept as constants so senders and receivers share one spelling for shot, harm,
/// kill, interaction, jump, speech, GUI update, effect and death messages.
/// </summary>
public class GameMessages
{
    public const string ENTITY_APPLY_SHOT = "ApplyShot";
    public const string ACTOR_HARM = "DoHarm";
    public const string ACTOR_KILL = "Kill";
    public const string ACTOR_INTERRACTION = "OnInterraction";
    public const string ACTOR_SET_JUMP_MUL = "SetJumpMul";
    public const string ACTOR_SAY = "Say";
    public const string GUI_UPDATE_AMMO = "UpdateCurrentAmmo";
    public const string GUI_UPDATE_SCORE = "UpdateCurrentScore";
    public const string EFFECT_RISING_NUMBER_INIT_NUM = "InitNumber";
    public const string SET_VANISH_WHEN_DIE = "SetVanishWhenDie";
    public const string ON_DEATH = "OnDeath";
}
