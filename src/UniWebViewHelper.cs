/*
 * RunningOnRetinaIOS always returns false, whatever device runs it.
 */
using UnityEngine;

public class UniWebViewHelper
{
 	public static bool RunningOnRetinaIOS()
	{
		return false;
	}
}
