/*
 * Holds the material rows chosen for a remake and answers count questions about them. At most 10
 * rows may be added, a remake needs 2 to 10, and csRemakeItemList calls checkHaveMaterialList to
 * leave out items that are already chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class csRemakeMaterialList : csRemakeContentBase
{
    // Use this for initialization
    void Start ()
    {
        _tableManager.StartUpdate();

    }

    private void OnDestroy()
    {
        _tableManager.removeAllItemSafe();
    }

    // Update is called once per frame
    void Update ()
    {
	}

    //-------------------------------
    public void removeMaterials()
    {
        _tableManager.removeAllItemSafe();
    }

    /// <summary>
    /// Joins each row's ItemIdx with a trailing colon: rows 5 and 9 give "5:9:", and an empty table
    /// gives an empty string.
    /// </summary>
    public string getMaterialListString()
    {
        string str = string.Empty;
        foreach(GameObject obj in _tableManager.List)
        {
            str += obj.GetComponent<csRemakeListItem>().ItemIdx + ":";
        }
        return str;
    }

    public int materialCount()
    {
        return _tableManager.getItemCount();  
    }

    public bool checkCanAdd()
    {
        if(_tableManager.getItemCount() < 10)
        {
            return true;
        }
        return false;
    }

    public bool checkCanRemake()
    {
        if(2 <= _tableManager.getItemCount() && _tableManager.getItemCount() <= 10)
        {
            return true;
        }
        return false;
    }

    public bool checkHaveMaterialList(string itemIdx)
    {
        foreach(GameObject obj in _tableManager.List)
        {      
            if(obj.GetComponent<csRemakeListItem>().ItemIdx.Equals(itemIdx))
            {
                return true;
            }
        }
        return false;
    }
}
