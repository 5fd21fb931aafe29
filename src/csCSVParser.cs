/*
 * Reads a comma-separated table from a Resources TextAsset when C.IsLoadResource is set, and
 * otherwise from a documents file through ResourcesLoadFromLocal. It splits the text into lines
 * and returns either the first cell of every line or a map from each row's first cell to its
 * column values. Cells are split with a plain Split(','), so quoted commas are not treated
 * specially.
 */
using UnityEngine;
using System.Collections.Generic;

public class csCSVParser : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public List<string> LoadCSVFileToList(string path)
	{
		List<string> list = new List<string>();
		
		if(C.IsLoadResource)
		{
			string stxt = string.Empty;
			TextAsset t = (TextAsset)Resources.Load(path);
			stxt = t.text;

			// Only '\n' splits lines, so a '\r' from Windows line endings stays at the end of each
			// line's last cell.
			string[] strLine = stxt.Split("\n"[0]);

			foreach(string str in strLine)
			{
				// Every line is added, header rows included, and an empty final line adds an empty
				// string.
				list.Add( str.Split(',')[0] );
			}
			
			return list;
		}
		else
		{
			string[] strLine = ResourcesLoadFromLocal.LoadTextForDocumentsFile(path);
	
			foreach(string str in strLine)
			{	
				list.Add( str.Split(',')[0] );
			}
			
			return list;			
		}
	}
	

	public Dictionary<string, Dictionary<string, string>> LoadCSVFile(string path)
	{
		if(C.IsLoadResource)
		{
			string stxt = string.Empty;
			TextAsset t = (TextAsset)Resources.Load(path);
			stxt = t.text;

			string[] strLine = stxt.Split("\n"[0]);
			
			return ParseTString(strLine);
		}
		else
		{
			string[] strLine = ResourcesLoadFromLocal.LoadTextForDocumentsFile(path);
			return ParseTString(strLine);			
		}
	}
	
	private Dictionary<string, Dictionary<string, string> > ParseTString(string[] strLine)
	{
		Dictionary<string, Dictionary<string, string>> ret = new Dictionary<string, Dictionary<string, string>>();
		
		int cntLine = 0;
		int cntOut = 0;
		string[] indexArray = null;
		Dictionary<string, string> dicInLine = null;

		foreach(string _str in strLine)
		{
			string[] arrData = _str.Split(',');
			
			if(cntLine == 0)
			{
				indexArray = arrData;
			}
			else if(cntLine > 1)
			{
				cntOut = 0;
				dicInLine = new Dictionary<string, string>();
				
				foreach(string singleStr in arrData)
				{
					// A row with more cells than the header throws IndexOutOfRangeException.
					// Repeated header names or repeated first cells throw ArgumentException from
					// Dictionary.Add.
					dicInLine.Add(indexArray[cntOut], singleStr);	
					cntOut++;
				}
				
				ret.Add(arrData[0], dicInLine);
			}
			
			cntLine++;
		}
		
		return ret;
	}
	

}
