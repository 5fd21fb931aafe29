using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Readers for parsed JSONObject data that return a default (empty string, -1 or 0) instead of
/// throwing when a path is missing or does not parse.
/// </summary>
public class jsoUtil
{
    /// <summary>
    /// These byte constants match the type codes taken by jsoFrame and jsoMeta: 0 to 3 select the
    /// frame rectangle and 4 and 5 select the source size. Changing a value here changes which
    /// field those callers read.
    /// </summary>
    public static byte x = 0;
    public static byte y = 1;
    public static byte w = 2;
    public static byte h = 3;
    public static byte sw = 4;
    public static byte sh = 5;
    /// <summary>
    /// The readers below with the path as one list, as csLoginSelectChar calls them:
    /// (resData, filed1) or (resData, filed1, index, filed2).
    /// </summary>
    public static string jsoStringRead(JSONObject jso, params object[] path)
    {
        return path.Length == 4 ? jsoStringRead(jso, (string)path[0], (string)path[1], (int)path[2], (string)path[3]) : jsoStringRead(jso, (string)path[0], (string)path[1]);
    }

    public static int jsoIntRead(JSONObject jso, params object[] path)
    {
        return path.Length == 4 ? jsoIntRead(jso, (string)path[0], (string)path[1], (int)path[2], (string)path[3]) : jsoIntRead(jso, (string)path[0], (string)path[1]);
    }

    public static byte jsoByteRead(JSONObject jso, params object[] path)
    {
        return path.Length == 4 ? jsoByteRead(jso, (string)path[0], (string)path[1], (int)path[2], (string)path[3]) : jsoByteRead(jso, (string)path[0], (string)path[1]);
    }

    /// <summary>
    /// JSON데이터의 Getter 
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field </param>
    /// <returns>null이면 ""리턴.</returns>
    public static string jsoStringRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        // A missing step in the path makes a later call run on null; the catch turns that into an
        // empty string.
        try
        {
            // The str value is tried first so that string values come back without JSON quotes.
            // Non-string values fall through to ToString, which gives their JSON text, for example
            // 12 becomes "12".
            if (jso[resData].GetField(filed1)[index].GetField(filed2).str != null)
            {
                // The two characters @n in the data are turned into real line breaks.
                return jso[resData].GetField(filed1)[index].GetField(filed2).str.ToString().Replace("@n", "\n");
            }
            if (jso[resData].GetField(filed1)[index].GetField(filed2) != null)
            {
                return jso[resData].GetField(filed1)[index].GetField(filed2).ToString().Replace("@n", "\n");
            }
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// JSON데이터의 Getter 
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field </param>
    /// <returns>null이면 ""리턴.</returns>
    public static string jsoStringRead(JSONObject jso, string resData, string filed1, string filed2)
    {
        try
        {
            if (jso[resData].GetField(filed1).GetField(filed2).str != null)
            {
                return jso[resData].GetField(filed1).GetField(filed2).str.ToString().Replace("@n", "\n");
            }
            if (jso[resData].GetField(filed1).GetField(filed2) != null)
            {
                return jso[resData].GetField(filed1).GetField(filed2).ToString().Replace("@n", "\n");
            }
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }
    public static string jsoStringRead(JSONObject jso, string resData, string filed1, string filed2, string filed3)
    {
        try
        {
            if (jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).str != null)
            {
                return jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).str.ToString().Replace("@n", "\n");
            }
            if (jso[resData].GetField(filed1).GetField(filed2).GetField(filed3) != null)
            {
                return jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).ToString().Replace("@n", "\n");
            }
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }
    

