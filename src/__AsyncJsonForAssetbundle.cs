/*
 * On start, a coroutine reads a JSON file under the persistent data path through WWW, logging
 * percent progress each frame, then logs the text.
 */
using System.Collections;
using UnityEngine;

public class __AsyncJsonForAssetbundle : MonoBehaviour
{

    void Start()
    {

        StartCoroutine(DownloadJson());
    }
    IEnumerator DownloadJson()
    {

        WWW _WWWGetJson = new WWW(Application.persistentDataPath + "/Res/Effect1/__Effect1.json");
        while(!_WWWGetJson.isDone)
        {
            Debug.Log(_WWWGetJson.progress * 100);
            yield return null;
        }
        string GetJson = _WWWGetJson.text;

        Debug.Log("GetJson = " + GetJson);
    }
}
