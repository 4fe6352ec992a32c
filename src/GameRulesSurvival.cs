/*
 * Scores a survival level. init subscribes to the game controller's events; Update times the run
 * in scaled seconds. Each kill of an enemy counts and adds KILL_POINTS, a taken bonus adds its
 * treasure's points; both show a rising number and update the GUI score. On death the survival
 * menu gets time, kills and score, and the score goes to the level's leaderboard. No win.
 */
using UnityEngine;

internal class GameRulesSurvival : GameRulesCommon, GameController.IGameEventListener {
    public const int KILL_POINTS = 100;
    private int score;
    private int kills;
    private float time;

    protected override void init() {
        base.init();
        GameController.getInstance().AddListener(this);
    }

    protected override void destroy() {
        base.destroy();
        GameController.getInstance().RemoveListener(this);
    }

    private void Update() {
        time += Time.deltaTime;
    }

    public override void OnActorKilled(GameObject obj) {
        if (obj.tag == GameTechConstants.TAG_PLAYER) {
            return;
        }

        ++kills;
        AddScore(KILL_POINTS, obj.transform.position);
    }

    public void OnBonusTaken(GameObject obj) {
        AddScore(obj.GetComponent<Treasure>().points, obj.transform.position);
    }

    private void AddScore(int points, Vector3 at) {
        score += points;
        EffectDispatcher.PlayRisingNumber(at, points);
        GameSingletons.GetGUIController().gameObject.SendMessage(GameMessages.GUI_UPDATE_SCORE, score);
    }

    public override void OnGameOver(DeathType death) {
        base.OnGameOver(death);
        GetGameOverMenu()
            .GetComponent<SurvivalMenuDeath>()
            .SetTime(time)
            .SetKills(kills)
            .SetScores(score);
        GameSingletons.GetSocialApi().SendScore(GameSocialConstants.LEVEL_LEADERBOARDS[Application.loadedLevel], score);
    }

    public void OnGameUserPaused() {
        GetPauseMenu().GetComponent<CommonMenuPause>().SetTime(time);
    }

    public void OnGameWin() {
    }
}
