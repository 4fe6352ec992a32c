// Stands in for NGUI's UIWidget: the base of the drawn widgets, holding their colour.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {
    public Color color = Color.white;
}
