/*
 * Composes an avatar from layered UITexture parts, each addressed by a two-letter kind code, and
 * also plays a trailing-stars effect along an iTween path. Outfit requests arrive as kind-to-item
 * dictionaries. addRelatedAvatarItems merges in their linked bangs items, then the LoadImage
 * coroutine applies them part by part and registers each shown part in _dicPats, the same registry
 * setAvatarImage uses to change one kind at a time. The isLoading flag makes every bulk setter
 * drop requests while a load runs. The star effect needs Start to cache the path before
 * StartAnimation runs, and OnComplete ends it by fading and hiding the stars.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class csAvatarBase : MonoBehaviour
{	
	/// <summary>
	/// Kind codes used as keys of the part dictionaries; they are compared with Parts.kind by
	/// string equality, so they must match the kinds set on the inspector parts exactly.
	/// </summary>
	public const string kBODY = "BO"; 
	public const string kHAIR = "HM"; 
	public const string kHAIR_BACK = "HU";	
	public const string kFACE = "FA"; 
	public const string kDRESS = "DR"; 
	public const string kSHOSE = "SH"; 
	public const string kBAG = "MO"; 
	public const string kSOCKS = "SO"; 
	public const string kGLASS = "GL";
	public const string kGROVE = "GR";	
	public const string kEAR = "ER"; 
	public const string kNECK = "NG"; 
	public const string kCAP = "CA"; 
	public const string kACCESSORY = "AC"; 
	public const string kMAN_FATHION = "MA"; 
	
	
    /// <summary>
    /// Width and height of the avatar area; LoadImage offsets corner-pivoted textures by the full
    /// width and half the height.
    /// </summary>
    [SerializeField]
	protected Vector2 		_vecAvatarSize;
	/// <summary>
	/// Every part the avatar can show, set in the inspector; its order is the order in which
	/// LoadImage visits parts, one per frame.
	/// </summary>
	[SerializeField]
	protected List<Parts>	_arrayParts;
	
	/// <summary>
	/// Parts currently registered by kind; filled by LoadImage and setAvatarImage, searched before
	/// _arrayParts in getPartItemAtKind, and used by setActiveParts to re-show parts.
	/// </summary>
	protected Dictionary<string, Parts> 	_dicPats = new Dictionary<string, Parts>();
	
	
	public Vector2	vecAvatarSize {
		get { return _vecAvatarSize; }
	}
	
    
    /// <summary>
    /// Points of the iTween path named star, cached in Start; StartAnimation reads its first point,
    /// so it must not run before Start.
    /// </summary>
    private Vector3[] path;
    /// <summary>
    /// Trailing stars in chain order: each one faces the star before it and sets off later along
    /// the path.
    /// </summary>
    [SerializeField]
    private GameObject[] objStars;
    [SerializeField]
    private GameObject objGuid;

    /// <summary>
    /// True while LoadImage runs; the bulk setters return at once while it is set, so requests made
    /// then are dropped, not queued.
    /// </summary>
    private bool isLoading = false;



    protected virtual void Start()
    {

        path = iTweenPath.GetPath("star");
    }
    private void OnComplete()
    {

        // Hands iTweenManager the values 1 and 0, a 0.2 second duration and AlphaChangeStar as the
        // callback; the half-second wait below lets that fade finish before the stars and guide
        // are switched off.
        iTweenManager.PlayWithHashTable(1, 0, .2f, "AlphaChangeStar", "linear", this.gameObject);
        StartCoroutine(DelayStart(.5f));
    }

    private IEnumerator DelayStart(float time)
    {
        yield return new WaitForSeconds(time);

        foreach (GameObject gameObject in objStars)
        {
            gameObject.SetActive(false);
        }
        objGuid.SetActive(false);

    }

    private void Update()
    {
        // Each frame, star 0 turns toward the guide and every later star toward the star ahead of
        // it, so the chain points along its direction of travel.
        for (int i = 0; i < objStars.Length; i++)
        {
            if (i == 0)
            {
                objStars[i].transform.LookAt(objGuid.transform);
            }
            else
            {
                objStars[i].transform.LookAt(objStars[i - 1].transform);
            }
        }
    }

    /// <summary>
    /// 運動開始
    /// </summary>
    public void StartAnimation()
    {
        csGameManager gm = SingletonMonoBehaviour<csGameManager>.ShareInstance<csGameManager>();
        gm.SoundManager.play("Sound/SE06");
        // 星プレファブの座標をパスの開始地点に初期化
        objGuid.transform.position = path[0];
        objGuid.SetActive(true);
        foreach (GameObject star in objStars)
        {
            star.transform.position = path[0];
            star.SetActive(true);
            star.transform.FindChild("SpriteStar").GetComponent<UISprite>().alpha = 1;
        }

        float time = .7f;        // 移動時間
        float delayTime = 0.05f;  // 受け継ぐ星の間隔(Delay)
        // Only the guide carries the completion callback, so the fade starts when the guide
        // arrives at 0.7 seconds even if later stars are still moving.
        iTween.MoveTo(objGuid, iTween.Hash("path", iTweenPath.GetPath("star"), "time", time, "easetype", iTween.EaseType.linear, "oncomplete", "OnComplete", "oncompletetarget", this.gameObject));

        int index = 0;

        foreach (GameObject star in objStars)
        {
            MyDebug.Log("name : " + star.name);
            // Star i starts 0.05 × (i+1) seconds late: with three stars they start at 0.05, 0.10
            // and 0.15 s and arrive at 0.75, 0.80 and 0.85 s, before the hide at 1.2 s.
            iTween.MoveTo(objStars[index], iTween.Hash("path", iTweenPath.GetPath("star"), "time", time, "delay", delayTime * (index + 1), "easetype", iTween.EaseType.linear));
            index++;
        }
    }
    private void AlphaChangeStar(float v)
    {
        foreach (GameObject star in objStars)
        {
            star.transform.FindChild("SpriteStar").GetComponent<UISprite>().alpha = v;
        }
    }

    // プロパティに保存されている情報からセット
    public void InitAvatar(Dictionary<string,string>  avatarParts) {
		// Goes to the string-keyed overload, so the caller's dictionary gains any bangs entries
		// added by addRelatedAvatarItems.
		setAvatarImagesFromDic(avatarParts);
	}
	
	// avatar情報を変更した情報からセット
	public void setAvatarImagesFromDic(Dictionary<string, csSetAvatarInfo> avatarParts) {
		MyDebug.Log("setAvatarImagesFromDic 111");
        if (isLoading) { return; }
        Dictionary<string, string> avatarItemParts = csSetAvatarInfo.convertStringDic(avatarParts);
        addRelatedAvatarItems(avatarItemParts);
		StartCoroutine(LoadImage (avatarItemParts));
	}
	
    public void setActiveParts(Dictionary<string, string> dic) {
        // Only re-shows parts already registered in _dicPats; keys without a registered part are
        // ignored, and nothing is hidden.
        foreach(string k in dic.Keys) {
            if(_dicPats.ContainsKey(k)) {
                _dicPats[k].objTexture.gameObject.SetActive(true);
            }
        }
    }

    public void setAvatarImagesFromDic(Dictionary<string, string> avatarParts)
    {
        MyDebug.Log("setAvatarImagesFromDic 222");
        if (isLoading) { return; }
        addRelatedAvatarItems(avatarParts);
        StartCoroutine(LoadImage(avatarParts));
    }

    public void setAvatarManImagesFromID(string id)
    {
        MyDebug.Log("setAvatarManImagesFromID");
        MyDebug.Log("isLoading : " + isLoading);
        if (isLoading) { return; }
        Dictionary<string, string> avatarParts = new Dictionary<string, string>();
        // A single-entry request: LoadImage hides every part whose kind is not in this dictionary,
        // so only this kind and any bangs linked to it stay shown.
        avatarParts.Add(kMAN_FATHION, id);
        addRelatedAvatarItems(avatarParts);
        StartCoroutine(LoadImage(avatarParts));
    }

    /// <summary>
    /// Called by LoadImage after all parts are applied and before setActiveParts; empty here, left
    /// for subclasses.
    /// </summary>
    protected virtual void setDefaultImage()
    {
       
    }

    
     
    /// <summary>
    /// Prefers the registered part for a kind, else the first part in _arrayParts with that kind;
    /// returns null when neither has it.
    /// </summary>
    protected Parts getPartItemAtKind(string kind) {
		Parts result = null;
		if(_dicPats.ContainsKey(kind)) {
			result = _dicPats[kind];
		} else {
			foreach(Parts p in _arrayParts) {
				if(p.kind.Equals(kind)) {
					result = p;
					break;
				}
			}
		}
		return (result);
	}
	
    
	public void setAvatarImage(string kind, string item_id)
	{
		MyDebug.Log("kind : " + kind);
		MyDebug.Log("item_id : " + item_id);
		Parts p = getPartItemAtKind(kind);

        if (p == null) {
            MyDebug.Log("kind : " + kind + " is null : " + item_id);
            return;
		}
		
		
		csAvatarItemInfo info = null;

		// 前髪指定なら前髪がなくなるようにする
		info = csGameManager.GetAvatarInfo(p.item_id);
		if(!info.Bangs.Equals("0") && !info.Bangs.Equals(string.Empty)){
			info = csGameManager.GetAvatarInfo(info.Bangs);
			if(_dicPats.ContainsKey (info.Kind)) {
				Parts pp = _dicPats[info.Kind];	
            	// Textures are destroyed only when C.IsLoadResource is false; ChangeParts(null, 0)
            	// then empties the bangs part.
            	if(pp.mainTexture != null && !C.IsLoadResource) { UnityEngine.Object.DestroyImmediate(pp.mainTexture, true); }
				pp.ChangeParts(null, 0);
				_dicPats.Remove(info.Kind);
			}
		}
		
		info = csGameManager.GetAvatarInfo(item_id);
		
		if(!p.objTexture.gameObject.activeSelf) {
			p.objTexture.gameObject.SetActive(true);
		}
		
		
		if(p.mainTexture != null && !C.IsLoadResource) { UnityEngine.Object.DestroyImmediate(p.mainTexture, true); }
		// Footup is negated to give the part's offset: a Footup of 5 gives -5.
		p.ChangeParts(item_id, csAssistFunc.ToFloat(info.Footup) * -1);
		
		if(!_dicPats.ContainsKey(kind)) {
			_dicPats.Add(kind, p);
		}

		// No bangs are added for an empty item_id.
		if(!string.IsNullOrEmpty(item_id)) {
			info = csGameManager.GetAvatarInfo(item_id);
				
			if(!info.Bangs.Equals("0") && !info.Bangs.Equals(string.Empty)){
				info = csGameManager.GetAvatarInfo(info.Bangs);
				
				// The bangs part is registered again under its kind, even if it was removed above,
				// and then loaded with the bangs item; if no part exists for that kind the method
				// stops here.
				Parts pp = getPartItemAtKind(info.Kind);	
				
				if(_dicPats.ContainsKey (info.Kind)) {
					_dicPats.Remove(info.Kind);
				}
				
				if(pp != null) { _dicPats.Add(info.Kind, pp); }
			
				if(pp == null) {
                    return;
				}
				
				if(!pp.objTexture.gameObject.activeSelf) {
					pp.objTexture.gameObject.SetActive(true);
				}
				
				
				if(pp.mainTexture != null && !C.IsLoadResource) { UnityEngine.Object.DestroyImmediate(pp.mainTexture, true); }
				pp.ChangeParts(info.ItemID, float.Parse(info.Footup) * -1);
			}
		}
	}


	protected IEnumerator LoadImage(Dictionary<string, string> avatarParts)
	{
        isLoading = true;
		// Each part whose kind is in avatarParts gets its item applied and is registered; every
		// other part is hidden. Example: with parts BO, FA and HM and a request for BO and HM, FA
		// is hidden.
		foreach(Parts p in _arrayParts) {
			if(avatarParts.ContainsKey(p.kind)) {
                // Any exception for this part, such as float.Parse rejecting Footup, hides just
                // this part, and the loop goes on to the next one.
                try
                {
                    p.item_id = avatarParts[p.kind];
                    csAvatarItemInfo info = csGameManager.GetAvatarInfo(p.item_id);
                    
                    if(p.mainTexture != null && !C.IsLoadResource) { UnityEngine.Object.DestroyImmediate(p.mainTexture, true); }
                    p.ChangeParts(p.item_id, float.Parse(info.Footup) * -1);

                    UITexture t = p.objTexture;
                    // Corner pivots are placed against _vecAvatarSize with depth as z: for a size
                    // of 200×300 a TopRight part goes to (200, 150, depth) and a BottomLeft part
                    // to (0, -150, depth); Bottom and other pivots keep their position.
                    switch(t.pivot) {
                        case UIWidget.Pivot.TopLeft:
                            t.transform.localPosition = new Vector3(0, _vecAvatarSize.y * 0.5f, p.depth);
                            break;
                        case UIWidget.Pivot.TopRight:
                            t.transform.localPosition = new Vector3(_vecAvatarSize.x, _vecAvatarSize.y * 0.5f, p.depth);
                            break;
                        case UIWidget.Pivot.BottomLeft:
                            t.transform.localPosition = new Vector3(0, _vecAvatarSize.y * -0.5f, p.depth);
                            break;
                        case UIWidget.Pivot.BottomRight:
                            t.transform.localPosition = new Vector3(_vecAvatarSize.x, _vecAvatarSize.y * -0.5f, p.depth);
                            break;
                        case UIWidget.Pivot.Bottom:
                            break;
                    }
                    if(_dicPats.ContainsKey(p.kind)) {
                        _dicPats[p.kind] = p;
                    } else {
                        _dicPats.Add(p.kind, p);
                    }

                } catch {
                    isLoading = false;
                    p.objTexture.gameObject.SetActive(false);
                }
                
			} else {
				p.objTexture.gameObject.SetActive(false);
			}
            
            
			// Yields one frame per part, so a load of N parts spans N frames, during which
			// isLoading blocks new requests.
			yield return 0;
		}

        
        setDefaultImage();

        // Re-shows registered parts for every requested kind once setDefaultImage has run.
        setActiveParts(avatarParts);
        isLoading = false;
	}

    // 前髪セットがあるかを確認して該当の前髪をディクショナリに加える
    protected void addRelatedAvatarItems(Dictionary<string, string> avatarParts) {
        csAvatarItemInfo info = null;
		Dictionary<string,string> dicBangs = new Dictionary<string, string>();
		// The first pass collects bangs item ids keyed by the kind of the item that names them;
		// avatarParts changes only in the second pass, since altering it while enumerating its
		// keys would throw.
		foreach(string k in avatarParts.Keys){
			info = csGameManager.GetAvatarInfo(avatarParts[k]);
			if(!info.Bangs.Equals("0") && !info.Bangs.Equals(string.Empty)){
                dicBangs.Add(info.Kind, info.Bangs);
			}
		}  
			
		// Each bangs item is set under its own kind, replacing any item already requested for that
		// kind.
		foreach(string k in dicBangs.Keys) {
			info = csGameManager.GetAvatarInfo(dicBangs[k]);
			if(avatarParts.ContainsKey(info.Kind)) {
				avatarParts[info.Kind] = info.ItemID;
			} else {
                avatarParts.Add(info.Kind, info.ItemID);
            }
		}
	}
	
    // 前髪です
    private Dictionary<string, string> getBangsItem(string itemId)
    {
        // Returns null when the item's Bangs value is empty; otherwise returns a one-entry
        // dictionary of the item's own kind and id, read again through its ItemID.
        csAvatarItemInfo info = csGameManager.GetAvatarInfo(itemId);
        if (info.Bangs.Equals(string.Empty))
        {
            return null;
        }
        info = csGameManager.GetAvatarInfo(info.ItemID);
        Dictionary<string,string> d = new Dictionary<string,string>();
        d.Add(info.Kind, info.ItemID);

        return d;
    }

    public static Dictionary<string,string> ConvertStringToAvatar(string item_ids) {
		// Parses entries of the form kind:item separated by ';'; entries without exactly one ':'
		// are skipped, and the first value for a repeated kind is kept. Example:
		// "HM:12;FA:3;HM:9;x" gives {HM: 12, FA: 3}.
		string[] ary = item_ids.Split(';');
		
		Dictionary<string,string> dic = new Dictionary<string, string>();
		foreach(string v in ary){
			if(v.Split(':').Length == 2) {
				string k = v.Split(':')[0];
				string d = v.Split(':')[1];
		
				if(k != null) {
					if(!dic.ContainsKey(k)) {
                        dic.Add( k, d );
                    }
				}
			}
		}
		
		return dic;
	}

    public static string ConvertAvatarToString(Dictionary<string, string> dic)
	{
		string item_ids = string.Empty;

		if(dic != null) {
			
			
			if(dic.Count > 0) {
				// Writes only the values, each followed by ':', in dictionary order and without
				// the HU entry: {BO: 1, HU: 2, FA: 3} gives "1:3:"; null or empty input gives an
				// empty string.
				foreach(string k in dic.Keys) {
					// 伺服器頭髮後面傳錯誤，會多一個後面號碼參數，導致轉值錯誤
					if(!k.Equals(kHAIR_BACK)) {
						item_ids += dic[k] + ":";
					}
					
				}
			}
		}
		
		return item_ids;
	}
}
