// Replacement for NGUI's UISlider (a progress bar the player may drag), written for this project from
// its callers, which only set its value.
public class UISlider : UIProgressBar
{
}
