using UnityEngine;

public partial class csSelect : MonoBehaviour
{
	/// <summary>
	/// The screen rectangle (GUI coordinates, y from the top) of a choice object: centred on the
	/// object, sized by its local scale times the screen scale. A missing object gives an empty
	/// rectangle.
	/// </summary>
	private void SetTextRect(GameObject obj, out Rect rect)
	{
		if (obj == null || Camera.main == null)
		{
			rect = new Rect(0f, 0f, 0f, 0f);
			return;
		}

		Vector3 pos = Camera.main.WorldToScreenPoint(obj.transform.position);
		float width = obj.transform.localScale.x * scale;
		float height = obj.transform.localScale.y * scale;
		rect = new Rect(pos.x - width * 0.5f, Screen.height - pos.y - height * 0.5f, width, height);
	}
}
