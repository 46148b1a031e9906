// Replacement for NGUI's UISprite: keeps the atlas and sprite name on state.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    // The sprite's pixel size lives in the atlas art, which the stand-in does not hold, so the
    // size stays as it is.
    public void MakePixelPerfect()
    {
    }

    // NGUI's UIWidget redraws a changed widget here; the stand-in draws nothing, so there is nothing to do.
    public void Update()
    {
    }
}
