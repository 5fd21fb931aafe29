// Stand-in for Prime31's TwitterManager: the component the Twitter plug-in reports to; nothing reports here.
using UnityEngine;

public class TwitterManager : MonoBehaviour
{
}
