/*
 * Shows a number from 0 to 99 with two digit sprites, named strDefault plus a two-digit code of
 * nMinNumber added to the digit.
 */
using UnityEngine;

public class csNumber : MonoBehaviour {

	[SerializeField]
	private UISprite spriteF = null;

	[SerializeField]
	private UISprite spriteS = null;

	[SerializeField]
	private string strDefault = null;

	[SerializeField]
	private int nMinNumber = 0;

	private int _num = 10;
	public int Num
	{
		set
		{
			_num = value;

			if ( _num < 0 )
			{
				Debug.Log ( "error _num < 0" );
			}
			else if ( _num < 10 )
			{
				spriteF.gameObject.SetActive( false );
				spriteS.transform.localPosition = Vector3.zero;

				string sStr = string.Empty;
				// Example: nMinNumber 0 and Num 7 hide the tens sprite, centre the ones sprite and
				// name it strDefault + "07"; Num 42 gives "04" and "02" at x = -13 and 13.
				int n = nMinNumber + _num;
				if ( n < 10 )
				{
					sStr = "0" + n;
				}
				else
				{
					sStr = n.ToString();
				}

				spriteS.spriteName = strDefault + sStr;
			}
			else if ( _num >= 10 && _num < 100 )
			{
				spriteF.transform.localPosition = new Vector3( -13f, 0f, 0f );
				spriteS.transform.localPosition = new Vector3( 13f, 0f, 0f );
				spriteF.gameObject.SetActive( true );

				string sStr = string.Empty;
				int n = nMinNumber + (_num / 10);
				if ( n < 10 )
				{
					sStr =  "0" + n;
				}
				else
				{
					sStr = n.ToString();
				}
				spriteF.spriteName = strDefault + sStr;

				n = nMinNumber + (_num % 10);
				if ( n < 10 )
				{
					sStr = "0" + n;
				}
				else
				{
					sStr = n.ToString();
				}
				spriteS.spriteName = strDefault + sStr;
			}
			else
			{
				// Out-of-range values are still stored but leave the sprites unchanged.
				Debug.Log ( "error _num >= 100" );
			}
		}
	}
}
