using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

public class csFileManager{

	/// <summary>
	/// Key for EncriptString and DecriptString, used cyclically: data byte i pairs with key char i
	/// mod key length. Changing it makes existing files decode to different text.
	/// </summary>
	private const string CRYPT_KEY = "<crypt-key>";

	csGameManager GM;

	/// <summary>
	/// Refuses every type the formatter asks it to resolve by throwing SerializationException,
	/// which the Read methods catch and report as no data. The saved records are plain strings.
	/// </summary>
	private sealed class StringOnlyBinder : SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			throw new SerializationException("Unexpected type : " + typeName);
		}
	}

	public csFileManager(csGameManager gm)
	{
		GM = gm;
		CreateUserFolder();
	}

	/// <summary>
	/// GetDirectoryName drops what follows the last separator, so a path ending in User/ yields the
	/// User folder itself. File.Exists is false for a folder, and CreateDirectory leaves an
	/// existing folder as it is.
	/// </summary>
	public static void CreateUserFolder()
	{
		string strName =  Path.GetDirectoryName(ResourcesLoadFromLocal.pathForDocumentsFile("User/"));
		if(File.Exists(strName))
		{
			return;
		}
		MyDebug.Log("directoryName : " + strName);
		if(strName.Length > 0) {
			Directory.CreateDirectory(strName);
		}
	}
	

	/// <summary>
	/// Writes three fields in order: char_no, max_work, then the flag as 0 or 1. FileMode.Create
	/// replaces any previous file, so only the last saved character is kept per user. Any exception
	/// is logged and returns false.
	/// </summary>
	public bool SaveEndingData(string char_no, string max_work, bool flg)
	{
		FileStream stream = null;
		BinaryFormatter formatter = null;

		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + "ending.bytes");

		try{
			stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite );
			formatter = new BinaryFormatter( );
			formatter.Serialize(stream, Enc(char_no));

			formatter.Serialize(stream, Enc(max_work));

			formatter.Serialize(stream, Enc(flg == false ? "0" : "1"));

			if(stream != null){
				stream.Close();
				stream = null;
			}

		}catch(IOException e){
			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}catch(System.Exception e){

			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}finally{
			
		}
		return true;
	}

	/// <summary>
	/// Returns max_work only when the file is readable, its flag is 1 and char_no matches;
	/// otherwise it returns 0. Example: after SaveEndingData("3", "12", true), ReadEndingData("3")
	/// gives 12 and ReadEndingData("4") gives 0.
	/// </summary>
	public byte ReadEndingData(string char_no)
	{
		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + "ending.bytes");

		if(!File.Exists(path)){
			return 0;
		}

		IFormatter formatter = new BinaryFormatter { Binder = new StringOnlyBinder() };

		FileStream stream = null;

		try{
			stream = new FileStream(path, FileMode.Open, FileAccess.Read );
		}catch(System.IO.IOException ee){
			return 0;
		}

		string _char_no;
		string _work;
		string _flg;
		try{
			_char_no = Des(formatter, stream);
			_work = Des(formatter, stream);
			_flg = Des(formatter, stream);
		}catch(SerializationException ee){
			stream.Close();
			return 0;
		}
		stream.Close();

		if(_flg.Equals("1") && char_no.Equals(_char_no)){
			// byte.Parse accepts 0 to 255; a larger or non-numeric saved value throws here rather
			// than returning 0.
			return byte.Parse(_work);
		}
		return 0;
	}


	public bool SaveStoryData(string char_no, string stage, string root, string work, bool flg)
	{
		MyDebug.LogFotmat("char = @@, stage = @@, root = @@, work = @@, flg = @@", char_no, stage,root,work,flg);
		FileStream stream = null;
		BinaryFormatter formatter = null;

		// char_no appears only in the file name, giving one story file per character; it is not
		// written inside the file.
		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + char_no.ToString() + "story.bytes");

		try{
			stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite );
			formatter = new BinaryFormatter( );
			formatter.Serialize(stream, Enc(stage));

			//스토리 루트
			formatter.Serialize(stream, Enc(root));

			//스토리 정보
			formatter.Serialize(stream, Enc(work));

			//보임(보기 완료시 True)
			formatter.Serialize(stream, Enc(flg == false ? "0" : "1"));

			if(stream != null){
				stream.Close();
				stream = null;
			}

		}catch(IOException e){
			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}catch(System.Exception e){

			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}finally{
			
		}
		return true;
	}

	/// <summary>
	/// True only when the saved flag is 1 and stage, root and work all equal the arguments, that
	/// is, when that exact story point was saved with flg true.
	/// </summary>
	public bool ReadStoryData(string char_no, string stage, string root, string work)
	{
		MyDebug.LogFotmat("char = @@, stage = @@, root = @@, work = @@", char_no, stage,root,work);
		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + char_no.ToString() + "story.bytes");

		if(!File.Exists(path)){
			return false;
		}

		IFormatter formatter = new BinaryFormatter { Binder = new StringOnlyBinder() };

		FileStream stream = null;

		try{
			stream = new FileStream(path, FileMode.Open, FileAccess.Read );
		}catch(System.IO.IOException ee){
			return false;
		}

		string _stage;
		string _root;
		string _work;
		string _flg;
		try{
			_stage = Des(formatter, stream);
			_root = Des(formatter, stream);
			_work = Des(formatter, stream);
			_flg = Des(formatter, stream);
		}catch(SerializationException ee){
			stream.Close();
			return false;
		}
		stream.Close();

		if(_flg.Equals("1") && stage.Equals(_stage) && root.Equals(_root) && work.Equals(_work)){
			return true;
		}
		return false;

	}


	public bool SaveSubStoryData(string event_id, string sce_id, string char_no, string stage, string scene, bool flg)
	{
		FileStream stream = null;
		BinaryFormatter formatter = null;

		// Example: UserID u1, event 5, scene id 2 and char 3 give User/u1523sub_story.bytes.
		// char_no names the file but is not stored, and scene is the value read back.
		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + event_id + sce_id + char_no.ToString() + "sub_story.bytes");

		try{
			stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite );
			formatter = new BinaryFormatter( );

			//이벤트 아이디
			formatter.Serialize(stream, Enc(event_id));

			//식별 아이디
			formatter.Serialize(stream, Enc(sce_id));

			formatter.Serialize(stream, Enc(stage));

			//스토리 정보
			formatter.Serialize(stream, Enc(scene));

			//보임(보기 완료시 True)
			formatter.Serialize(stream, Enc(flg == false ? "0" : "1"));

			if(stream != null){
				stream.Close();
				stream = null;
			}

		}catch(IOException e){
			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}catch(System.Exception e){

			Debug.Log(e.Message);
			if(stream != null){
				stream.Close();
				stream = null;
			}
			return false;

		}finally{
			
		}
		return true;
	}

	/// <summary>
	/// Returns the saved scene as an int when the flag is 1 and event_id, sce_id and stage match.
	/// Missing, unreadable or non-matching data gives -1.
	/// </summary>
	public int ReadSubStoryData(string event_id, string sce_id, string char_no, string stage)
	{
		string path = ResourcesLoadFromLocal.pathForDocumentsFile("User/" + GM.GameInfo.UserInfo.UserID + event_id + sce_id + char_no.ToString() + "sub_story.bytes");

		if(!File.Exists(path)){
			return -1;
		}

		IFormatter formatter = new BinaryFormatter { Binder = new StringOnlyBinder() };

		FileStream stream = null;

		try{
			stream = new FileStream(path, FileMode.Open, FileAccess.Read );
		}catch(System.IO.IOException ee){
			return -1;
		}

		string _event_id;
		string _sce_id;
		string _stage;
		string _scene = "-1";
		string _flg;
		try{
			_event_id = Des(formatter, stream);
			_sce_id = Des(formatter, stream);
			_stage = Des(formatter, stream);
			_scene = Des(formatter, stream);
			_flg = Des(formatter, stream);
		}catch(SerializationException ee){
			stream.Close();
			return -1;
		}
		stream.Close();

		if(_flg.Equals("1") && 
			event_id.Equals(_event_id) && sce_id.Equals(_sce_id) && stage.Equals(_stage))
		{
			Debug.Log("ReadSubStoryData true");
			return int.Parse(_scene);
		}
		return -1;

	}

	/// <summary>
	/// path and file_name are joined as plain strings, so path needs its trailing separator.
	/// </summary>
	public static bool DeleteFile(string path, string file_name)
	{
		if(!File.Exists(path + file_name)){
			Debug.Log("DeleteFile Fail No File");
			return false;
		}
		try{
			File.Delete(path + file_name);
		}catch{
			Debug.LogError("DeleteFile Error : " + path + file_name);
			return false;
		}
		return true;
	}
	
	public static bool DeleteFile(string path)
	{
		if(!File.Exists(path)){
			Debug.Log("DeleteFile Fail No File");
			return false;
		}
		try{
			File.Delete(path);
		}catch{
			Debug.LogError("DeleteFile Error : " + path);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Deletes only files directly in User/, not subfolders. The first failed delete stops the loop
	/// and leaves the remaining files.
	/// </summary>
	public static bool DeleteAllUserFiles()
	{
		if(!Directory.Exists(ResourcesLoadFromLocal.pathForDocumentsFile("User/"))){
			Debug.Log("DeleteAllUserFiles Fail No Path");
			return false;
		}
		string[] filePaths = Directory.GetFiles(ResourcesLoadFromLocal.pathForDocumentsFile("User/"));
		try{
			foreach (string filePath in filePaths)
				File.Delete(filePath);
		}catch{
			Debug.LogError("DeleteAllUserFiles Error : ");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Enc(null) and Enc("") both give "", which Des returns unchanged, so a null saved value reads
	/// back as empty.
	/// </summary>
	public string Enc(string data)
	{
		data = EncriptString(data);
		return data;
	}

	public string Des(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		if(null != str && !str.Equals(string.Empty))
			str = DecriptString(str);
		return str;
	}

	/// <summary>
	/// The typed readers return 0 or false for an empty record and let Parse exceptions through for
	/// text of the wrong form.
	/// </summary>
	public byte Des_Byte(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		if(null != str && !str.Equals(string.Empty))
			return byte.Parse(DecriptString(str));
		return 0;
	}

	public long Des_Long(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		if(null != str && !str.Equals(string.Empty))
			return long.Parse(DecriptString(str));
		return 0;
	}

	public bool Des_Bool(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		if(null != str && !str.Equals(string.Empty))
			return bool.Parse(DecriptString(str));
		return false;
	}

	public int Des_Int(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		
		if(null != str && !str.Equals(string.Empty))
			return int.Parse(DecriptString(str));
		return 0;
	}

	public float Des_Float(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		
		if(null != str && !str.Equals(string.Empty))
			return float.Parse(DecriptString(str));
		return 0;
	}

	public double Des_Double(IFormatter vf, FileStream fs)
	{
		string str = (string)vf.Deserialize(fs);
		
		if(null != str && !str.Equals(string.Empty))
			return double.Parse(DecriptString(str));
		return 0;
	}
	
	/// <summary>
	/// Reverses EncriptString: Base64 goes back to bytes, the key byte is subtracted per position,
	/// and each result becomes one char. Example with key byte k: '1' (49) was stored as (49 + k)
	/// mod 256, and subtracting k restores 49 while 49 + k stays below 256. Since each byte maps to
	/// one char, text round-trips exactly only when every UTF-8 byte is below 128, as with digit
	/// strings.
	/// </summary>
	public static string DecriptString(string data){
		if(data.Equals(string.Empty))
			return string.Empty;
		
		byte[] b = System.Convert.FromBase64String(data);
        char[] c = new char[b.Length];
        for (int i = 0; i < b.Length; i++)
        {
            byte b1 = b[i];
            byte b2 = (byte)CRYPT_KEY[i % CRYPT_KEY.Length];
            c[i] = (char)(b1 - b2);
        }
        return new string(c);
	}
	
	/// <summary>
	/// Adds the cycled key byte to each UTF-8 byte, wrapping modulo 256, and Base64-encodes the
	/// result; null or empty input gives the empty string.
	/// </summary>
	public static string EncriptString(string data){
		if(null == data || data.Equals(string.Empty))
			return string.Empty;
		
		int c = System.Text.Encoding.UTF8.GetByteCount(data);
        byte[] b = System.Text.Encoding.UTF8.GetBytes(data);
        byte[] c1 = new byte[c];

        for (int i = 0; i < c; i++)
        {
            byte b1 = b[i];
            byte b2 = (byte)CRYPT_KEY[i % CRYPT_KEY.Length];
            c1[i] = (byte)(b1 + b2);
        }
        return System.Convert.ToBase64String(c1);
	}
}
