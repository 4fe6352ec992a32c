// Stands in for NGUI's UIGrid: lays its active children out in a row, cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public float cellWidth = 200f;
    public bool repositionNow;

    private void Start() {
        Reposition();
    }

    private void Update() {
        if (repositionNow) {
            Reposition();
        }
    }

    public void Reposition() {
        repositionNow = false;
        int x = 0;
        foreach (Transform child in transform) {
            if (!child.gameObject.activeSelf) {
                continue;
            }
            child.localPosition = new Vector3(cellWidth * x, 0f, child.localPosition.z);
            ++x;
        }
    }
}
