/*
 * Places a stamp graphic over a given object and plays its stamping scale animation after an
 * optional delay.
 */
using UnityEngine;
using System.Collections;

public class csGetStamp : MonoBehaviour
{
    public static GameObject getObjectFromPrefab(GameObject parent)
    {
        string strPath = C.getPrefabPath() + "TopPage/GetStamp";

        // The stamp is created at the parent's world position but attached to the parent's parent,
        // so it sits beside the object it covers rather than inside it.
        GameObject item = Instantiate(Resources.Load(strPath), parent.transform.position, Quaternion.identity) as GameObject;
        if (item == null)
        {
            Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
        }
        item.transform.parent = parent.transform.parent.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        csAssistFunc.LocalTransformSetZ(item.transform, -30);

        return item;
    }

	// 스탬프 애니메이션(미션이나 프로필에서 닫을 때)
	public void StartAnimation()
	{
		// The panel is switched off so the stamp stays hidden during the wait. The coroutine turns
		// it back on at scale 3 before the show animation.
		gameObject.GetComponent<UIPanel>().enabled = false;
		StartCoroutine( "StartStampAnimation", 0f );
	}

	public void StartAnimation(float delay)
	{
		gameObject.GetComponent<UIPanel>().enabled = false;
		StartCoroutine( "StartStampAnimation", delay );
	}
	
	IEnumerator StartStampAnimation(float delay)
	{
		yield return new WaitForSeconds( delay );
		
		gameObject.GetComponent<UIPanel>().enabled = true;
		gameObject.transform.localScale = new Vector3( 3f, 3f, 1f);
		csAssistFunc.ScaleAnimationShow( gameObject );
	}
}
