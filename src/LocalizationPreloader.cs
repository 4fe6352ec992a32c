/*
 * Exposes an inspector-assigned array of text assets and has no other members.
 */
using UnityEngine;

public class LocalizationPreloader : MonoBehaviour {
    public TextAsset[] assets;
}
