// Stand-in for NGUI's UIButtonSound: a click sound whose clip is art set in a scene; it keeps nothing, plays nothing.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
}
