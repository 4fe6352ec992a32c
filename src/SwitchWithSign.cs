/*
 * Stores an on/off flag inverted in the sign's active state: a shown sign means off.
 */
using UnityEngine;

public class SwitchWithSign : MonoBehaviour {

    public GameObject sign;

    public bool SwitchedOn
    {
        get
        {
            return !sign.activeSelf;
        }

        set
        {
            sign.SetActive(!value);
        }
    }
}
