/*
 * Flashes a rating word for a combo, chosen by the combo's tens digit, and destroys itself after
 * one second.
 */
using UnityEngine;

public class csCry : MonoBehaviour
{
    [SerializeField] private UISprite _spriteText = null;
    private int type;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TeaTime/Cry";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        item.transform.localPosition = new Vector3(-215f, -140, -30);

        return item;
    }

    // Use this for initialization
    void Start()
    {
        // A combo of 15 gives 1 and good, 25 gives 2 and great, and 30 or more gives perfect.
        // Below 10 gives 0, which closes at once.
        if (type == 1)
        {
            _spriteText.spriteName = "mini_game_txt_good";
        }
        else if (type == 2)
        {
            _spriteText.spriteName = "mini_game_txt_great";
        }
        else if (type >= 3)
        {
            _spriteText.spriteName = "mini_game_txt_perfect";
        }
        else
        {
            close();
        }


        Invoke("close", 1.0f);
    }

    public void Init(int combo)
    {
        // Integer division drops the units, so 10 and 19 both give 1.
        type = combo / 10;
    }

    private void close()
    {
        Destroy(gameObject);
    }
}
