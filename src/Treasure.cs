/*
 * A collectible: when an object tagged Player touches it, it hides its sprite, plays its sound,
 * starts the disabled tweens on effectsObject and reports the pickup to the game controller.
 */
using UnityEngine;

public class Treasure : BaseEntityBehaviour {
    public int points;
    public GameObject effectsObject;
    private UITweener[] effects;
    
    public override void Init() {
        effects = effectsObject.GetComponents<UITweener>();
    }
    
    public override void OnCollision(Collider collider)
    {
        if (collider.gameObject.tag == "Player") {
            PlayEffects();
            GameController.getInstance().BonusTaken(gameObject);
        }
    }
    
    private void PlayEffects() {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.audio.Play();
        
        foreach (UITweener tw in effects) {
            // Tweens that are already enabled are skipped, so repeated touches do not restart
            // running effects.
            if (! tw.enabled) tw.Play(true);
        }
    }
    
    private void OnEffectFinish() {
        Destroy (gameObject);
    }
}