    /// <summary>
    /// JSON데이터의 Getter 
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <returns>null이면 ""리턴.</returns>
    public static string jsoStringRead(JSONObject jso, string resData, string filed1)
    {
        // The str value is preferred, so quoted strings lose their quotes and the JSON text of
        // other values is used as is.
        try
        {
            if (jso[resData].GetField(filed1).str != null)
            {
                return jso[resData].GetField(filed1).str.ToString().Replace("@n", "\n");
            }
            if (jso[resData].GetField(filed1) != null)
            {
                return jso[resData].GetField(filed1).ToString().Replace("@n", "\n");
            }
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// JSON String data Getter 
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <returns>null이면 ""리턴.</returns>
    public static string jsoStringRead(JSONObject jso, string resData)
    {
        // A missing resData key is handled by the catch and gives an empty string.
        try
        {
            if (jso[resData].str != null)
            {
                return jso[resData].str.ToString().Replace("@n", "\n");
            }
            if (jso[resData] != null)
            {
                return jso[resData].ToString().Replace("@n", "\n");
            }
            return string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// JSON 데이터의 Long형변수 값을 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <returns>null이면  -1리턴.</returns>
    public static long jsoLongRead(JSONObject jso, string resData)
    {
        // -1 is also what a real stored -1 returns, so callers cannot tell a missing value from
        // -1.
        long retValue = -1;
        // These number readers check each step for null instead of using try/catch.
        if (jso[resData] == null)
        {
            Debug.Log("NOT FIELD = ");
            return -1;
        }
        // Parses the string value first, then the JSON text, so both "42" and 42 give 42. Anything
        // unparseable or out of range gives -1.
        if (long.TryParse(jso[resData].str, out retValue))
        {
            return retValue;
        }
        if (long.TryParse(jso[resData].ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }


    /// <summary>
    /// JSON 데이터의 Long형변수 값을 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <returns>null이면  -1리턴.</returns>
    public static long jsoLongRead(JSONObject jso, string resData, string filed1)
    {
        long retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (long.TryParse(jso[resData].GetField(filed1).str, out retValue))
        {
            return retValue;
        }
        if (long.TryParse(jso[resData].GetField(filed1).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }


    /// <summary>
    /// JSON데이터의 Long형변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>""  이면  -1리턴.</returns>
    public static long jsoLongRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        // Every step, including the indexed element, is checked before parsing. A null at any
        // depth gives -1 and logs filed1.
        long retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (long.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (long.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }

    /// <summary>
    /// JSON데이터의 double 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static double jsoDoubleRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        // This reader parses with the invariant culture, so the decimal separator is always a dot.
        double retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (double.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retValue))
        {
            return retValue;
        }
        if (double.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// Two levels of arrays: filed1[index].filed2[index2].filed3 is read, and any null step gives
    /// -1.
    /// </summary>
    public static double jsoDoubleRead(JSONObject jso, string resData, string filed1, int index, string filed2, int index2, string filed3)
    {
        double retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null || jso[resData].GetField(filed1)[index].GetField(filed2)[index2] == null || jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (double.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3).str, out retValue))
        {
            return retValue;
        }
        if (double.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }

    /// <summary>
    /// JSON데이터의 double 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static double jsoDoubleRead(JSONObject jso, string resData, string filed1)
    {
        double retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (double.TryParse(jso[resData].GetField(filed1).str, out retValue))
        {
            return retValue;
        }
        if (double.TryParse(jso[resData].GetField(filed1).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }

    /// <summary>
    /// JSON데이터의 double 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static double jsoDoubleRead(JSONObject jso, string resData, string filed1, string filed2)
    {
        double retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (double.TryParse(jso[resData].GetField(filed1).GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (double.TryParse(jso[resData].GetField(filed1).GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON데이터의 Float형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">>Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static float jsoFloatRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        // The float result may lose precision compared with the double reader for the same field.
        float retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (float.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (float.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON파일의 Float형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static float jsoFloatRead(JSONObject jso, string resData, string filed1)
    {
        float retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (float.TryParse(jso[resData].GetField(filed1).str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retValue))
        {
            return retValue;
        }
        if (float.TryParse(jso[resData].GetField(filed1).ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON파일의 Float형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static float jsoFloatRead(JSONObject jso, string resData, string filed1, string filed2)
    {
        float retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (float.TryParse(jso[resData].GetField(filed1).GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (float.TryParse(jso[resData].GetField(filed1).GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// Object path three deep with no array index.
    /// </summary>
    public static float jsoFloatRead(JSONObject jso, string resData, string filed1, string filed2, string filed3)
    {
        float retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null || jso[resData].GetField(filed1).GetField(filed2).GetField(filed3) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (float.TryParse(jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).str, out retValue))
        {
            return retValue;
        }
        if (float.TryParse(jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON 데이터의 Float형변수 값을 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <returns>null이면  -1리턴.</returns>
    public static float jsoFloatRead(JSONObject jso, string resData)
    {
        float retValue = -1;
        if (jso[resData] == null )
        {
            Debug.Log("NOT FIELD = ");
            return -1;
        }
        if (float.TryParse(jso[resData].str, out retValue))
        {
            return retValue;
        }
        if (float.TryParse(jso[resData].ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }

    /// <summary>
    /// JSON데이터의 int형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 "" 이면  -1리턴.</returns>
    public static int jsoIntRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        // A value with a fraction, such as 1.5, does not parse as int and gives -1.
        int retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (int.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (int.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON데이터의 int형 변수 Value 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static int jsoIntRead(JSONObject jso, string resData, string filed1)
    {
        // Unlike the other readers, this overload logs through MyDebug.
        int retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null)
        {
            MyDebug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (int.TryParse(jso[resData].GetField(filed1).str, out retValue))
        {
            return retValue;
        }
        if (int.TryParse(jso[resData].GetField(filed1).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON데이터의 int형 변수 Value 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.field</param>
    /// <param name="filed2">Get하고자하는 JSONObject.field</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static int jsoIntRead(JSONObject jso, string resData, string filed1, string filed2)
    {
        int retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (int.TryParse(jso[resData].GetField(filed1).GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (int.TryParse(jso[resData].GetField(filed1).GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// This overload is the one the atlas frame readers below use.
    /// </summary>
    public static int jsoIntRead(JSONObject jso, string resData, string filed1, string filed2, string filed3)
    {
        int retValue = -1;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null || jso[resData].GetField(filed1).GetField(filed2).GetField(filed3) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return -1;
        }
        if (int.TryParse(jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).str, out retValue))
        {
            return retValue;
        }
        if (int.TryParse(jso[resData].GetField(filed1).GetField(filed2).GetField(filed3).ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }
    /// <summary>
    /// JSON데이터의 int형 변수 Value 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <returns>JSONObject가 ""  이면  -1리턴.</returns>
    public static int jsoIntRead(JSONObject jso, string resData)
    {
        int retValue = -1;
        if (jso[resData] == null)
        {
            Debug.Log("NOT FIELD = ");
            return -1;
        }
        if (int.TryParse(jso[resData].str, out retValue))
        {
            return retValue;
        }
        if (int.TryParse(jso[resData].ToString(), out retValue))
        {
            return retValue;
        }
        return -1;
    }

    /// <summary>
    /// JSON데이터의 Bye형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.filed</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  0리턴.</returns>
    public static byte jsoByteRead(JSONObject jso, string resData, string filed1, string filed2)
    {
        // byte.TryParse rejects values below 0 and above 255, so those give 0, the same as a
        // missing field.
        byte retValue = 0;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1).GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return 0;
        }
        if (byte.TryParse(jso[resData].GetField(filed1).GetField(filed2).str, out retValue))
        {
            return retValue;
        }
        if (byte.TryParse(jso[resData].GetField(filed1).GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return 0;
    }


    /// <summary>
    /// JSON데이터의 Bye형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.filed</param>
    /// <returns>JSONObject가 ""  이면  0리턴.</returns>
    public static byte jsoByteRead(JSONObject jso, string resData, string filed1)
    {
        byte retValue = 0;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return 0;
        }

        if (byte.TryParse(jso[resData].GetField(filed1).str, out retValue))
        {
            return retValue;
        }
        if (byte.TryParse(jso[resData].GetField(filed1).ToString(), out retValue))
        {
            return retValue;
        }
        return 0;
    }

    /// <summary>
    /// JSON데이터의 Bye형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <returns>JSONObject가 ""  이면  0리턴.</returns>
    public static byte jsoByteRead(JSONObject jso, string resData, string filed1, int index, string filed2)
    {
        byte retValue = 0;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return 0;
        }
        if (byte.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).str, out retValue))
        {
            return retValue;
        }

        if (byte.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2).ToString(), out retValue))
        {
            return retValue;
        }
        return 0;
    }
    /// <summary>
    /// JSON데이터의 Bye형 변수 Value 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject안의 ArrayList에 있는 filed</param>
    /// <param name="index">Get하고자하는 JSONObject안의 ArrayList의 index</param>
    /// <param name="filed2">>Get하고자하는 JSONObject안의 ArrayList에 있는 field</param>
    /// <param name="index2">Get하고자하는 JSONObject안의 ArrayList의 index2</param>
    /// <param name="filed3">Get하고자하는 JSONObject안의 ArrayList에 있는 field3</param>
    /// <returns>JSONObject가 ""  이면  0리턴.</returns>
    public static byte jsoByteRead(JSONObject jso, string resData, string filed1, int index, string filed2, int index2, string filed3)
    {
        byte retValue = 0;
        if (jso[resData] == null || jso[resData].GetField(filed1) == null || jso[resData].GetField(filed1)[index] == null || jso[resData].GetField(filed1)[index].GetField(filed2) == null || jso[resData].GetField(filed1)[index].GetField(filed2)[index2] == null || jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3) == null)
        {
            Debug.Log("NOT FIELD = " + filed1);
            return 0;
        }
        if (byte.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3).str, out retValue))
        {
            return retValue;
        }

        if (byte.TryParse(jso[resData].GetField(filed1)[index].GetField(filed2)[index2].GetField(filed3).ToString(), out retValue))
        {
            return retValue;
        }
        return 0;
    }

    /// <summary>
    /// JSON데이터 List 변수 길이 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.filed</param>
    /// <returns>null이면  0리턴.</returns>
    public static int jsoLength(JSONObject jso, string resData, string filed1)
    {
        // Returns the count of the child at resData.filed1 and 0 when any step is missing.
        try
        {
            if (jso[resData].GetField(filed1) != null)
            {
                return jso[resData].GetField(filed1).Count;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// JSON데이터 List 변수 길이 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="resData">Get하고자하는 JSONObject.name</param>
    /// <param name="filed1">Get하고자하는 JSONObject.filed</param>
    /// <param name="filed2">Get하고자하는 JSONObject.field2</param>
    /// <returns>null이면  0리턴.</returns>
    public static int jsoLength(JSONObject jso, string resData, string filed1, string filed2)
    {
        try
        {
            if (jso[resData].GetField(filed1).GetField(filed2) != null)
            {
                return jso[resData].GetField(filed1).GetField(filed2).Count;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// JSON데이터 List 길이 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="filed1">Get하고자하는 JSONObject.filed1</param>
    /// <returns>null이면  0리턴.</returns>
    public static int jsoLength(JSONObject jso, string filed1)
    {
        // Reads filed1 directly on jso, without a resData level.
        try
        {
            if (jso.GetField(filed1) != null)
            {
                return jso.GetField(filed1).Count;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// API데이터의 res_code 전달
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <returns>null이면  -1리턴.</returns>
    public static int jsoCode(JSONObject jso)
    {
        // Returns -1 for a null object, a missing res_code or a res_code that does not parse as
        // int.
        try
        {
            if (jso == null)
            {
                return -1;
            }
            return jsoIntRead(jso, "res_code");
        }
        catch
        {
            return -1;
        }
    }
    /// <summary>
    /// API데이터의 res_code 통과여부 체크.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <returns>res_code ==200 이면  true리턴 or false.</returns>
    public static bool jsoCodeCheck(JSONObject jso)
    {
        try
        {
            if (jso == null)
            {
                return false;
            }
            // Only a res_code of exactly 200 passes; a missing code reads as -1 and fails.
            if (jsoIntRead(jso, "res_code") != 200)
            {
                return false;
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// API데이터의 result 통과여부 체크.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <returns>result == Y 이면 true리턴 or false.</returns>
    public static bool jsoResultCheck(JSONObject jso)
    {
        try
        {
            if (jso == null)
            {
                return false;
            }
            // The result check is case-sensitive, so only "Y" passes and "y" fails.
            if (!jsoStringRead(jso, "res_data", "result").Equals("Y"))
            {
                return false;
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Json string 값을 JSON형식으로 Parsing.
    /// </summary>
    /// <param name="data">string 값</param>
    /// <returns>JSONObject 리턴.</returns>
    public static JSONObject jsoStringRead(string data)
    {
        // No error is raised here; callers see a bad input only through the readers' default
        // values.
        JSONObject json = new JSONObject(data);
        return json;
    }

    //src에서 10000_1에 대한 값read
    public static int jsoFrame(JSONObject jso, string imageName, byte type)
    {
        // Each type code matches a static byte field above (x = 0 through sh = 5). An unknown code
        // gives 0, and a missing field gives -1.
        switch (type)
        {
            case 0:
                return jsoIntRead(jso, "frames", imageName, "frame", "x");
            case 1:
                return jsoIntRead(jso, "frames", imageName, "frame", "y");
            case 2:
                return jsoIntRead(jso, "frames", imageName, "frame", "w");
            case 3:
                return jsoIntRead(jso, "frames", imageName, "frame", "h");
            case 4:
                return jsoIntRead(jso, "frames", imageName, "sourceSize", "w");
            case 5:
                return jsoIntRead(jso, "frames", imageName, "sourceSize", "h");
        }
        return 0;
    }
    //src에서 10000_1.png에 대한 UVrect만큼 read
    public static Rect jsoRect(JSONObject jso, string imageName)
    {
        // The values are atlas pixel coordinates taken as given, with no normalisation; missing
        // fields become -1.
        float x = jsoIntRead(jso, "frames", imageName, "frame", "x");
        float y = jsoIntRead(jso, "frames", imageName, "frame", "y");
        float w = jsoIntRead(jso, "frames", imageName, "frame", "w");
        float h = jsoIntRead(jso, "frames", imageName, "frame", "h");
        Rect result = new Rect(x, y, w, h);
        return result;
    }
    //src에서 10000_1.png에 대한 매타size사이즈만큼 read
    public static Rect jsoAllRect(JSONObject jso, string imageName)
    {
        imageName += ".png";
        // The result spans the whole atlas texture: origin 0,0 and size meta.size w by h.
        float x = jsoIntRead(jso, "meta", "size", "w");
        float y = jsoIntRead(jso, "meta", "size", "h");
        Rect result = new Rect(0, 0, x, y);
        return result;
    }
    //src에서 10000_1.png에 대한 UVrect만큼 read
    public static Rect jsoNewRect(JSONObject jso, string imageName)
    {
        // The frame key is looked up with ".png" added, so callers pass the bare image name.
        imageName += ".png";
        float x = jsoIntRead(jso, "frames", imageName, "frame", "x");
        float y = jsoIntRead(jso, "frames", imageName, "frame", "y");
        float w = jsoIntRead(jso, "frames", imageName, "frame", "w");
        float h = jsoIntRead(jso, "frames", imageName, "frame", "h");
        float sw = jsoIntRead(jso, "meta", "size", "w");
        float sh = jsoIntRead(jso, "meta", "size", "h");
        // Divides pixels by the atlas size and flips y, because the atlas y counts down from the
        // top while UV y counts up from the bottom. For example, x=64, y=0, w=32, h=32 in a
        // 256x128 atlas gives (0.25, 0.75, 0.125, 0.25). If meta size reads as 0 the division
        // yields infinity or NaN.
        Rect result = new Rect(x / sw, 1 - (y / sh + h / sh), w / sw, h / sh);
        return result;
    }

    /// <summary>
    /// JSON데이터의 meta size 값 전달.
    /// </summary>
    /// <param name="jso">파싱된JSON데이터</param>
    /// <param name="type">2이면 w, 3이면 h</param>
    /// <returns>그 외에는 0리턴.</returns>
    public static int jsoMeta(JSONObject jso, byte type)
    {
        // Only type codes 2 and 3 are used here, matching w and h above; any other code gives 0.
        switch (type)
        {
            case 2:
                return jsoIntRead(jso, "meta", "size", "w");
            case 3:
                return jsoIntRead(jso, "meta", "size", "h");
        }
        return 0;
    }
}
