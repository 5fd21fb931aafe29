/*
 * Declares csRenderTarget as a plain C# class with no members.
 */
using UnityEngine;

public class csRenderTarget {
}
