// Stands in for NGUI's UILabel: a text widget measured in characters of its font.
using UnityEngine;

public class UILabel : UIWidget {
    public string text = "";
    public UIFont font;
    public int lineWidth;
    public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;

    public Vector2 relativeSize {
        get { return font.CalculatePrintedSize(text, true, symbolStyle); }
    }
}
