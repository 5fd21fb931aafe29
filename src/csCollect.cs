/*
 * Scene component that adds nothing to the base scene setup; its destroy handler is empty.
 */
using UnityEngine;

[RequireComponent(typeof(csSceneBase))]
public class csCollect : csSceneBase {
    protected override void Awake()
    {
        base.Awake();	
    }
	
	protected override void Start () {
        base.Start();
	}

    void OnDestroy()
    {
        
    }


}
