// Stand-in for NGUI's UIButtonScale and UIButtonOffset: press and hover effects need a pointer; they keep nothing.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}

public class UIButtonOffset : MonoBehaviour
{
}
