/*
 * Popup that shares the user's invite code through Facebook, Twitter, LINE or KakaoTalk. Start
 * reads the invite code, adds a TwitterManager object and initialises the Twitter plugin. A click
 * passes its parameter to a yes/no popup along with PostInviteCode, which switches on the key it
 * receives. Facebook and Twitter may first need a login or permission step; onFBLoginComplete,
 * onReauthorizationComplete and onTWLoginComplete resume posting afterwards. The post-complete
 * handlers close the popup. LINE opens a share URL and KakaoTalk sends a link directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class csSelectSNS : csPopupComponentBase
{
    //TWITTER のキーは初期化の時に必ず使う、何処にも定数化しておく。
    private const string TW_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
    private const string TW_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";

    /// <summary>
    /// PostInviteCode switches on these keys, so a click parameter must equal one of them exactly;
    /// any other key does nothing.
    /// </summary>
    private const string TW = "TW";
    private const string FB = "FB";
    private const string Line = "Line";
    private const string Kakao = "Kakao";

    private string invite_code = string.Empty;

    public csSelectSNS()
    {
    }

    static public GameObject getObjectFromPrefab(GameObject parent)
    {
        string path = C.getPrefabPath() + "Friend/SelectSNSPop";
        GameObject item = Instantiate(Resources.Load(path), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -300f);
        return item;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        // Read once at Start, so every share uses the code held at the time the popup opened.
        invite_code = GM.GameInfo.UserInfo.InviteCode;
        MyDebug.Log("invite_code : " + invite_code);

        // Replaces the name Instantiate gave the object, which ends in "(Clone)", with a fixed
        // name.
        this.gameObject.name = "SelectSNSPop";

        //twitter
        GameObject twitterManager = new GameObject();
        twitterManager.name = "TwitterManager";
        twitterManager.AddComponent<TwitterManager>();
        TwitterAndroid.init(TW_CONSUMER_KEY, TW_CONSUMER_SECRET);
    }

    protected override void Update()
    {
        base.Update();
    }

    private void OnClick(string param)
    {
        csPopup.showPopupYESNO(param, 
            string.Empty,
            csGameManager.GetString("FR00039"),
            PostInviteCode, null);
    }

    private void PostInviteCode(string key)
    {
        switch (key)
        {
            //facebook図
            case FB:
                {
                    OnFBLoginAndSendPost();
                }
                break;

            //twitter図
            case TW:
                {
                    // The loading indicator stays up until onTWPostComplete or onTWLoginFail calls
                    // GM.StopLoading.
                    GM.DrawLoading(this.gameObject);

                    if (TwitterAndroid.isLoggedIn())
                    {
                        MyDebug.Log("TwitterAndroid.isLoggedIn() : " + true);
                        SendTWPost();
                    }
                    else
                    {
                        MyDebug.Log("TwitterAndroid.isLoggedIn() : " + false);
                        TwitterAndroid.showLoginDialog();
                    }
                }
                break;

            //line図
            case Line:
                {
                    // The @s placeholder in the FR00036 text is replaced by the invite code; for
                    // example, "code @s" with code ABC becomes "code ABC". The body is URL-escaped
                    // before it is appended to the share URL.
                    string body = csGameManager.GetString("FR00036").Replace("@s", invite_code);
                    var MAILTO = "http://line.me/R/msg/text/?" + WWW.EscapeURL(body);
                    Application.OpenURL(MAILTO);
                }
                break;


            //kakaotalk図
            case Kakao:
                {
                    KakaoLink.sendKakaoTalkLink(csGameManager.GetString("FR00036").Replace("@s",invite_code), string.Empty, string.Empty);
                }
                break;
        }
    }

    void onFBPostComplete(string err, object obj)
    {
        GM.StopLoading();

        // An empty error means success; in either case the popup closes through OnBack.
        if (string.IsNullOrEmpty(err))
        {
            csPopup.showPopupOK(string.Empty,
                string.Empty,
                csGameManager.GetString("FR00040"), null);
        }
        else
        {
            MyDebug.Log("err" + err);
            Prime31.Utils.logObject(obj);
            MyDebug.Log("onFBPostComplete success");
        }

        OnBack();
    }


    void OnFBLoginAndSendPost()
    {
        // Stays up until onFBPostComplete or onLoginError stops it.
        GM.DrawLoading(this.gameObject);

        if (FacebookAndroid.isSessionValid())
        {
            MyDebug.Log("FacebookAndroid.isSessionValid() : " + true);
            List<object> session_permissions = FacebookAndroid.getSessionPermissions();
            bool is_publish = false;
            // Looks for publish_actions among the session permissions. With it, the post goes out
            // at once. Without it, reauthorization is requested and onReauthorizationComplete
            // posts afterwards. With no valid session, a login with that permission is started and
            // onFBLoginComplete re-enters this method.
            foreach (string permissions in session_permissions)
            {
                if (permissions.Equals("publish_actions"))
                {
                    is_publish = true;
                    break;
                }
            }
            MyDebug.Log("is_publish : " + is_publish);
            if (is_publish)
            {
                SendFBPost();
            }
            else
            {
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone);
            }
        }
        else
        {
            MyDebug.Log("FacebookAndroid.isSessionValid() : " + false);
            FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
        }
    }

    void onFBLoginComplete()
    {
        // Stops the loading indicator before re-entering OnFBLoginAndSendPost, which shows it
        // again.
        GM.StopLoading();

        MyDebug.Log("onFBLoginComplete");
        OnFBLoginAndSendPost();
    }


    void onLoginError()
    {
        MyDebug.Log("onLoginError");
        GM.StopLoading();
    }


    void onReauthorizationComplete()
    {
        MyDebug.Log("onReauthorizationComplete");
        SendFBPost();
    }

    void SendFBPost()
    {
        // The same bundled image is JPEG-encoded at quality 50 for both the Facebook and Twitter
        // posts, with the FR00036 text after @s replacement.
        Texture2D texture = Resources.Load("Common/bg_02") as Texture2D;
        MyDebug.Log("invite_code : " + invite_code);
        Facebook.instance.postImage(texture.EncodeToJPG(50), csGameManager.GetString("FR00036").Replace("@s", invite_code), onFBPostComplete);
    }

    void onTWPostComplete(bool success)
    {
        GM.StopLoading();

        // Only a successful post shows the confirmation popup; the popup closes either way.
        if (!success)
        {
            MyDebug.Log("tw post fail");
        }
        else
        {
            csPopup.showPopupOK(string.Empty,
                string.Empty,
                csGameManager.GetString("FR00040"), null);
            MyDebug.Log("onTWPostComplete success");
        }

        OnBack();
    }

    /// <summary>
    /// Stops the indicator but leaves the popup open so another service can be chosen.
    /// </summary>
    void onTWLoginFail()
    {
        GM.StopLoading();
        MyDebug.Log("onTWLoginFail");
    }

    void onTWLoginComplete()
    {
        MyDebug.Log("onTWLoginComplete");
        SendTWPost();
    }


    void SendTWPost()
    {
        Texture2D texture = Resources.Load("Common/bg_02") as Texture2D;
        MyDebug.Log("invite_code : " + invite_code);
        TwitterAndroid.postStatusUpdate(csGameManager.GetString("FR00036").Replace("@s", invite_code), texture.EncodeToJPG(50));
    }
}
