/*
 * Stores a small binary record of two values per name in the documents folder as <name>.bytes, and
 * can remove a documents subfolder with its files. SaveData writes both values as length-prefixed
 * strings with BinaryWriter.Write(string). ReadData reads them back in the same order and parses
 * each one as an int, so the version text given to SaveData must be an integer or ReadData will
 * report false.
 */
using UnityEngine;
using System.IO;

public class FileIO 
{

	/// save
	static public bool SaveData(string file_name, string fileVer, int fileSize)
	{
		FileStream stream = null;
		BinaryWriter writer  = null;

		string path = ResourcesLoadFromLocal.pathForDocumentsFile(file_name + ".bytes");

		// 파일 스트림을 연다.
		try
		{
			// FileMode.Create truncates any existing file, so each save replaces both values.
			stream = new FileStream(path, 
			                        FileMode.Create,
			                        FileAccess.ReadWrite);

			// Binary로 저장키 위해 필요
			writer = new BinaryWriter(stream);
			// 저장 데이터 입력
			
			writer.Write(fileVer);
			// The size is stored as text rather than as a raw int, matching ReadData's ReadString
			// followed by int.Parse.
			writer.Write(fileSize.ToString());
			writer.Flush();
			
			// 스트림 닫기
			if(stream != null) {
				stream.Close();
				stream = null;
			}
		}
		catch
		{
			// 스트림 닫기
			if(stream != null) {
				stream.Close();
				stream = null;
			}
			
			// Any failure while opening or writing ends here with false.
			return false;
		}
		finally
		{
		}

		return true;
	}

	/// read
	static public bool ReadData(string file_name, out int fileVer, out int fileSize)
	{
		string path = ResourcesLoadFromLocal.pathForDocumentsFile(file_name + ".bytes");

		// 저장파일이 없으면 아무일도 하지 않는다.
		// 이 경우는 첫 실행 때 발생한다.
		if (!File.Exists(path))
		{
			// On every false return both out values are set to 0.
			fileVer = 0;
			fileSize = 0;
			
			return false;
		}
		
		FileStream stream;
		try
		{
			stream = new FileStream(path, 
			                        FileMode.Open,
			                        FileAccess.Read);
		}
		catch
		{
			fileVer = 0;
			fileSize = 0;
			
			return false;
		}
		
		try
		{
			BinaryReader reader = new BinaryReader(stream);
			// Example: a file saved with "3" and 2048 yields 3 and 2048, while a non-numeric
			// version makes int.Parse throw and the method return false.
			fileVer = int.Parse( reader.ReadString() );
			fileSize = int.Parse( reader.ReadString() );
		}
		catch
		{
			// 스트림 닫기
			if(stream != null) {
				stream.Close();
				stream = null;
			}
			
			fileVer = 0;
			fileSize = 0;
			
			return false;
		}
		
		if(stream != null) {
			stream.Close();
			stream = null;
		}
		
		return true;
	}
	
	static public void DeletFilesInDirectory(string strDirectoryName)
	{
		string path = ResourcesLoadFromLocal.pathForDocumentsFile(strDirectoryName);
		
		DirectoryInfo dr = null;
		try
		{
			dr= new DirectoryInfo(path);
			
			if(dr.Exists)
			{
				// Files are deleted one by one before the recursive Delete(true), which also
				// removes subfolders and their contents.
				FileInfo[] fileInfo = dr.GetFiles();
				
				foreach(FileInfo file in fileInfo)
				{
					file.Delete();
				}
				
				dr.Delete(true);
			}
		}
		catch
		{
			if(dr != null)
			{
				// After any failure the folder is deleted recursively once more, and an exception
				// thrown here reaches the caller.
				dr.Delete(true);
			}
		}
	}
}
