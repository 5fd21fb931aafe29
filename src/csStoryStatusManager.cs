/*
 * Drives the story screen's status overlay: stage label, heart row, ticket label and the scope,
 * miracle and voice icons. Setting Type hides hearts and icons for story kinds that do not show
 * them, and every setter checks _type itself, so Type has to be set before the setters for their
 * type rules to apply. Hearts appear as up to five on/off sprites or, above five, as one heart
 * with an "X n" count.
 */
using UnityEngine;

public class csStoryStatusManager : MonoBehaviour
{
	private const int MaxHeartCount = 5;
	private const string strHeartOn = "lovedata_icon_heart_on";
	private const string strHeartOff = "lovedata_icon_heart_off";
	
	private const string strLoveScopeOn = "icon_01";
	private const string strLoveScopeOff = "icon_02";

	private const string strLoveMiracleOn = "icon_03";
	private const string strLoveMiracleOff = "icon_04";
	
	[SerializeField] private UILabel _labelStage;
	[SerializeField] private UILabel _labelTicket;
	[SerializeField] private GameObject _objStatus;
	
	[SerializeField] private UISprite[] spriteHearts;
	[SerializeField] private UILabel labelHeartCount;
	
	[SerializeField] private UITexture _textureStage;
	
	[SerializeField] private GameObject _objScope;

	[SerializeField] private GameObject _objMiracle;
	
	[SerializeField] private GameObject _objVoice;

	[SerializeField] private UISprite _spriteAutoPlay;
	
	/// <summary>
	/// Defaults to MAIN; assigning Type also runs setSpriteUnVisible.
	/// </summary>
	private StoryType _type = StoryType.MAIN;
	
	private string text;
	
	public StoryType Type
	{
		get { return _type; }
		set
		{
			_type = value;
			setSpriteUnVisible();
		}
	}
	
