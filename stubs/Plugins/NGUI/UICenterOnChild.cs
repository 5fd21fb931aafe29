// Stand-in for NGUI's UICenterOnChild: centring on a child follows a drag; nothing drags here, so it keeps nothing.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
}
