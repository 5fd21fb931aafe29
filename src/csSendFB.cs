/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class csSendFB : MonoBehaviour {
}
