// Stands in for NGUI's UIDraggablePanel: a scrolled panel moved by offsets.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour {
    public void MoveRelative(Vector3 relative) {
        transform.localPosition += relative;
    }
}
