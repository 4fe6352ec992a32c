/*
 * Base of the level rules. Awake hands the scene's pause, game-over and win menus (the win menu may
 * be null) to the GUI controller, which re-parents them and shows the one matching its state, and
 * hides them for play. OnGameOver tells the game-over menu the cause of death.
 */
using UnityEngine;

public class GameRulesCommon : MonoBehaviour {
    public GameObject pauseMenu;
    public GameObject gameOverMenu;
    public GameObject winMenu;

    // Awake, not Start: UserGUI.Start starts the game and switches state, which needs the menus
    // inserted already.
    private void Awake() {
        init();
    }

    private void OnDestroy() {
        destroy();
    }

    protected virtual void init() {
        UserGUI gui = GameSingletons.GetGUIController();
        gui.insertPauseControlsContainer(pauseMenu);
        gui.insertDeathControlsContainer(gameOverMenu);
        gui.insertWinControlsContainer(winMenu);
        pauseMenu.SetActive(false);
        gameOverMenu.SetActive(false);
        if (winMenu != null) {
            winMenu.SetActive(false);
        }
    }

    protected virtual void destroy() {
    }

    public GameObject GetPauseMenu() {
        return pauseMenu;
    }

    public GameObject GetGameOverMenu() {
        return gameOverMenu;
    }

    public GameObject GetWinMenu() {
        return winMenu;
    }

    public virtual void OnGameOver(DeathType death) {
        gameOverMenu.SendMessage(GameMessages.ON_DEATH, death);
    }

    public virtual void OnActorKilled(GameObject obj) {
    }
}
