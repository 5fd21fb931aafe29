/*
 * Logs messages to the Unity console and appends each one to a capped in-memory history, but only
 * while C.IsShowMyDebugLog is set. The format methods substitute their arguments before that
 * check, so the formatting work runs even when logging is off.
 */
using UnityEngine;

public class MyDebug 
{
	private static string _debugHistory = string.Empty;
	
	// 디버그 히스토리 반환
	public static string getDebugHistoryString()
	{
		return _debugHistory;
	}
	
	// 디버그 초기화
	public static void clearDebugHistoryString()
	{
		_debugHistory = string.Empty;
	}
	
	public static void LogFotmatOld(string format, params object[] args)
	{
		for(int i=0; i<args.Length; i++)
		{
			// Replaces @0, @1 and so on in order. With ten or more args, replacing @1 also
			// rewrites the @1 prefix of @10 and @11, whereas LogFotmatOverTen uses two-digit
			// tokens such as @07.
			format = format.Replace("@" + i, (string)(args[i]).ToString());
		}

		if(C.IsShowMyDebugLog)
		{
			Debug.Log(format);
			addDebugHistory(format + "\n");
		}
	}
	
	public static void LogFotmatOverTen(string format, params object[] args)
	{
		for(int i=0; i<args.Length; i++)
		{
			format = format.Replace("@" + i.ToString("00"), args[i].ToString());
		}

		if(C.IsShowMyDebugLog)
		{
			Debug.Log(format);
			addDebugHistory(format + "\n");
		}
	}
	
	public static void Log(object message)
	{
		if(C.IsShowMyDebugLog)
		{
			Debug.Log(message);
			addDebugHistory(message + "\n");
		}
	}
	
	// 인자들이 @@와 순서대로 대응됨
	public static void LogFotmat(string format, params object[] args)
	{

		int token;
		int arg_idx=0;

		// Each @@ takes the next argument in turn, searching again from the start, so "hp @@/@@"
		// with 5 and 9 gives "hp 5/9". An argument whose text contains @@ is itself replaced, and
		// more tokens than arguments throws IndexOutOfRangeException.
		token = format.IndexOf("@@");

		while(token != -1)
		{

			string str1 = format.Substring(0, token);
			string str2 = format.Substring(token+2, format.Length-(token+2));
			
			format = str1 + args[arg_idx] + str2;
			arg_idx++;

			token = format.IndexOf("@@");			
		}
		
		if(C.IsShowMyDebugLog)
		{
			Debug.Log(format);
			addDebugHistory(format + "\n");
		}
	}
	
	private static void addDebugHistory(string str)
	{
		_debugHistory += str;

		// Once the history passes 9,000,000 characters the oldest 1,000,000 are dropped.
		if(_debugHistory.Length > 9000000)
		{
			_debugHistory = _debugHistory.Substring(1000000);
		}
	}
}