	/// <summary>
	/// Fades the hearts to alpha and deactivates the scope, ticket label, miracle and voice objects
	/// whatever alpha is given.
	/// </summary>
	void setSpriteAlpha(float alpha)
	{
		for(int i=0; i<spriteHearts.Length; i++)
		{
			spriteHearts[i].alpha = alpha;
		}

        if (_objScope != null)
        {
            _objScope.SetActive(false);
        }

		if(_labelTicket != null)
		{
			_labelTicket.gameObject.SetActive(false);
		}

		if(_objMiracle != null)
		{
			_objMiracle.SetActive(false);
		}

		if(_objVoice != null)
		{
			_objVoice.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only the listed types call setSpriteAlpha(0); other types leave hearts and icons as they
	/// are.
	/// </summary>
	void setSpriteUnVisible()
	{
		//プロローグ、リプレイパートは非表示にする
		if(_type == StoryType.PROLOG || _type == StoryType.REPLAY || _type == StoryType.EVENT_STORY || 
		   _type == StoryType.GACHA_SINGLE || _type == StoryType.GACHA_ALL || _type == StoryType.SUBSTORY_REPLAY || 
		   _type == StoryType.SUBSTORY_PROLOG || _type == StoryType.EVENT_NEW_STORY)
		{
			setSpriteAlpha(0f);
		}
	}

	public void setIconVisible(bool flag)
	{
		// Prologue, replay and gacha types return without changes; sub-story types force flag to
		// false, so their icons are hidden.
		if(_type == StoryType.PROLOG || _type == StoryType.REPLAY || _type == StoryType.GACHA_ALL || _type == StoryType.GACHA_SINGLE)
		{
			return;
		}
		else
		{
			if(_type == StoryType.SUBSTORY_MAIN || _type == StoryType.SUBSTORY_REPLAY || _type == StoryType.SUBSTORY_PROLOG || _type == StoryType.GACHA_SINGLE || _type == StoryType.GACHA_ALL)
			{
				flag = false;
			}

			if (_objScope != null)
			{
				_objScope.SetActive(flag);
			}

			if(_objMiracle != null)
			{
				_objMiracle.SetActive(flag);
			}
			
			if(_objVoice != null)
			{
				_objVoice.SetActive(flag);
			}
		}
	}

	public void setStatusPanelVisible(bool flag)
	{
        if (_objStatus == null)
        {
            return;
        }
        UIPanel panel = _objStatus.GetComponent<UIPanel>();
        // Uses panel alpha rather than SetActive, so the object stays active while hidden.
        panel.alpha = flag ? 1.0f : 0.0f;
    }

	/// <summary>
	/// For example, 3 sets hearts 0 to 2 on and 3 to 4 off; 7 shows only heart 0 with "X 7".
	/// spriteHearts needs at least five entries, and a count of zero or below turns all five off.
	/// </summary>
	public void SetLoveTicket(int count_heart, int count_ticket)
	{
		MyDebug.Log("SetLoveTicket count_heart : " + count_heart);
		if(count_heart <= MaxHeartCount)
		{
			if(labelHeartCount.gameObject.activeSelf)
			{
				labelHeartCount.gameObject.SetActive(false);
			}
			
			// Starts at 1 because heart 0 is never hidden; the branch for more than five hearts
			// hides only hearts 1 to 4.
			for(int i=1; i<MaxHeartCount; i++)
			{
				if(!spriteHearts[i].gameObject.activeSelf)
				{
					spriteHearts[i].gameObject.SetActive(true);
				}
			}
			
			MyDebug.Log("count_heart <= MaxHeartCount");
			for(int i=0; i<count_heart; i++)
			{
				spriteHearts[i].spriteName = strHeartOn;
			}
			for(int i=count_heart; i<MaxHeartCount; i++)
			{
				spriteHearts[i].spriteName = strHeartOff;
			}
		}
		else
		{
			MyDebug.Log("count_heart > MaxHeartCount");
			// The count label is shown only while heart 0 is visible, so a heart row faded by
			// setSpriteAlpha stays hidden.
			labelHeartCount.gameObject.SetActive(spriteHearts[0].alpha > 0);
			labelHeartCount.text = "X " + count_heart;
			spriteHearts[0].spriteName = strHeartOn;
			
			for(int i=1; i<MaxHeartCount; i++)
			{
				spriteHearts[i].gameObject.SetActive(false);
			}
		}

		if(_labelTicket != null)
		{
			_labelTicket.text = csGameManager.GetString("SC00002").Replace("@d", count_ticket.ToString());
		}
	}

	public void SetAutoPlaySprite(bool b)
	{
		_spriteAutoPlay.spriteName = b ? "story_btn_story_auto_on" : "story_btn_story_auto_off";
	}

	public void SetStage(int stage, int scene)
	{
		if(_labelStage != null)
		{
			if(_type == StoryType.PROLOG || _type == StoryType.SUBSTORY_PROLOG)
			{
				_labelStage.text = csGameManager.GetString("SC00052");
			}
			else if(_type == StoryType.EVENT_STORY)
			{
				_labelStage.text = csGameManager.GetString("SC00058");
			}
			else
			{
				_labelStage.text = csGameManager.GetString("SC00001").Replace("@d", stage.ToString()) + csGameManager.GetString("SC00043").Replace("@d",scene.ToString());
			}
		}
	}

	public void SetLoveScope(bool on)
	{

		if(_type == StoryType.REPLAY || _type == StoryType.PROLOG || _type == StoryType.GACHA_SINGLE || _type == StoryType.GACHA_ALL)
		{
			_objScope.SetActive(false);
		}
		else
		{

			// While the miracle icon is hidden, the scope icon moves into its slot.
			if(on && !_objMiracle.activeSelf)
			{
				_objScope.transform.localPosition = _objMiracle.transform.localPosition;
			}

			_objScope.SetActive(on);
		}
	}
	
	public void SetMiracleTicket(bool on)
	{
		if(_type == StoryType.REPLAY || _type == StoryType.PROLOG || _type == StoryType.GACHA_SINGLE || _type == StoryType.GACHA_ALL)
		{
			_objMiracle.SetActive(false);
		}
		else
		{
			_objMiracle.SetActive(on);
		}
	}
	
	public void SetVoice(bool on)
	{
		if(_type == StoryType.GACHA_SINGLE || _type == StoryType.GACHA_ALL)
		{
			_objVoice.SetActive(false);
		}
		else
		{
			// Uses the same slot move as SetLoveScope, so the voice icon takes the miracle icon's
			// place when that icon is hidden.
			if(on && !_objMiracle.activeSelf)
			{
				_objVoice.transform.localPosition = _objMiracle.transform.localPosition;
			}

			_objVoice.SetActive(on);
		}
	}

    /// <summary>
    /// Applies the loaded texture to the stage image at native pixel size.
    /// </summary>
    private void evFinishedLoad(Texture tex)
    {
        _textureStage.mainTexture = tex;
        _textureStage.MakePixelPerfect();
    }
}
