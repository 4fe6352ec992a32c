/*
 * Runs the in-game HUD and switches between menus. The menu containers arrive through the insert
 * methods and are re-parented under menusContainer. switchToState hides every container, shows the
 * one for the new State, and toggles the pause button, pause controls, mobile controls, ammo and
 * score. Start sets up five rounds of ammo and starts the game. Update maps Escape to pause or
 * resume and sends a frame-time sample to analytics about once a minute.
 */
using UnityEngine;

public class UserGUI : MonoBehaviour {
    public enum State
    {
        Game = 0,
        UserPause = 1,
        GameOverPause = 2,
        WinPause = 3
    }

    /// <summary>
    /// Read by OnApplicationPause and Update to decide whether Escape pauses or resumes.
    /// </summary>
    private State currentState;

    public GameObject mobileControlsContainer;
    GameObject pauseControlsContainer;
    GameObject deathControlsContainer;
    GameObject winControlsContainer;

    public GameObject menusContainer;

    public GameObject pauseButton;
    public GameObject commonPauseControls;
    public AmmoIndicator ammo;
    private int currentAmmo;
    public UILabel scoreLabel;
    private int score;
    public GameObject loadingPlaceholder;

    /// <summary>
    /// Countdown in scaled seconds until the next analytics frame-time sample.
    /// </summary>
    private float timeToNextAnalyticsDeltaSending = GameTechConstants.ANALYTICS_DELTA_SEND_INTERVAL;
 
    /// <summary>
    /// Re-parenting keeps the container's local position, rotation and scale.
    /// </summary>
    public void insertPauseControlsContainer(GameObject pauseContainer) {
        pauseControlsContainer = pauseContainer;
        GameObjectUtils.SetParentWithoutScaleTransform(pauseControlsContainer, menusContainer);
    }

    public void insertDeathControlsContainer(GameObject deathContainer) {
        deathControlsContainer = deathContainer;
        GameObjectUtils.SetParentWithoutScaleTransform(deathControlsContainer, menusContainer);
    }

    public void insertWinControlsContainer(GameObject winContainer) {
        winControlsContainer = winContainer;

        // The win container may be null; switchToState checks for that before hiding it.
        if (winControlsContainer != null) {
            GameObjectUtils.SetParentWithoutScaleTransform(winControlsContainer, menusContainer);
        }
    }

    public void switchToState(State state) {
        bool gameState = (state == State.Game);

        pauseButton.SetActive(gameState);
        commonPauseControls.SetActive(!gameState);

        if (mobileControlsContainer != null) {
            mobileControlsContainer.SetActive(gameState);
        }

        // Everything is hidden first, so only the container for the new state is visible after the
        // switch.
        if (pauseControlsContainer != null) {
            pauseControlsContainer.SetActive(false);
        }

        if (deathControlsContainer != null) {
            deathControlsContainer.SetActive(false);
        }

        if (winControlsContainer != null) {
            winControlsContainer.SetActive(false);
        }

        // Ammo is shown by default and hidden only for game over and win.
        ammo.gameObject.SetActive(true);

        // Each case below needs its container inserted beforehand; only the hiding step above
        // checks for null.
        switch (state)
        {   
            case State.GameOverPause:
                ammo.gameObject.SetActive(false);
                // The score panel stays hidden until DrawScore turns it back on at the next score
                // update.
                scoreLabel.transform.parent.gameObject.SetActive(false);
                deathControlsContainer.SetActive(true);
                break;
            case State.UserPause:
                pauseControlsContainer.SetActive(true);
                break;
            case State.WinPause:
                ammo.gameObject.SetActive(false);
                winControlsContainer.SetActive(true);
                break;
        }

        currentState = state;
    }

    private void InitAmmoIndicator() {
        currentAmmo = GameConstants.MAX_AMMO;
        ammo.Init(currentAmmo);
    }

    private void UpdateAmmoIndicator() {
        ammo.UpdateAmmo(currentAmmo);
    }

    private void UpdateCurrentAmmo(int ammo) {
        currentAmmo = ammo;
        UpdateAmmoIndicator();
    }

    private void UpdateCurrentScore(int score) {
        this.score = score;
        DrawScore();
    }

    private void DrawScore() {
        if (!scoreLabel.transform.parent.gameObject.activeSelf) { 
            scoreLabel.transform.parent.gameObject.SetActive(true);
        }

        scoreLabel.text = score.ToString();
    }

    private void PauseGame() {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Backgrounding the app during play triggers a player pause. Input is reset on both pause and
    /// resume of the application.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && currentState == State.Game) {
            GameController.getInstance().PlayerPause();
        }

        CustomInput.Reset();
    }



    private void Start() {
        InitAmmoIndicator();
        GameController.getInstance().StartGame();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            switch (currentState) {
                case State.UserPause:
                    GameController.getInstance().PlayerResume();
                    break;
                default:
                    // Escape in any state other than UserPause takes the backgrounding path, which
                    // pauses only from the Game state.
                    OnApplicationPause(true);
                    break;
            }
        }

        // Example: at 30 fps the 60-second countdown takes about 1800 frames, and the value sent
        // is a single frame's Time.deltaTime.
        if (timeToNextAnalyticsDeltaSending <= 0) {
            timeToNextAnalyticsDeltaSending = GameTechConstants.ANALYTICS_DELTA_SEND_INTERVAL;
            GoogleAnalytics.instance.LogTiming("Performance", "In Game Delta", Time.deltaTime);
        }
        else {
            timeToNextAnalyticsDeltaSending -= Time.deltaTime;
        }
    }

    public void ShowLoadingPlaceholder() {
        loadingPlaceholder.SetActive(true);
    }
}
