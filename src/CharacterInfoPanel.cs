/*
 * Groups references to the player's death and speech controllers for the inspector.
 */
using UnityEngine;

public class CharacterInfoPanel : MonoBehaviour {
    public PlayerDeathController deathController;
    public PlayerSpeechController speechController;
}
