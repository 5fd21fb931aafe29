/*
 * Shows a love-ticket count on a row of heart sprites. Up to five, it shows that many filled
 * hearts and fills the rest of the five slots with empty hearts. Above five, it shows one heart
 * with an "X n" count label instead. C.IsKorVer picks which pair of sprite names the heart form
 * uses.
 */
using UnityEngine;


public class csLoveTicket : MonoBehaviour {
	private const int MaxHeartCount = 5;
    private const string strHeartOn = "etc_123";
    private const string strHeartOff = "etc_124";
    private const string strHeartOn_kor = "lovedata_icon_heart_on";
    private const string strHeartOff_kor = "lovedata_icon_heart_off";

	public UISprite[] spriteHearts;
	
	[SerializeField]
	private UILabel _labelCount			= null;
	
	private string text;
	
	public void SetLoveTicket(int count)
	{
		MyDebug.Log("count"+count);
		if(count <= MaxHeartCount)
		{
			_labelCount.gameObject.SetActive(false);

			if(count > MaxHeartCount)
			{
				count = MaxHeartCount;
			}

			// Fills slots 0 to count-1, so spriteHearts needs at least count entries; for count 3,
			// hearts 0 to 2 turn on.
			for (int i = 0; i < count; i++)
            {
                spriteHearts[i].gameObject.SetActive(true);
                if (C.IsKorVer)
                {
                    spriteHearts[i].spriteName = strHeartOn_kor;
                }
                else
                {
                    spriteHearts[i].spriteName = strHeartOn;
                }
            }

			// The rest of the five slots, here 3 and 4, get the empty sprite, skipping any index
			// the array does not have.
			for (int j = count; j < MaxHeartCount; j++)
            {
				if(j < spriteHearts.Length)
				{
					spriteHearts[j].gameObject.SetActive(true);
					if (C.IsKorVer)
					{
						spriteHearts[j].spriteName = strHeartOff_kor;
					}
					else
					{
						spriteHearts[j].spriteName = strHeartOff;
					}
				}
            }
		}
		else
		{
			// For count 7 the label reads "X 7".
			_labelCount.gameObject.SetActive(true);
			_labelCount.text = "X " + count;
			// The label form always uses the Korean-version sprite name and hides hearts one to
			// four; the heart form above turns them back on.
			spriteHearts[0].spriteName = strHeartOn_kor;
			
			for (int j = 1; j < MaxHeartCount; j++)
			{
				spriteHearts[j].gameObject.SetActive(false);	
			}
		}
	}
}
