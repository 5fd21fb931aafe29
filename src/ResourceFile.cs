/*
 * Represents one downloadable resource archive as a scene object. Its fields are filled from a
 * JSON list, a JSON record or a saved log line. StartDownload fetches file_url and writes the
 * bytes to a documents file named by the comment field, then sets the status to AwaitingUnzip.
 * StartUnzip, called separately, extracts that archive into the documents folder, deletes it and
 * sets the status to UpToDate. SaveString writes the semicolon format that the log-line Init reads
 * back.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using lib;
using ICSharpCode.SharpZipLib.Zip;
using PRIMITIVEARRAY_TAG = System.Collections.Generic.List<byte[]>;

public class ResourceFile : MonoBehaviour {

	public delegate void OnStartUnzip();
	public event OnStartUnzip evStartUnzip;

	public delegate void OnFinishUnzip();
	public event OnFinishUnzip evFinishUnzip;

	public const string kResourceLogFileNameStr = "Resource.log";
	public const string kLastVersionCountStr = "last_version_cnt";
	public const string kLastResourceCountStr = "lastResourceCount";
	private const string kLastVersionStr = "last_version";
	private const string kLastResourceStr = "lastResource";

	[SerializeField] int res_id;
	[SerializeField] string res_name;
	[SerializeField] int res_version;
	[SerializeField] string file_url;
	[SerializeField] int file_size;
	[SerializeField] string comment;
	
	WWW www;
	[SerializeField] ResourceStatus status;

	string resourceLogFileNameStr;

	public bool isEvStartUnzipNull() {
		return evStartUnzip == null;
	}
	public bool isEvFinishUnzipNull() {
		return evFinishUnzip == null;
	}

	public int Res_version { get { return res_version; } }
	public string Res_name {get { return res_name; } }
	public ResourceStatus Status { get { return status; } set { status = value; } }
	public int FileSize { get { return file_size; } }

	public enum ResourceStatus {
		Unknown,
		OutOfDate,
		Waiting,
		Downloading,
		AwaitingUnzip,
		Unzipping,
		WaitOther,
		UpToDate,
	}

	/// <summary>
	/// Reads entry index of the res_data last_version array. file_url and comment stay empty until
	/// GetDownloadInfo fills them.
	/// </summary>
	public void Init(JSONObject jso, int index, bool download, string resourceLogFileNameStr){
		this.resourceLogFileNameStr = resourceLogFileNameStr;

		res_id = jsoUtil.jsoIntRead(jso, "res_data", kLastVersionStr, index, "res_id");
		res_name = jsoUtil.jsoStringRead(jso, "res_data", kLastVersionStr, index, "res_name");
		res_version = jsoUtil.jsoIntRead(jso, "res_data", kLastVersionStr, index, "last_res_version");
		file_size = jsoUtil.jsoIntRead(jso, "res_data", kLastVersionStr, index, "file_size");
		file_url = string.Empty;
		comment = string.Empty;
		gameObject.name = res_name;
	}

	public void Init(JSONObject jso, bool download, string resourceLogFileNameStr){
		this.resourceLogFileNameStr = resourceLogFileNameStr;

		res_id = 0;
		res_name = jsoUtil.jsoStringRead(jso, "res_data", "res_name");
		res_version = jsoUtil.jsoIntRead(jso, "res_data", "res_version");

		file_size = jsoUtil.jsoIntRead(jso, "res_data", "file_size");
		file_url = jsoUtil.jsoStringRead(jso, "res_data", "file_url");
		comment = jsoUtil.jsoStringRead(jso, "res_data", "comment");
		gameObject.name = res_name;
	}

	/// <summary>
	/// Fields 0 to 4 are fixed, and every later field is joined back with ';' into comment. This
	/// keeps semicolons inside the comment, so "1;a;3;u;100;x;y" gives the comment "x;y". data[5]
	/// is always read, so the entry needs at least six fields, which SaveString always writes.
	/// </summary>
	public void Init(string resourceLogFileEntry, string resourceLogFileNameStr){
		this.resourceLogFileNameStr = resourceLogFileNameStr;
		string[] data = resourceLogFileEntry.Split(new char[]{';'});

		res_id = int.Parse(data[0]);
		res_name = data[1];
		res_version = int.Parse(data[2]);
		file_url = data[3];
		
		file_size = int.Parse(data[4]);
		int idx = 5;
		comment = string.Empty;
		for(; idx < data.Length-1; idx++) { comment += data[idx] + ';'; }
		comment += data[idx];

		gameObject.name = res_name;
	}

	public float Progress() {
		if (www == null) { return 0f; }
		return www.progress;
	}

	/// <summary>
	/// Estimated bytes received so far. Example: a file_size of 2000 at progress 0.25 gives 500.
	/// </summary>
	public float FinishDownloadSize() {
		return file_size * Progress();
	}

	public string SaveString() {
		return res_id.ToString() + ';'
			+ res_name + ';'
			+ res_version.ToString() + ';'
			+ file_url + ';'
			+ file_size.ToString() + ';'
			+ comment;
	}

	/// <summary>
	/// Finds the lastResource entry with the same name by linear search. If no name matches, the
	/// loop ends with idx equal to cnt, and that index is read.
	/// </summary>
	public void GetDownloadInfo(JSONObject jso, string res_name) {
		int cnt = jsoUtil.jsoIntRead(jso, "res_data", kLastResourceCountStr);
		int idx;

		for (idx = 0; idx < cnt; idx++)
		{
			if(res_name == jsoUtil.jsoStringRead(jso, "res_data", kLastResourceStr, idx, "res_name")){break;}
		}

		file_url = jsoUtil.jsoStringRead(jso, "res_data", kLastResourceStr, idx, "file_url");
		comment = jsoUtil.jsoStringRead(jso, "res_data", kLastResourceStr, idx, "comment");
	}

	public void StartDownload() {
		StartCoroutine(Download());
	}
	public void StartUnzip() {
		status = ResourceStatus.Unzipping;
		StartCoroutine(Unzip());
	}

	/// <summary>
	/// Waits until the WWW request completes before saving, so save sees either an error or the
	/// full body.
	/// </summary>
	IEnumerator Download() {
		MyDebug.Log(res_name + " dl started");
		MyDebug.Log(file_url + " dl file_url");
		status = ResourceStatus.Downloading;

		www = new WWW(file_url);
		yield return www;

		save(www);
		MyDebug.Log(res_name + " saved");
	}

	/// <summary>
	/// evStartUnzip fires once before the first entry, and evFinishUnzip fires at the start of each
	/// entry. Entries whose resolved path falls outside the output folder are skipped. Directories
	/// are created. Files are copied in 2048-byte chunks until Read returns 0, with one frame of
	/// delay per file.
	/// </summary>
	IEnumerator Unzip() {
		#region From File

		string unzipFileName = ResourcesLoadFromLocal.pathForDocumentsFile(comment);
		string outFileName = ResourcesLoadFromLocal.pathForDocumentsFile(res_name);
		string outPath = ResourcesLoadFromLocal.pathForDocumentsFile(string.Empty);

		if (!Directory.Exists(outPath)) { Directory.CreateDirectory(outPath); }
		using ( ZipInputStream s = new ZipInputStream( File.OpenRead(unzipFileName) ) ) {

			if(evStartUnzip != null) { evStartUnzip(); }
			ZipEntry theEntry;
			while ((theEntry = s.GetNextEntry()) != null) {  //압축되어 있는 파일, 폴더 리스트를 읽어옴

				if(evFinishUnzip != null) { evFinishUnzip(); }

				outFileName = Path.Combine(outPath, theEntry.Name);
				if (!IsWithinFolder(outPath, outFileName)) { continue; }
				if (theEntry.IsDirectory) { Directory.CreateDirectory(outFileName); continue; }
				Directory.CreateDirectory(Path.GetDirectoryName(outFileName));

				FileStream str = File.Open(outFileName, FileMode.Create, FileAccess.ReadWrite);		  //파일이나 폴더를 압축을 푸는 위치에 생성
				int size = 2048;
				byte[] data = new byte[size];
				while(true) {
					// 루프에서 빠져나가는 경우: Zip 파일에 더이상 읽을 것이 없는 경우.
					size = s.Read(data, 0, data.Length);	  //Zip 파일에서 압축푼 파일 데이터를 한 묶음으로 읽음
					if (size > 0) {                           // 파일 내용, 폴더는 아무 내용도 없어 size=0임.
						str.Write(data, 0, size);		  //읽은 파일 데이터를 생성한 파일에 한 묶음으로 씀
					}else{
						break;
					}
				}

				// 한프레임 지연.
				yield return 0;

				// Need Close!
				str.Close();
			}
			// Need Close!
			s.Close();

		}

		removeFile();

		status = ResourceStatus.UpToDate;

		#endregion From File
	}

	/// <summary>
	/// Appending a separator stops a sibling such as "docs2" from matching the prefix "docs". An
	/// empty folder resolves to the current directory.
	/// </summary>
	private static bool IsWithinFolder(string folder, string filePath) {
		string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
		if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
			baseFull += Path.DirectorySeparatorChar;
		}
		string full = Path.GetFullPath(filePath);
		return full.StartsWith(baseFull, StringComparison.Ordinal);
	}

	/// <summary>
	/// Appends this resource's SaveString as one line of the log file, in the format the string
	/// Init parses.
	/// </summary>
	void saveAddResourceListToLogFile() {
		StreamWriter sw = null;
		string tmpPath = resourceLogFileNameStr;
		try{
			sw = new StreamWriter (tmpPath , true);
			sw.WriteLine (SaveString ());
		}finally{
			if(sw != null){
				sw.Close();
				sw.Dispose();
			}
		}
	}

	/// <summary>
	/// On a WWW error nothing is written and a new download coroutine starts, so the status stays
	/// Downloading. Otherwise the body is written to the archive path that Unzip later opens.
	/// </summary>
	void save(WWW www) {
		if (!string.IsNullOrEmpty(www.error)) {
			MyDebug.Log("file save error");
			StartDownload();return;  //Error! Try again
		}
		string tmpPath = ResourcesLoadFromLocal.pathForDocumentsFile(comment);
		string outFile = ResourcesLoadFromLocal.pathForDocumentsFile("");

		if (!Directory.Exists(outFile)) { Directory.CreateDirectory(outFile); }
		
		FileStream str = File.Open(tmpPath, FileMode.Create, FileAccess.Write);
		BinaryWriter br = new BinaryWriter(str);
		br.Write(www.bytes);
		br.Close();str.Close();str.Dispose();
		status = ResourceStatus.AwaitingUnzip;
	}

	/// <summary>
	/// Deletes the downloaded archive named by comment once extraction has finished.
	/// </summary>
	void removeFile() {
		string tmpPath = ResourcesLoadFromLocal.pathForDocumentsFile(comment);
		csAssistFunc.DeleteFile(tmpPath);
	}
}
