/*
 * Scrolls two UI textures endlessly along one axis by shifting their UV rectangles each frame.
 * Start puts the first texture's UV origin at zero and offsets the second by one full UV unit on
 * the side the strip moves away from, so the pair forms a continuous strip. LateUpdate then moves
 * both by speed every frame and jumps a texture two units back once it passes -1 or 1, which keeps
 * the two one unit apart.
 */
using UnityEngine;

public class csMoveTexture : MonoBehaviour {

	[SerializeField]
	private UITexture _texture01 = null;

	[SerializeField]
	private UITexture _texture02 = null;

	[SerializeField]
	private float speed = 0f;

	private enum Type
	{
		Left,
		Right,
		Up,
		Down,
	}

	[SerializeField]
	private Type _type = Type.Down;

	//-----------------------------------------------------------------------
	// Use this for initialization
	//-----------------------------------------------------------------------
	void Start()
	{
		// Only the origin is reset; the width and height already set on the texture are kept.
		_texture01.uvRect = new Rect( 0f, 0f, _texture01.uvRect.width, _texture01.uvRect.height );

		// The partner starts where the first texture is heading from: a Left scroll subtracts from
		// x, so the second texture waits at x = 1 and follows the first.
		switch ( _type )
		{
			case Type.Left:
				_texture02.uvRect = new Rect( 1f, 0f, _texture02.uvRect.width, _texture02.uvRect.height );
				break;

			case Type.Right:
				_texture02.uvRect = new Rect( -1f, 0f, _texture02.uvRect.width, _texture02.uvRect.height );
				break;

			case Type.Up:
				_texture02.uvRect = new Rect( 0f, -1f, _texture02.uvRect.width, _texture02.uvRect.height );
				break;

			case Type.Down:
				_texture02.uvRect = new Rect( 0f, 1f, _texture02.uvRect.width, _texture02.uvRect.height );
				break;
		}
	}

	//------------------------------------------------------------------------
	// Update is called once per frame
	//------------------------------------------------------------------------
	void LateUpdate()
	{
		// Example for Left with speed 0.01: after 101 frames the first texture is at x = -1.01 and
		// the second at -0.01; on the next frame the wrap moves the first to 0.99, then both
		// subtract speed to 0.98 and -0.02, still one unit apart.
		switch ( _type )
		{
			case Type.Left:
			{
				//スプライト１テクスチャをセットする箇所
				if ( _texture01.uvRect.x < -1f ) _texture01.uvRect = new Rect( _texture01.uvRect.x + 2f, 0, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャをセットする箇所
				if ( _texture02.uvRect.x < -1f ) _texture02.uvRect = new Rect( _texture02.uvRect.x + 2f, 0, _texture02.uvRect.width, _texture02.uvRect.height );

				//スプライト１テクスチャの初期UVから移動させる方向。
				_texture01.uvRect = new Rect( ( _texture01.uvRect.x - speed ), _texture01.uvRect.y, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャの初期UVから移動させる方向。
				_texture02.uvRect = new Rect( ( _texture02.uvRect.x - speed ), _texture02.uvRect.y, _texture02.uvRect.width, _texture02.uvRect.height );
				break;
			}

			case Type.Right:
			{
				//スプライト１テクスチャをセットする箇所
				if ( _texture01.uvRect.x > 1f ) _texture01.uvRect = new Rect( _texture01.uvRect.x - 2f, 0, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャをセットする箇所
				if ( _texture02.uvRect.x > 1f ) _texture02.uvRect = new Rect( _texture02.uvRect.x - 2f, 0, _texture02.uvRect.width, _texture02.uvRect.height );

				//スプライト１テクスチャの初期UVから移動させる方向。
				_texture01.uvRect = new Rect( ( _texture01.uvRect.x + speed ), _texture01.uvRect.y, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャの初期UVから移動させる方向。
				_texture02.uvRect = new Rect( ( _texture02.uvRect.x + speed ), _texture02.uvRect.y, _texture02.uvRect.width, _texture02.uvRect.height );
				break;
			}

			case Type.Up:
			{
				//スプライト１テクスチャをセットする箇所
				if ( _texture01.uvRect.y > 1f ) _texture01.uvRect = new Rect( 0, _texture01.uvRect.y - 2f, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャをセットする箇所
				if ( _texture02.uvRect.y > 1f ) _texture02.uvRect = new Rect( 0, _texture02.uvRect.y - 2f, _texture02.uvRect.width, _texture02.uvRect.height );

				//スプライト１テクスチャの初期UVから移動させる方向。
				_texture01.uvRect = new Rect( _texture01.uvRect.x, ( _texture01.uvRect.y + speed ), _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャの初期UVから移動させる方向。
				_texture02.uvRect = new Rect( _texture02.uvRect.x, ( _texture02.uvRect.y + speed ), _texture02.uvRect.width, _texture02.uvRect.height );
				break;
			}

			case Type.Down:
			{
				//スプライト１テクスチャをセットする箇所
				if ( _texture01.uvRect.y < -1f ) _texture01.uvRect = new Rect( 0, _texture01.uvRect.y + 2f, _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャをセットする箇所
				if ( _texture02.uvRect.y < -1f ) _texture02.uvRect = new Rect( 0, _texture02.uvRect.y + 2f, _texture02.uvRect.width, _texture02.uvRect.height );

				//スプライト１テクスチャの初期UVから移動させる方向。
				_texture01.uvRect = new Rect( _texture01.uvRect.x, ( _texture01.uvRect.y - speed ), _texture01.uvRect.width, _texture01.uvRect.height );

				//スプライト２テクスチャの初期UVから移動させる方向。
				_texture02.uvRect = new Rect( _texture02.uvRect.x, ( _texture02.uvRect.y - speed ), _texture02.uvRect.width, _texture02.uvRect.height );
				break;
			}
		}
	}
}
