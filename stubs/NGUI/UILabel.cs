// Replacement for NGUI's UILabel: keeps the text (with NGUI colour tags as given) on state.
public class UILabel : UIWidget
{
    public string text = "";
}
