// Stands in for NGUI's UIFilledSprite: a partly filled sprite; the scripts only set its spriteName.
public class UIFilledSprite : UISprite
{
}
