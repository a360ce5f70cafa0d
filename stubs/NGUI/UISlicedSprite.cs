// Stands in for NGUI's UISlicedSprite: a sprite drawn in nine slices; here just a UISprite.
public class UISlicedSprite : UISprite
{
}
