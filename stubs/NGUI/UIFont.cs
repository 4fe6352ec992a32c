// Stands in for NGUI's UIFont: a monospace font, one unit per character and per line.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFont : MonoBehaviour {
    public enum SymbolStyle {
        None,
        Uncolored,
        Colored
    }

    private static readonly Regex ColorCode = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

    // Width is the longest line's length, height the number of lines; with encoding, [rrggbb] and [-] take no room.
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle) {
        if (string.IsNullOrEmpty(text)) {
            return Vector2.zero;
        }
        if (encoding) {
            text = ColorCode.Replace(text, "");
        }
        string[] lines = text.Split('\n');
        int width = 0;
        foreach (string line in lines) {
            width = Math.Max(width, line.Length);
        }
        return new Vector2(width, lines.Length);
    }
}
