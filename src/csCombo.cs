/*
 * Shows a combo count as up to three digit sprites, with a scale animation on opening and another
 * starting 0.2 seconds after Start. A caller creates it with getObjectFromPrefab and sets the
 * count with Init. Unity then runs Awake for the opening animation and Start to pick the digit
 * sprites and schedule the close. Init has to be called before Start runs, or the default count of
 * 10 is shown.
 */
using UnityEngine;

public class csCombo : MonoBehaviour
{
    [SerializeField] private UISprite spriteF = null;
    [SerializeField] private UISprite spriteM = null;
    [SerializeField] private UISprite spriteS = null;
    [SerializeField] private string strDefault = null;
    /// <summary>
    /// Added to each digit before it is appended to strDefault, so with an offset of 1 the digit 4
    /// selects strDefault + "5".
    /// </summary>
    [SerializeField] private int nMinNumber = 0;
    private int _num = 10;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TeaTime/Combo";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        item.transform.localPosition = new Vector3(240.0f, 0, -20);

        return item;
    }

    void Awake()
    {
        csAssistFunc.ScaleAnimationShow(gameObject);
    }

	// Use this for initialization
	void Start ()
    {
        if (_num < 0)
        {
            Debug.Log("error _num < 0");
        }
        else if (_num < 10) // 1의 자리
        {
            // 100의 자리 off
            spriteF.gameObject.SetActive(false);
            // 10의 자리 off
            spriteM.gameObject.SetActive(false);
            // 1의 자리 on
            spriteS.gameObject.SetActive(true);

            string strNum = string.Empty;
            strNum = (nMinNumber + _num).ToString();
            spriteS.spriteName = strDefault + strNum;
        }
        else if (_num >= 10 && _num < 100) // 10의 자리
        {
            // 100의 자리 off
            spriteF.gameObject.SetActive(false);
            // 10의 자리 on
            spriteM.gameObject.SetActive(true);
            // 1의 자리 on
            spriteS.gameObject.SetActive(true);

            string strNum = string.Empty;
            // The tens digit comes from integer division and the units from the remainder: for 47
            // with nMinNumber 0, spriteM gets strDefault + "4" and spriteS gets strDefault + "7".
            strNum = (nMinNumber + _num / 10).ToString();
            spriteM.spriteName = strDefault + strNum;
            strNum = (nMinNumber + _num % 10).ToString();
            spriteS.spriteName = strDefault + strNum;
        }
        else if (_num >= 100 && _num < 1000) // 100의 자리
        {
            // 100의 자리 on
            spriteF.gameObject.SetActive(true);
            // 10의 자리 on
            spriteM.gameObject.SetActive(true);
            // 1의 자리 on
            spriteS.gameObject.SetActive(true);

            string strNum = string.Empty;
            // For 305 the hundreds sprite gets 3, (305 % 100) / 10 gives 0 for the tens and 305 %
            // 10 gives 5. Counts of 1000 or more match no branch, so the sprites keep their prefab
            // state.
            strNum = (nMinNumber + _num / 100).ToString();
            spriteF.spriteName = strDefault + strNum;
            strNum = (nMinNumber + ((_num % 100) / 10)).ToString();
            spriteM.spriteName = strDefault + strNum;
            strNum = (nMinNumber + _num % 10).ToString();
            spriteS.spriteName = strDefault + strNum;
        }

        // After 0.2 seconds OnBack starts the closing scale animation and hands it the name of
        // close, the method that destroys this object.
        Invoke("OnBack", 0.2f);
	}

    public void Init(int num)
    {
        _num = num;
    }

    private void OnBack()
    {
        csAssistFunc.ScaleAnimationClose(gameObject, "close");
    }
    private void close()
    {
        Destroy(gameObject);
    }
}
