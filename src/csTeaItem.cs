/*
 * A tea icon in the mini game, created with getObjectFromPrefab and placed and sized by Init.
 * Start gives it a random icon drawn from the first max_count icons. Callers shift it down and
 * grow it with MoveItem, read its kind with GetTeaType, send it off with a left or right tween,
 * shake it on a wrong answer and destroy it with Release. Init must run before Start, because
 * Start reads nMaxItemCount.
 */
using UnityEngine;

public class csTeaItem : MonoBehaviour
{
	/// <summary>
	/// The enum index follows the icon order, so GetTeaType returns 0 for icon 02 up to 8 for icon
	/// 10, and Max is 9.
	/// </summary>
	private enum Type
	{
		mini_game_icon_02,
		mini_game_icon_03,
		mini_game_icon_04,
		mini_game_icon_05,
		mini_game_icon_06,
		mini_game_icon_07,
		mini_game_icon_08,
		mini_game_icon_09,
		mini_game_icon_10,

		Max
	};

	// prefab 단명
	private const string icon_02 = "mini_game_icon_02";
	private const string icon_03 = "mini_game_icon_03";
	private const string icon_04 = "mini_game_icon_04";
	private const string icon_05 = "mini_game_icon_05";
	private const string icon_06 = "mini_game_icon_06";
	private const string icon_07 = "mini_game_icon_07";
	private const string icon_08 = "mini_game_icon_08";
	private const string icon_09 = "mini_game_icon_09";
	private const string icon_10 = "mini_game_icon_10";
	

    [SerializeField] private UISprite _spriteTea = null;
    [SerializeField] private GameObject[] _particles = null;

	private  Type type;
	
	/// <summary>
	/// True from OnWrong until the shake completes, so callers can tell the shake is still running.
	/// </summary>
	public bool isAnimation;
	
	private int nMaxItemCount;

    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TeaTime/Item";

        GameObject item = Instantiate(Resources.Load(strPath), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        if (item == null)
        {
            MyDebug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        item.transform.localPosition = new Vector3(0, 0, 0);

        return item;
    }

	public void Init(float y, int depth, float size, int max_count)
	{
		SetPositionY(y);
		SetDepth(depth);
		SetSize(size);

		nMaxItemCount = max_count;
	}

	public void SetPositionY(float f)
	{
		csAssistFunc.LocalTransformSetY(transform, f);
	}
	
	public void SetDepth(int depth)
	{
		_spriteTea.depth = depth;
	}
	
	public void SetSize(float f)
	{
        transform.localScale = new Vector3(f, f, 1);
	}
	
	public int GetDepth()
	{
		return _spriteTea.depth;
	}
	
	public int GetTeaType()
	{
		return (int)type;
	}

    public void MoveItem(float padding, float add_scale)
    {
        csAssistFunc.LocalTransformSetY(transform, transform.localPosition.y - padding);
        // For y 100, padding 30, scale 1 and add_scale 0.1, the item ends at y 70 and scale 1.1.
        transform.localScale = new Vector3(transform.localScale.x + add_scale, transform.localScale.y + add_scale, 1f);
    }
	
	public void MoveLeft()
	{
		// Plays the iTweenEvent named Left that is set up on this object; MoveRight does the same
		// with Right.
		iTweenEvent.GetEvent(gameObject, "Left").Play();
	}
	
	public void MoveRight()
	{
		iTweenEvent.GetEvent(gameObject, "Right").Play();
	}
	
	private void OnCompleteMove()
	{
        MyDebug.Log("OnCompleteMove");
		Release();
	}
	
	public void OnWrong()
	{
		isAnimation = true;
		_spriteTea.color = new Color(0.5f, 0.5f, 0.5f);
		// The shake's oncomplete calls OnCompleteShake on this object, which restores white and
		// clears isAnimation.
		iTween.ShakePosition(_spriteTea.gameObject, iTween.Hash("x", 0.05f, "y", 0.05f, "time", 0.1f, "oncomplete", "OnCompleteShake", "oncompletetarget", gameObject));
	}

    public void PlayParticle()
    {
        foreach (GameObject obj in _particles)
        {
            // Particles are moved to the item's parent, so destroying the item does not destroy
            // them. The position is in the parent's local space.
            obj.transform.parent = gameObject.transform.parent;
            obj.transform.localPosition = new Vector3(0, -200, -30f);
            obj.SetActive(true);
        }
    }

	void OnCompleteShake()
	{
		isAnimation = false;
		_spriteTea.color = new Color(1f, 1f, 1f);
	}
	
	public void Release()
    {
        Destroy(gameObject);
	}
	
    // Use this for initialization
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so a max_count of 4 draws 0 to 3 and only
        // icons 02 to 05 can appear.
        int n = UnityEngine.Random.Range(0, nMaxItemCount);
        if ( n >= nMaxItemCount || n < 0 )
        {
            Start();
            return;
        }
        // A draw of 9 or more matches no case below, so the prefab sprite stays while GetTeaType
        // still returns that number.
        type = (Type)n;

        switch (type)
        {
            case(Type.mini_game_icon_02):
                _spriteTea.spriteName = icon_02;
                break;
            case(Type.mini_game_icon_03):
                _spriteTea.spriteName = icon_03;
                break;
            case(Type.mini_game_icon_04):
                _spriteTea.spriteName = icon_04;
                break;
            case(Type.mini_game_icon_05):
                _spriteTea.spriteName = icon_05;
                break;
            case(Type.mini_game_icon_06):
                _spriteTea.spriteName = icon_06;
                break;
            case(Type.mini_game_icon_07):
                _spriteTea.spriteName = icon_07;
                break;
            case(Type.mini_game_icon_08):
                _spriteTea.spriteName = icon_08;
                break;
            case(Type.mini_game_icon_09):
                _spriteTea.spriteName = icon_09;
                break;
            case(Type.mini_game_icon_10):
                _spriteTea.spriteName = icon_10;
                break;
            default:
                break;
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
