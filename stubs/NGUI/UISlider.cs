// Replacement for NGUI's UISlider: a progress bar the player can drag; the value lives in UIProgressBar.
public class UISlider : UIProgressBar
{
}
