// Stands in for NGUI's UISprite: a widget showing a named sprite; with no atlas, every sprite is a blank square.
using UnityEngine;

public class UISprite : UIWidget {
    public const float NativeSize = 64f;

    public string spriteName = "";

    public void MakePixelPerfect() {
        transform.localScale = new Vector3(NativeSize, NativeSize, 1f);
    }
}
