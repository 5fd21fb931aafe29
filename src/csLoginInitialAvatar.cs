/*
 * Runs the first-time avatar setup screen. The player picks hair, face and skin from three lists
 * of items, or rolls a random look, and chooses a nickname. Touch events from the items and the UI
 * handlers keep exactly one item selected per list. Each selection moves a highlight frame onto
 * the item and updates the avatar preview. The nickname must pass a server check before OK sends
 * the nickname and the three item IDs. A successful reply stores the returned parts and opens the
 * character select screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csLoginInitialAvatar : csFullSCComponentBase
{
    /// <summary>
    /// Parent object that the avatar preview prefab is created under in Awake.
    /// </summary>
    [SerializeField]
    private GameObject _avatarFullset = null;

    private csAvatarW _avatarW = null;

    [SerializeField]
    private List<GameObject> _panels = null;

    /// <summary>
    /// Hair items; their Kind values are compared with the first entry's Kind to route touches, so
    /// every item in a list needs the same Kind.
    /// </summary>
    [SerializeField]
    private List<csInitAvatarItem> _hearList = null;

    [SerializeField]
    private List<csInitAvatarItem> _faceList = null;

    [SerializeField]
    private List<csInitAvatarItem> _colorList = null;

    [SerializeField]
    private UIInput inputNickName = null;

    [SerializeField]
    private GameObject btnNickNameCheck = null;

    /// <summary>
    /// Tween time in seconds for frame moves; it also sets the preview delay in delayAvatarItemSet.
    /// </summary>
    public float MoveSpeed = 0.25f;
    /// <summary>
    /// Highlight frames in the fixed order 0 = hair, 1 = face, 2 = skin; the setPosition methods
    /// and Start index them that way.
    /// </summary>
    [SerializeField]
    private List<GameObject> _frame = null;

    /// <summary>
    /// Blocks touches while active; it is turned on in OnRandom and off when the random pass ends
    /// or in Start.
    /// </summary>
    [SerializeField]
    private GameObject boxCollider = null;

    /// <summary>
    /// 변경중 터치 막기.
    /// </summary>
    private int changeTime = 1;

    /// <summary>
    /// Popup keys that evPopOk tells apart: S after the avatar is saved, NC after the nickname is
    /// accepted.
    /// </summary>
    private const string POPKEY_INIT_FINISHED = "S";
    private const string POPKEY_NICKNAME_CHECK = "NC";
    private const int changeTimeMax = 1;

    ///---------------------------------------------------------------------------------------
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        // Loads the screen prefab, then attaches it under parent with unit scale and local z of
        // -10.
        string prefabFile = C.getPrefabPath() + "Login/LoginInitialAvatar";

        GameObject item = Instantiate(Resources.Load(prefabFile), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }

        // Reparents with transform.parent, which keeps the world position, so the scale and z
        // below are set afterwards.
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -10f);

        return item;
    }

    ///---------------------------------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();

        this._avatarW = csAvatarW.getObjectFromPrefab(this._avatarFullset).GetComponent<csAvatarW>();

        Dictionary<string, string> avatarData = csSetAvatarInfo.convertStringDic(GM.GameInfo.UserInfo.AvatarParts);

        // Shifts the preview left by half its width so that it sits centred on the parent.
        this._avatarW.gameObject.transform.localPosition = new Vector3(this._avatarW.vecAvatarSize.x * -0.5f, 0f, -10f);

        // Every item in all three lists reports touches to the same handler, which uses Kind to
        // find the list.
        foreach (csInitAvatarItem item in this._hearList)
        {
            item.evTouchItem += evTouchItem;
        }

        foreach (csInitAvatarItem item in this._faceList)
        {
            item.evTouchItem += evTouchItem;
        }

        foreach (csInitAvatarItem item in this._colorList)
        {
            item.evTouchItem += evTouchItem;        
        }
    }

    protected override void Start()
    {
        base.Start();

        // Starts with the first item of each list selected and its frame snapped there directly,
        // without a tween.
        this._hearList[0].IsSelected = true;
        this._frame[0].transform.position = this._hearList[0].transform.position;

        this._faceList[0].IsSelected = true;
        this._frame[1].transform.position = this._faceList[0].transform.position;

        this._colorList[0].IsSelected = true;
        this._frame[2].transform.position = this._colorList[0].transform.position;


        Dictionary<string, string> initialAvatarInfo = new Dictionary<string, string>();

        Debug.Log("_hearList [0].Kind : " + this._hearList[0].Kind);
        Debug.Log("_faceList [0].Kind : " + this._faceList[0].Kind);

        // Dictionary.Add throws on a repeated key, so the three lists must use three different
        // Kind values.
        initialAvatarInfo.Add(this._hearList[0].Kind, this._hearList[0].ItemID);
        initialAvatarInfo.Add(this._faceList[0].Kind, this._faceList[0].ItemID);
        initialAvatarInfo.Add(this._colorList[0].Kind, this._colorList[0].ItemID);

        this._avatarW.InitAvatar(initialAvatarInfo);

        // Only the hair panel is shown at first, matching the Hair case of OnSeletPanel.
        this._panels [0].SetActive(true);
        this._panels [1].SetActive(false);
        this._panels [2].SetActive(false);

        this.boxCollider.SetActive(false);
        // The visible check button means the nickname has not yet been confirmed; OnOK refuses
        // while it is showing.
        this.btnNickNameCheck.SetActive(true);
    }

    private void OnDestroy()
    {
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// Tweens the hair frame to the selected item; if several were selected, a tween would start
    /// for each one.
    /// </summary>
    private void setPositionHear(float speed)
    {
        foreach (csInitAvatarItem item in this._hearList)
        {
            if (item.IsSelected)
            {
                iTween.MoveTo(_frame[0], item.transform.position, speed);
            }
        }
    }

    private void setPositionFace(float speed)
    {
        foreach (csInitAvatarItem item in this._faceList)
        {
            if (item.IsSelected)
            {
                iTween.MoveTo(_frame[1], item.transform.position, speed);
            }
        }
    }

    private void setPositionColor(float speed)
    {
        foreach (csInitAvatarItem item in this._colorList)
        {
            if (item.IsSelected)
            {
                iTween.MoveTo(_frame[2], item.transform.position, speed);
            }
        }
    }



    private void setPosition()
    {
        setPositionColor(MoveSpeed);
        setPositionFace(MoveSpeed);
        setPositionHear(MoveSpeed);
    }

    private void OnSubmit()
    {
        if (!this.btnNickNameCheck.activeSelf)
        {
            this.btnNickNameCheck.SetActive(true);
        }
        // Any edit shows the check button again and removes every space, so a changed name needs a
        // new server check.
        this.inputNickName.text = this.inputNickName.text.Replace(" ", string.Empty);
    }

    private void OnCheckNickName()
    {
        string nickName = this.inputNickName.text;
        // Only empty or null input is handled here; the remaining rules come from
        // csLogin.checkNickName before any request is sent.
        if (string.IsNullOrEmpty(nickName))
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000012"));
            return;
        }
        if (!csLogin.checkNickName(nickName))
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000013"));
            return;
        }
        sendNicnNameCheck(nickName);
    }

    /// <summary>
    /// Shows the one panel named by param ("Hair", "Face" or "Skin"); any other string leaves the
    /// panels as they are.
    /// </summary>
    void OnSeletPanel(string param)
    {
        switch (param)
        {
            case "Hair":
                this._panels [0].SetActive(true);
                this._panels [1].SetActive(false);
                this._panels [2].SetActive(false);
                break;
            case "Face":
                this._panels [0].SetActive(false);
                this._panels [1].SetActive(true);
                this._panels [2].SetActive(false);
                break;
            case "Skin":
                this._panels [0].SetActive(false);
                this._panels [1].SetActive(false);
                this._panels [2].SetActive(true);
                break;
        }
    }


    IEnumerator RandomAnimation()
    {
        float speed = 0.05f;
        yield return new WaitForSeconds(speed);

        // FindIndex returns -1 if nothing is selected, and indexing with -1 then throws, so one
        // item per list must already be selected.
        int hearIndex = this._hearList.FindIndex((o) => { return o.IsSelected; });
        int faceIndex = this._faceList.FindIndex((o) => { return o.IsSelected; });
        int colorIndex = this._colorList.FindIndex((o) => { return o.IsSelected; });

        this._hearList[hearIndex].IsSelected = false;
        this._faceList[faceIndex].IsSelected = false;
        this._colorList[colorIndex].IsSelected = false;

        // Redraws until r differs from the current index, so the hair always changes. Range(0, 4)
        // with ints gives 0 to 3, so each list needs at least four items.
        int r;
        do
        {
            r = UnityEngine.Random.Range(0, 4);
        } while (r == hearIndex);

        hearIndex = r;
        this._hearList[hearIndex].IsSelected = true;

        do
        {
            r = UnityEngine.Random.Range(0, 4);
        } while (r == faceIndex); 

        faceIndex = r;
        this._faceList[faceIndex].IsSelected = true;

        // With integer bounds the upper bound is exclusive, so r is always 0 here and skin goes
        // back to the first entry.
        r = UnityEngine.Random.Range(0, 1);
        colorIndex = r;
        this._colorList[colorIndex].IsSelected = true;

        // All three frames are moved here, and the avatar image below gets hair, face and skin, so
        // the shown look follows the new selection.
        setPositionHear(speed);
        setPositionFace(speed);
        setPositionColor(speed);

        // OnRandom sets changeTime to 1, so after this step it is 0 and the else branch ends the
        // roll with a single pass; a higher start value would restart the coroutine.
        this.changeTime --;

        if (this.changeTime > 0)
        {
            this.StartCoroutine("RandomAnimation");
        }
        else
        {
            this.boxCollider.SetActive(false);
        }

        this._avatarW.setAvatarImage(this._hearList[hearIndex].Kind, this._hearList[hearIndex].ItemID);
        this._avatarW.setAvatarImage(this._faceList[faceIndex].Kind, this._faceList[faceIndex].ItemID);
        this._avatarW.setAvatarImage(this._colorList[colorIndex].Kind, this._colorList[colorIndex].ItemID);
    }

    private void OnRandom()
    {
        this.boxCollider.SetActive(true);
        this.changeTime = 1;
        this.StartCoroutine("RandomAnimation");
    }

    private void OnOK()
    {
        // Saving is blocked until the nickname check succeeds and evPopOk hides this button.
        if (this.btnNickNameCheck.activeSelf)
        {
            csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000014"));
            return;
        }

        // The item IDs are read only after the player confirms the popup, so a change made while
        // it is open is still sent.
        csPopup.showPopupOK(string.Empty, string.Empty, csGameManager.GetString("S000008"), (key) => 
                            {
                                string skinColor = string.Empty;
                                string hairColor = string.Empty;
                                string eyeColor = string.Empty;

                                // Each loop takes the selected item's ID; if none is selected the
                                // value stays empty, and if several are selected the last one
                                // wins.
                                foreach (csInitAvatarItem item in this._hearList)
                                {
                                    if(item.IsSelected)
                                    {
                                        hairColor = item.ItemID;
                                    }
                                }

                                foreach (csInitAvatarItem item in this._faceList)
                                {
                                    if(item.IsSelected)
                                    {
                                        eyeColor = item.ItemID;
                                    }
                                }

                                foreach (csInitAvatarItem item in this._colorList)
                                {
                                    if(item.IsSelected)
                                    {
                                        skinColor = item.ItemID;
                                    }
                                }

                                // The face selection goes out as the eye value and the color list
                                // as skin, matching the body and face fields in sendInitAvatar.
                                sendInitAvatar(this.inputNickName.text, skinColor, hairColor, eyeColor);
                            });
    }

    private void evTouchItem(csInitAvatarItem item)
    {
        Debug.Log("evTouchItem : " + item.Kind);
        Debug.Log("_colorList [0].Kind : " + this._colorList [0].Kind);

        // The touched list is found by comparing Kind with each list's first item, checked in the
        // order hair, face, skin.
        if (item.Kind.Equals(this._hearList [0].Kind))
        {
            foreach (csInitAvatarItem g in this._hearList)
            {
                g.IsSelected = false;
            }
            // All items are cleared before the touched one is set, so exactly one item per list
            // stays selected.
            item.IsSelected = true;
            setPositionHear(MoveSpeed);
        }
        else if (item.Kind.Equals(this._faceList [0].Kind))
        {

            foreach (csInitAvatarItem g in this._faceList)
            {
                g.IsSelected = false;
            }
            item.IsSelected = true;
            setPositionFace(MoveSpeed);
        }
        else if (item.Kind.Equals(this._colorList [0].Kind))
        {
            foreach (csInitAvatarItem g in this._colorList)
            {
                g.IsSelected = false;
            }
            item.IsSelected = true;
            setPositionColor(MoveSpeed);
        }

        // If the Kind matched none of the lists, no frame moves, but the preview is still updated.
        StartCoroutine( "delayAvatarItemSet", item );
    }

    /// <summary>
    /// Waits just under the frame tween (0.25 - 0.02 = 0.23 s at the default speed), so the preview
    /// changes as the frame arrives.
    /// </summary>
    IEnumerator delayAvatarItemSet( csInitAvatarItem item )
    {
        yield return new WaitForSeconds( MoveSpeed - 0.02f );

        this._avatarW.setAvatarImage( item.Kind, item.ItemID );
    }

    /// <summary>
    /// Same preview update with a fixed 0.03 s delay, independent of MoveSpeed.
    /// </summary>
    IEnumerator delayAvatarItemSetFast( csInitAvatarItem item )
    {
        yield return new WaitForSeconds( 0.03f );

        this._avatarW.setAvatarImage( item.Kind, item.ItemID );
    }

    private void evPopOk ( string key ) 
    {
        // Called directly from receivData after the save. It closes this screen and builds the
        // character select screen under the object tagged MainPanel.
        if ( key.Equals ( POPKEY_INIT_FINISHED ) == true )
        {
            this.OnBack () ;
            csLoginSelectChar selectChar = csLoginSelectChar.getObjectFromPrefab ( GameObject.FindGameObjectWithTag ( "MainPanel" ) ).GetComponent < csLoginSelectChar > () ;
            selectChar.IsChangeMode = false;
        }
        else if (key.Equals(POPKEY_NICKNAME_CHECK))
        {
            // Hiding the button marks the nickname as confirmed and unblocks OnOK.
            this.btnNickNameCheck.SetActive(false);
        }
    }

    void sendInitAvatar(string nickname, string body, string hair, string eye)
    {
        // SendPacket receives the request as flat pairs: each field name is followed by its value.
        string[] msg = new string[] { "nickname", nickname,
                                        "body_item_id", body,
                                        "hair_item_id", hair,
                                        "face_item_id", eye
        };
        // Both requests use receivData as their reply handler, which branches on the URL type.
        GM.NetManager.SendPacket(msg, csNetManager.Url_Type.MemberInitAvatar, this.gameObject, receivData);
    }

    void sendNicnNameCheck(string nickName)
    {
        string[] msg = new string[] { "nickname", nickName };
        GM.NetManager.SendPacket(msg, csNetManager.Url_Type.MemberCheckNickname, this.gameObject, receivData);
    }

    bool receivData(csNetManager.Url_Type type, string jsonStr)
    {

        // A null or empty reply returns false, and nothing on this screen changes.
        if (jsonStr == null || jsonStr.Equals(string.Empty))
        {
            // 치명적 에러.
            return false;
        }

        JSONObject jso = new JSONObject(jsonStr);

        if (jsoUtil.jsoResultCheck(jso))
        {
            switch (type)
            {
                case csNetManager.Url_Type.MemberInitAvatar:
                {
                    Dictionary< string, csSetAvatarInfo > dicRes = new Dictionary< string, csSetAvatarInfo >();
                    // Reads parts_cnt and then that many entries from res_data.parts.
                    int cntParts = jsoUtil.jsoIntRead( jso, "res_data", "parts_cnt" );

                    for (int i = 0; i < cntParts; i++)
                    {
                        string kind = jsoUtil.jsoStringRead( jso, "res_data", "parts", i, "kind" );
                        string item_id = jsoUtil.jsoStringRead( jso, "res_data", "parts", i, "item_id" );
                        string idx = jsoUtil.jsoStringRead( jso, "res_data", "parts", i, "idx" );

                        // If several parts share a kind, only the first one is kept.
                        if ( dicRes.ContainsKey ( kind ) == false ) 
                            dicRes.Add ( kind, new csSetAvatarInfo ( idx, item_id ) );
                    }

                    // Replaces the stored avatar parts with the server's list before moving on to
                    // character select.
                    GM.GameInfo.UserInfo.AvatarParts = dicRes ;
                    this.evPopOk ( POPKEY_INIT_FINISHED ) ;

                    if (Application.platform == RuntimePlatform.Android && C.IsUsePartyTrack == true && C.IsKatokMode == true)
                    {
                        Partytrack.sendEvent(C.party_track_new_account);
                    }
                    break;
                }

                case csNetManager.Url_Type.MemberCheckNickname:
                {
                    // The confirmation popup gets evPopOk, which hides the check button for key
                    // NC, and a second handler that empties the input so a new name must be
                    // entered.
                    csPopup.showPopupYESNO(POPKEY_NICKNAME_CHECK, string.Empty, csGameManager.GetString("S000006"), evPopOk, ( key ) =>
                                             {
                                                 this.inputNickName.text = string.Empty;
                                             });
                    break;
                }
            }

            return true;
        }
        else
        {
            // When the result check fails, only the nickname check shows an error popup; other
            // types do nothing. Both result branches return true.
            switch (type)
            {
                case csNetManager.Url_Type.UserLogin:
                    break;
                case csNetManager.Url_Type.MemberCheckNickname:
                    csPopup.showPopup(ePOPUP_TYPE.OK, string.Empty, csGameManager.GetString("S000005"));
                    break;
            }
        }
        return true;
    }
}
