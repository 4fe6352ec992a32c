/*
 * Keeps named virtual input axes in one static dictionary shared by every caller; an unknown axis
 * is created at 0 on its first read or write, and Reset drops them all.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CustomInput {
    private static Dictionary<string, float> inputs = new Dictionary<string, float>();
    
    public static float GetAxis(string _axis) {
        if ( ! inputs.ContainsKey (_axis) ) inputs.Add(_axis, 0);
        return inputs[_axis];
    }
    
    public static void SetAxis(string _axis, float _value) {
        if ( ! inputs.ContainsKey (_axis) ) inputs.Add(_axis, 0);
        inputs[_axis] = _value;
    }
    
    public static void Reset() {
        inputs.Clear();
    }
}
