using UnityEngine;
using System.Collections;

public class csJsonTest : MonoBehaviour {

// Use this for initialization
void Start () {
	
StartCoroutine("parsing");
}

// Update is called once per frame
void Update () {
	
}

private IEnumerator parsing(){

// The using block disposes the request when the coroutine finishes.
using(WWW www = new WWW("http://parser-test.example/parser/test.php?name=abcdefg")){
yield return www;
if(www.error != null){
Debug.Log(www.error);
}
}
}
}
