/*
 * Button with three modes chosen in the Inspector. A switch button toggles between two background
 * sprites and sends Func to Target on every click. A tab button highlights once, ignores clicks
 * while highlighted and is reset on deselect. A plain button highlights on its first click and
 * acts on the next one: POP_DOWN builds a column of Count generated buttons, NON sends Func, and
 * POP_RIGHT does nothing. Losing selection restores the normal sprite and destroys the generated
 * buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csPopButton : MonoBehaviour 
{
	[HideInInspector]
	public enum Type
	{
		NON		= 0,
		POP_RIGHT	= 1,
		POP_DOWN	= 2,
	}
	
	[UnityEngine.SerializeField]
	private string strHighlightImage = null;
	[UnityEngine.SerializeField]
	private string strNomalImage = null;
	[UnityEngine.SerializeField]
	private Type type;
	[UnityEngine.SerializeField]
	private GameObject Target;
	[UnityEngine.SerializeField]
	private string Func;
	[UnityEngine.SerializeField]
	private int Count;
	[UnityEngine.SerializeField]
	private string spriteName;
	
	[UnityEngine.SerializeField]
	private bool _isSwitchBtn = false;
	[UnityEngine.SerializeField]
	private bool _isTabBtn = false;
	[UnityEngine.SerializeField]
	private bool _isHighlight = false;
	
	[UnityEngine.SerializeField]
	private Vector3 vecButtonSize = Vector3.zero;
	
	/// <summary>
	/// Holds each generated button and its Background sprite so that OnSelect(false) can destroy
	/// them.
	/// </summary>
	private List<GameObject> arrayList = new List<GameObject>();
	
	private UISprite spriteBG = null;
	private UIPanel mPanel = null;
	/// <summary>
	/// ButtonList container for the popped-down buttons; while it exists, OnClick does not build a
	/// second list.
	/// </summary>
	private GameObject mChild = null;
	private UISprite mBackground = null;
	private List<UILabel> mLabelList = new List<UILabel>();

	public bool IsHighlight
	{
		get{ return _isHighlight; }
	}
		
	private void Start ()
	{
		// Requires a child named Background with a UISprite; its sprite swaps between
		// strNomalImage and strHighlightImage.
		spriteBG = this.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>();
		
		if(_isHighlight)
		{			
			// Making this the selected object lets NGUI send it OnSelect(false) once another
			// object takes the selection.
			UICamera.selectedObject = this.gameObject;
		}
	}
	
	private void OnSelect(bool isSelected)
	{
		// Switch buttons keep their state across selection changes; only OnClick changes them.
		if(_isSwitchBtn) return;
		
		if(isSelected == false)
		{
			// A tab button loses its highlight here, so the next click on it is handled again.
			if(_isTabBtn) _isHighlight = false;
			spriteBG.spriteName = strNomalImage;
			
			foreach(GameObject sp in arrayList)
			{
				GameObject.Destroy(sp);
			}

			GameObject.Destroy(mChild);
		}
	}
	
	private void OnClick()
	{
		if(_isSwitchBtn)
		{
			if(_isHighlight)
			{
				spriteBG.spriteName = strNomalImage;
			}
			else
			{
				spriteBG.spriteName = strHighlightImage;
			}
			
			_isHighlight = !_isHighlight;
			
			Target.SendMessage(Func);
		}
		else if(_isTabBtn)
		{
			if(_isHighlight) return;
			spriteBG.spriteName = strHighlightImage;
			_isHighlight = true;
			
			Target.SendMessage(Func);
		}
		else
		{
			// The first click only highlights; a second click on an already highlighted button
			// runs the action for its type.
			if(!spriteBG.spriteName.Equals(strHighlightImage))
			{
				spriteBG.spriteName = strHighlightImage;
			}
			else
			{
				switch(type)
				{
				case Type.POP_DOWN:
				{
					if(mChild != null)
					{
						return;
					}
					
					
					mLabelList.Clear();
					if(mPanel == null)
						mPanel = UIPanel.Find(this.transform, true);
					
					Transform t = this.transform;
					
					mChild = new GameObject("ButtonList");
					mChild.layer = this.gameObject.layer;
					
					Transform ct = mChild.transform;
					// The list is a sibling of this button, so the generated buttons share the
					// parent space that this button's localPosition uses.
					ct.parent = t.parent;
					ct.localPosition = Vector3.zero;
					ct.localRotation = Quaternion.identity;
					ct.localScale = Vector3.one;
					
					float startPoint_Y;
					startPoint_Y = gameObject.transform.localPosition.y;
					
					
					for(int i = 0, imax = Count; i < imax; i++)
					{
						int depth = NGUITools.CalculateNextDepth(mChild);
						
						GameObject btn = NGUITools.AddChild(mChild);
						btn.name = "Button";
						
						// Each button steps down by one button height. Starting at y 0 with a
						// height of 40 and Count 3, the buttons land at -40, -80 and -120.
						startPoint_Y -= vecButtonSize.y;
						
						btn.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, startPoint_Y, 1f);
						
						UISprite sprite = NGUITools.AddWidget<UISprite>(btn);
						sprite.type = UISprite.Type.Sliced;
						sprite.name = "Background";
						sprite.depth = depth;
						sprite.atlas = spriteBG.atlas;
						sprite.spriteName = spriteName;
						
						sprite.transform.localScale = new Vector3(vecButtonSize.x,vecButtonSize.y,vecButtonSize.z);
						sprite.MakePixelPerfect();
						
						NGUITools.AddWidgetCollider(btn);
						
						btn.AddComponent<UIButton>().tweenTarget = sprite.gameObject;
						btn.AddComponent<UIButtonScale>();
						btn.AddComponent<UIButtonOffset>();
						btn.AddComponent<UIButtonSound>();
							
						csButtonMessage buttonMessage = btn.AddComponent<csButtonMessage>();
						buttonMessage.target = Target;
						buttonMessage.functionName = Func;
						
						
						
						// The index 0..Count-1 is passed to Target's Func on press, which tells
						// the target which generated button was chosen.
						buttonMessage.argument = i.ToString();
						
						buttonMessage.trigger = csButtonMessage.Trigger.OnPress;
						
						

						arrayList.Add(sprite.gameObject);
						arrayList.Add(btn);
					}
				}
				break;
					
				case Type.POP_RIGHT:
				{	
					
				}
				break;

				case Type.NON:
				{
					Target.SendMessage(Func);
				}
				break;
				}
			}
		}
	}
}
