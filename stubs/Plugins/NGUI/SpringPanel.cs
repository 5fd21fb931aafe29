// Stand-in for NGUI's SpringPanel: holds the position a dragged panel springs to; nothing drags here, so it moves nothing.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
}
