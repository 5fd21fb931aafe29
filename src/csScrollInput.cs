/*
 * Forwards text input to a linked csInput by making it NGUI's selected object.
 */
using UnityEngine;

public class csScrollInput : MonoBehaviour {

    [SerializeField]
    csInput _input;
	void OnInput () {
        UICamera.selectedObject = _input.gameObject;
	}
}
