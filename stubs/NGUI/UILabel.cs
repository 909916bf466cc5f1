// Stand-in for NGUI: a small replacement written from the game's calls, not the library.
public class UILabel : UIWidget
{
    public string text;
}
