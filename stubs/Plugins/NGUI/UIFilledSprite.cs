// Stand-in for NGUI's UIFilledSprite: a sprite of the Filled type (its fill direction and amount are UISprite's).
public class UIFilledSprite : UISprite
{
	public override Type type { get { return Type.Filled; } }
}
