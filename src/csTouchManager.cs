using UnityEngine;

/// <summary>
/// Touch checks for objects that take touches through their own colliders rather than through
/// NGUI's buttons. A touch is the mouse button 0 (Unity reports a finger as that button), cast as a
/// ray from the main camera through the touch position.
/// </summary>
public class csTouchManager
{
	/// <summary>
	/// Every collider the ray from the main camera through the touch position passes.
	/// </summary>
	static RaycastHit[] getTouchHits()
	{
		return Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition));
	}

	/// <summary>
	/// True when the collider is anywhere under the touch, in front of or behind others.
	/// </summary>
	static bool hitCollider(Collider collider)
	{
		RaycastHit[] hits = getTouchHits();
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider == collider)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True on the frame a touch begins on the collider.
	/// </summary>
	public static bool checkHitCheckAtCollider(Collider collider)
	{
		if (Input.GetMouseButtonDown(0) == false)
		{
			return false;
		}
		return hitCollider(collider);
	}

	/// <summary>
	/// True on the frame a touch is lifted over the collider.
	/// </summary>
	public static bool checkHitCheckMouseUpAtCollider(Collider collider)
	{
		if (Input.GetMouseButtonUp(0) == false)
		{
			return false;
		}
		return hitCollider(collider);
	}

	/// <summary>
	/// True on every frame a touch is held over the collider, so a finger dragged across several
	/// colliders touches each of them.
	/// </summary>
	public static bool checkMoveAtCollider(Collider collider)
	{
		if (Input.GetMouseButton(0) == false)
		{
			return false;
		}
		return hitCollider(collider);
	}

	/// <summary>
	/// True on the frame a touch begins over a collider whose object has the given name; hitInfo
	/// then holds where the ray met it. All colliders under the touch are looked at, not only the
	/// nearest.
	/// </summary>
	public static bool checkHitCheckColliderToName(string name, out RaycastHit hitInfo)
	{
		hitInfo = new RaycastHit();
		if (Input.GetMouseButtonDown(0) == false)
		{
			return false;
		}

		RaycastHit[] hits = getTouchHits();
		foreach (RaycastHit hit in hits)
		{
			if (hit.collider.gameObject.name.Equals(name))
			{
				hitInfo = hit;
				return true;
			}
		}
		return false;
	}
}
