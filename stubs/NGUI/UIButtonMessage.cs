// Stands in for NGUI's UIButtonMessage: a click sends functionName to target, or to its own object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName;

    private void OnClick() {
        (target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
