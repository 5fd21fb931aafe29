/*
 * Static helpers shared across the game: extension methods that overwrite one or two components of
 * a Transform's position, local position, rotation or scale; component and interface lookup over
 * all scene MonoBehaviours; a reversible key-shift plus Base64 string encoding; conversion of URLs
 * and asset bundle paths into flat file names or folder prefixes; file and directory deletion that
 * logs IO errors; iTween scale tweens; NGUI grey-out; and lenient number parsing. The methods do
 * not call one another and hold no state besides the constant key, which EncriptString and
 * DecriptString must share to round-trip.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System;
using System.IO;
using System.Collections.Generic;

public static class csAssistFunc
{
    /// <summary>
    /// Key characters are applied cyclically by index in both EncriptString and DecriptString, so
    /// changing this value makes strings encoded earlier decode differently.
    /// </summary>
    private const string KEY_DATA = "KEY_DATA_PLACEHOLDER";

    #region Transform
    /// <summary>
    /// Each setter builds a new vector from the current values, because transform.position returns
    /// a copy and assigning to one of its fields would not move the transform.
    /// </summary>
    public static void TransformSetX(this Transform transform, float x)
    {
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }
    
    public static void TransformSetY(this Transform transform, float y)
    {
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }
    
    public static void TransformSetZ(this Transform transform, float z)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }
    
    public static void TransformSetXAndY(this Transform transform, float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
    }
    
    public static void LocalTransformSetX(this Transform transform, float x)
    {
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }
    
    public static void LocalTransformSetY(this Transform transform, float y)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
    }
    
    public static void LocalTransformSetZ(this Transform transform, float z)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
    }
    
    public static void LocalTransformSetXAndY(this Transform transform, float x, float y)
    {
        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }
    
    
    /// <summary>
    /// Rotation setters rebuild localRotation from localEulerAngles, which Unity reports normalised
    /// to 0–360, so an axis set to -30 reads back as 330, the same rotation.
    /// </summary>
    public static void RotationformSetX(this Transform trans,float x)
    {
        trans.localRotation = Quaternion.Euler(x, trans.localEulerAngles.y, trans.localEulerAngles.z);
    }
    
    public static void RotationformSetY(this Transform trans , float y)
    {
        trans.localRotation = Quaternion.Euler(trans.localEulerAngles.x , y ,trans.localEulerAngles.z);
    }
    
    public static void RotationformSetZ(this Transform trans , float z)
    {
        trans.localRotation = Quaternion.Euler(trans.localEulerAngles.x , trans.localEulerAngles.y ,z);
    }
    
    public static void RotationformSetXAndY(this Transform trans , float x , float y)
    {
        trans.localRotation = Quaternion.Euler(x , y ,trans.localEulerAngles.z);
    }
    
    /// <summary>
    /// Scale is copied, edited and assigned back for the same reason as position: localScale
    /// returns a copy.
    /// </summary>
    public static void ScaleformSetX(this Transform trans, float x)
    {
        Vector3 localScale = trans.localScale;
        localScale.x = x;
        trans.localScale = localScale;
    }
    
    public static void ScaleformSetXAndY(this Transform trans, float x, float y)
    {
        Vector3 localScale = trans.localScale;
        localScale.x = x;
        localScale.y = y;
        trans.localScale = localScale;
    }
    #endregion
    /// <summary>
    /// When the component is missing this logs an error naming the expected type, with obj as
    /// context so the message selects it in the editor, and still returns null.
    /// </summary>
    public static T GetSafeComponent<T>(this GameObject obj) where T : MonoBehaviour
    {
        T c = obj.GetComponent<T>();
        if(c == null)
        {
            Debug.LogError("Expected to find component of type " 
                + typeof(T) + " but found none", obj);
        }
        return c;
    }
    
    public static I GetInterfaceComponent<I>(this GameObject obj) where I : class 
    {
        return obj.GetComponent(typeof(I)) as I;
    }
    
    public static T FindObjectOfInterface<T>() where T : class
    {
        T obj = null;
        // FindObjectsOfType scans only active loaded objects and walks the whole scene, so this
        // suits occasional lookups.
        MonoBehaviour[] objs = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];
        foreach (MonoBehaviour behaviour in objs)
        {
            T objT = behaviour.GetComponent(typeof(T)) as T;
            // There is no break, so when several objects implement T the last one found is
            // returned.
            if (objT != null)
            {
                obj = objT;
            }
        }
        return obj;
    }
    
    public static List<I> FindObjectsOfInterface<I>() where I : class
    {
        MonoBehaviour[] objs = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)) as MonoBehaviour[];
        List<I> objList = new List<I>();
        
        foreach (MonoBehaviour behaviour in objs)
        {
            // GetComponent runs on the behaviour's GameObject, so a GameObject with several
            // MonoBehaviours is visited once per behaviour and its first matching component is
            // added each time.
            I objT = behaviour.GetComponent(typeof(I)) as I;
            if (objT != null)
            {
                objList.Add(objT);
            }
        }
        return objList;
    }
    
    
    public static string DecriptString(string data)
    {
        // A null argument throws here, whereas EncriptString returns an empty string for null.
        if (data.Equals(string.Empty))
        {
            return string.Empty;
        }
        
        byte [] bytes = System.Convert.FromBase64String(data);
        char [] c = new char[bytes.Length];
        
        for(int i=0;i<bytes.Length;i++)
        {
            byte b = bytes[i];
            // Byte i is paired with key character i modulo the key length; with a 5-character key,
            // byte 7 uses key character 2.
            byte key = (byte)(KEY_DATA[i % KEY_DATA.Length]);
            // Subtracting the key undoes the addition made in EncriptString, producing one char
            // per byte.
            c[i] = (char)(b - key);
        }
        return new string(c);
    }
    
    public static string EncriptString(string data)
    {
        if(data == null)
        {
            return string.Empty;
        }
        
        if (data.Equals(string.Empty))
        {
            return string.Empty;
        }
        
        byte[] bytes = new byte[data.Length];
        
        for(int i=0;i<data.Length;i++)
        {
            char c = data[i];
            char key = KEY_DATA[i % KEY_DATA.Length];
            // The sum is cast to byte, keeping only its low 8 bits, so the output has exactly one
            // byte per input character before Base64 encoding.
            bytes[i] = (byte)(c + key);
        }
        
        return System.Convert.ToBase64String(bytes);
    }
    
    public static string ConvertUrlImageToOnlyFilename(string url)
    {
        string path = string.Empty;

        string[] tempStr = url.Split('/');

        int length = tempStr.Length;
        length -= 1;
        if (length < 0)
        {
            length = 0;
        }

        for (int i = length; i < tempStr.Length; i++)
        {
            if (string.IsNullOrEmpty(tempStr[i]))
            {
                continue;
            }
            path += tempStr[i];
            if (i != (tempStr.Length - 1))
            {
                path += "_";
            }
        }

        // A URL ending in '/' leaves the last segment empty, so the whole URL is used instead;
        // "a/b/" becomes "a_b_" after the replacements below.
        if (string.IsNullOrEmpty(path))
        {
            path = url;
        }

        // These replacements remove characters that are not allowed in file names on common
        // platforms.
        path = path.Replace("/", "_");
        path = path.Replace(":", "_");
        path = path.Replace("?", "_");
        path = path.Replace("<", "_");
        path = path.Replace(">", "_");

        return path;
    }


    public static string ConvertUrlImageToFilename(string url)
    {
        string path = string.Empty;

        string [] tempStr = url.Split('/');

        int length = tempStr.Length;
        length -= 3;
        if (length < 0)
        {
            length = 0;
        }

        for (int i = length; i < tempStr.Length; i++)
        {
            // Empty segments from "//" or a trailing '/' are skipped, but a '_' is still appended
            // after every non-empty segment except the final one.
            if (string.IsNullOrEmpty(tempStr[i]))
            {
                continue;
            }
            path += tempStr[i];
            if (i != (tempStr.Length - 1))
            {
                path += "_";
            }
        }

        if (string.IsNullOrEmpty(path))
        {
            path = url;
        }

        path = path.Replace("/", "_");
        path = path.Replace(":", "_");
        path = path.Replace("?", "_");
        path = path.Replace("<", "_");
        path = path.Replace(">", "_");

        return path;
    }

    public static string ConvertAssetBundleImageToFilename(string path)
    {
        string filename = string.Empty;

        if (!string.IsNullOrEmpty(path))
        {
            string[] tempStr = path.Split('/');

            // Returns the text after the last '/', so "ui/icons/x.png" gives "x.png"; a path
            // without '/' is returned whole.
            filename = tempStr[tempStr.Length - 1];
        }

        return filename;
    }


    public static string ConvertAssetBundleImageToPath(string path)
    {
        string convertPath = string.Empty;

        if (!string.IsNullOrEmpty(path))
        {
            string[] tempStr = path.Split('/');

            // Every segment except the last is appended with a trailing '/', so "ui/icons/x.png"
            // gives "ui/icons/" and a path without '/' gives an empty string.
            for (int i = 0; i < tempStr.Length; i++)
            {
                if (i < (tempStr.Length - 1))
                {
                    convertPath = convertPath + tempStr[i] + "/";
                }
            }
        }

        return convertPath;
    }

    public static void DeleteDirectory(string directory)
    {
        if (Directory.Exists(directory))
        {
            try
            {
                // The delete is recursive; only IOException is caught and logged, so other
                // exceptions such as UnauthorizedAccessException reach the caller.
                Directory.Delete(directory, true);
            }
            catch (IOException e)
            {
                Debug.Log(e.Message);
            }
        }
    }
    
    public static void DeleteFile(string filename)
    {
        if (File.Exists(filename))
        {
            try
            {
                File.Delete(filename);
            }
            catch (IOException e)
            {
                Debug.Log(e.Message);
            }
        }
    }
    
    public static void ScaleAnimationShow(GameObject obj)
    {
        // Tweens obj back to unit scale over 0.3 s, the counterpart of ScaleAnimationClose.
        iTween.ScaleTo(obj,new Vector3(1f,1f,1f),0.3f);
    }
    
    public static void ScaleAnimationClose(GameObject obj,string complete)
    {
        Hashtable tParams = new Hashtable();
        tParams.Add("x",0.01f);
        tParams.Add("y",0.01f);
        tParams.Add("time",0.3f);
        // When the 0.3 s shrink to 0.01 ends, iTween sends the message named by complete to obj;
        // only x and y are given, so z keeps its current value.
        tParams.Add("oncompletetarget",obj);
        tParams.Add("oncomplete",complete);
        
        iTween.ScaleTo(obj,tParams);
    }

    public static float ToFloat(string str)
    {
        float f = 0f;

        if (!string.IsNullOrEmpty(str))
        {
            if (!str.Equals(string.Empty))
            {
                // float.Parse throws FormatException on non-numeric text and uses the current
                // culture's decimal separator; null and empty give 0.
                f = float.Parse(str);
            }
        }


        return f;
    }
    
    public static int ListGetMaxPageNum(int total , int perpage)
    {
        // Total 25 with perpage 10 gives 3; total 20 gives 3, then the exact-multiple check lowers
        // it to 2; total 0 gives 1; perpage 0 throws DivideByZeroException.
        int page = (total / perpage) + 1;
        
        if (total >= perpage && (total % perpage == 0))
        {
            page--;
        }
        
        return page;
    }
    
    
    public static bool checkCollision(Rect r1 , Rect r2)
    {
        // The comparisons are strict, so rectangles that only share an edge do not count as
        // overlapping.
        return (r1.x < r2.x + r2.width && 
            r1.y < r2.y + r2.height && 
            r2.x < r1.x + r1.width &&
            r2.y < r1.y + r1.height);
    }
    
    public static void SetEnableGameObject(GameObject obj, bool enable)
    {
        if (obj == null) return;

        // GetComponentsInChildren includes obj itself but, by default, skips inactive children.
        var childSprite = obj.GetComponentsInChildren<UISprite>();
        var childTextSprite = obj.GetComponentsInChildren<UILabel>();
        var childBoxCollider = obj.GetComponentsInChildren<BoxCollider>();

        // Disabled widgets are tinted half grey, and enabling sets opaque white, replacing any
        // tint they had before.
        var color = enable
            ? new Color(1f, 1f, 1f)
                : new Color(0.5f, 0.5f, 0.5f);

        foreach (var s in childSprite)
        {
            s.color = color;
        }

        foreach (var s in childTextSprite)
        {
            s.color = color;
        }

        foreach (var c in childBoxCollider)
        {
            // Disabled colliders are ignored by physics raycasts, so these widgets no longer
            // receive hits.
            c.enabled = enable;
        }
    }

    

    public static int getIntParser(string param)
    {
        int result;
        // TryParse leaves result at 0 for null, invalid or out-of-range text, so this and the
        // double, byte and float versions return 0 instead of throwing.
        int.TryParse(param, out result);
        return result;
    }

    public static double getDoubleParser(string param)
    {
        double result;
        double.TryParse(param, out result);
        return result;
    }
    public static byte getByteParser(string param)
    {
        byte result;
        byte.TryParse(param, out result);
        return result;
    }

    public static float getFloatParser(string param)
    {
        float result;
        float.TryParse(param, out result);
        return result;
    }
}
