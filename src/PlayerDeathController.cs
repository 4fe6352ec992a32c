/*
 * Passes a death type on to GameController.PauseOnDeath.
 */
using UnityEngine;

public class PlayerDeathController : MonoBehaviour {
    public UISprite sprite;

    private void Start() {
        
    }

    public void OnDeath(DeathType type) {
        GameController.getInstance().PauseOnDeath(type);
    }
}
