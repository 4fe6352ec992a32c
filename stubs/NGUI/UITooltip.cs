// Stands in for NGUI's UITooltip: only the type is used.
using UnityEngine;

public class UITooltip : MonoBehaviour {
}
