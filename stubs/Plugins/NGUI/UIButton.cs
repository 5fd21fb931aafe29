// Stand-in for NGUI's UIButton: holds the object it would tint on hover and press; nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
}
