/*
 * Splash scene: one object shows for three seconds, the other for three more, then the game moves
 * to the MIRETRA scene without stacking this one.
 */
using UnityEngine;
using System.Collections;

public class csKakaoSplash : csSceneBase {

    [SerializeField]
    private GameObject _objAge;
    [SerializeField]
    private GameObject _objKakao;

    protected override void Awake()
    {
        base.Awake();
    }
	// Use this for initialization
	protected override void Start () 
	{
        base.Start();

        _objAge.SetActive(true);
        _objKakao.SetActive(false);

        StartCoroutine(MoveNextScene(3));
	}

    IEnumerator MoveNextScene(float val)
    {
        // Both waits use val, so Start's 3 gives about six seconds in all.
        yield return new WaitForSeconds(val);

        _objAge.SetActive(false);
        _objKakao.SetActive(true);

        yield return new WaitForSeconds(val);

        GM.MoveSceneNoStack(csGameManager.SceneState.MIRETRA, new csSceneSwapData(csGameManager.SceneState.NONE, 0, 0));
    }
}
