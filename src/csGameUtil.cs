/*
 * Fills the story data manager's cache with background and character textures loaded from local
 * files, stored under names prefixed BG/ and Char/ and skipping names already held. fUnderPoint
 * maps a coordinate from a 640-by-960 layout onto the screen.
 */
using UnityEngine;

public class csGameUtil {

	private csStoryDataManager manager = null;

	public csGameUtil(csStoryDataManager m)
	{
		manager = m;
	}

	public void SaveBgDataAsynchronous (string imageName)
	{}

	public bool checkHaveData(string name)
	{
		if(manager.isData(name))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void SaveData(string name, Texture tex)
	{
		if(tex == null)
		{
			if(C.IsShowStoryDebugLog)
			{
				MyDebug.Log("imageData is null  : " + name);
			}
			
		}
		// The entry is stored even when null; a null only adds a debug log.
		manager.setDatas(name, tex);
	}
	public void SaveData(string name, AudioClip clip)
	{
		if(clip == null)
		{
			if(C.IsShowStoryDebugLog)
			{
				MyDebug.Log("imageData is null  : " + name);
			}
			
		}
		manager.setDatas(name, clip);
	}

	// bg저장
	public void SaveBgData (string imageName)
	{
		if (null == imageName || 0 == imageName.Length)
		{
			return;
		}

		if(!manager.isData("BG/" + imageName))
		{
			Texture tex;
			// Names starting with CM, plus RT001 and WR001, load as RGBA32 .png; all others load
			// as RGB24 .jpg, all at 960 by 640.
			if(imageName.StartsWith("CM") || imageName.Equals("RT001") || imageName.Equals("WR001"))
			{
				tex = ResourcesLoadFromLocal.TextureFromLocalFile("BG/" + imageName + ".png", 960, 640, TextureFormat.RGBA32);
			}
			else
			{
				tex = ResourcesLoadFromLocal.TextureFromLocalFile("BG/" + imageName + ".jpg", 960, 640, TextureFormat.RGB24);
			}

			if(tex == null)
			{
				if(C.IsShowStoryDebugLog)
				{
					MyDebug.Log("imageData is null  : " + imageName);
				}
			}
			manager.setDatas("BG/" + imageName, tex);
		}
	}

	public void SaveCharData (string imageName)
	{
		if (null == imageName || 0 >= imageName.Length)
		{
			return;
		}
		if(!manager.isData("Char/" + imageName))
		{
			Texture tex = ResourcesLoadFromLocal.TextureFromLocalFile("Char/" + imageName + ".png", 960, 640, TextureFormat.RGBA32);

			if(tex == null)
			{
				if(C.IsShowStoryDebugLog)
				{
					Debug.Log(imageName + "is null");
				}
			}
			manager.setDatas("Char/" + imageName, tex);
		}
	}


	/// <summary>
	/// Scales by screen width over 640 and centres the 960-unit height vertically. Example: a 640
	/// by 1136 screen gives mag 1 and offset (1136 - 960) / 2 = 88, so pos 100 maps to 188.
	/// </summary>
	public static int fUnderPoint(float pos)
	{
		float mag = (float)Screen.width / 640.0f;
		int _y = (int)((Screen.height - (960 * mag)) * 0.5f);
		return (_y + (int)(pos * mag));
	}
}
