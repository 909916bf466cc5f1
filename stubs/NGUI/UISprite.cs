// Stand-in for NGUI: a small replacement written from the game's calls, not the library.
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}
