/*
 * Keeps textures in a string-keyed dictionary created by the constructor; setDatas adds, getDatas
 * and isData look up, and Unload removes one entry or discards the whole dictionary, which nothing
 * recreates.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager
{
	private Dictionary<string, Texture> dictDatas;

	public DataManager()
	{
		if(this.dictDatas == null)
		{
			this.dictDatas = new Dictionary<string, Texture>();
		}
	}

	public Texture getDatas(string key)
	{
		Texture _data;
		if(this.dictDatas != null && this.dictDatas.TryGetValue(key, out _data))
		{
			return _data;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Returns true for a null or empty key and also when the lookup throws, such as after Unload
	/// has discarded the dictionary.
	/// </summary>
	public bool isData(string key)
	{
		try
		{
			if(key == null || key.Length == 0)
			{
				return true;
			}
			
			if(this.dictDatas.ContainsKey(key))
			{
				return true;
			}
			return false;
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex.ToString());
			return true;
		}
	}

	public void setDatas(string key, Texture data)
	{
		try
		{
			if(this.dictDatas != null)
			{
				// A duplicate or null key makes Add throw; the exception is logged and any earlier
				// value for that key stays.
				this.dictDatas.Add(key, data);
			}
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}

	public void Unload(string key, bool allObjects)
	{
		try
		{
			if (allObjects == true && this.dictDatas != null)
			{
				this.dictDatas.Clear();
				this.dictDatas = null;
			}
			else
			{
				Texture _data;
				if (this.dictDatas != null && this.dictDatas.TryGetValue(key, out _data))
				{
					_data = null;
					this.dictDatas.Remove(key);
				}
			}
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}
}
