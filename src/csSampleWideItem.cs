/*
 * A table row that shows three labels and fetches three thumbnails through the shared download
 * manager. setDownloadThumnail stores each URL and file name, then queues each non-null URL, sized
 * by the thumbnail's scale. Each slot names finishedDownloadImage01, 02 or 03 as its receiver,
 * which the manager calls through SendMessage. Hiding the row stops its pending downloads by file
 * name and clears the textures, and showing it queues the stored values again. setDownloadmanager
 * must be called before either path runs.
 */
using UnityEngine;

public class csSampleWideItem : csTableItemBase {

	[SerializeField]
	private UILabel _label01;

	[SerializeField]
	private UILabel _label02;

	[SerializeField]
	private UILabel _label03;

	[SerializeField]
	private UITexture _thumnail01;

	[SerializeField]
	private UITexture _thumnail02;

	[SerializeField]
	private UITexture _thumnail03;

	/// <summary>
	/// Kept so setChildOnActive can queue the same downloads again after the row was hidden.
	/// </summary>
	private string _thumnailURL01;
	private string _thumnailURL02;
	private string _thumnailURL03;

	private string _thumnailFileName01;
	private string _thumnailFileName02;
	private string _thumnailFileName03;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	
	}

	public void setLabel(string str1,string str2,string str3){
		_label01.text = str1;
		_label02.text = str2;
		_label03.text = str3;
	}

	public void setDownloadThumnail(
		string url1,
		string filename1,
		string url2,
		string filename2,
		string url3,
		string filename3){

		_thumnailURL01 = url1;
		_thumnailFileName01 = filename1;
		// A null URL queues nothing for that slot, but its stored values are still replaced.
		if(url1 != null){
			_downloadManager.addDownloadTexture(url1,filename1
			                                    ,(int)_thumnail01.transform.localScale.x,(int)_thumnail01.transform.localScale.y
			                                    ,this.gameObject,"finishedDownloadImage01");
		}

		_thumnailURL02 = url2;
		_thumnailFileName02 = filename2;
		if(url2 != null){
			_downloadManager.addDownloadTexture(url2,filename2
			                                    ,(int)_thumnail02.transform.localScale.x,(int)_thumnail02.transform.localScale.y
			                                    ,this.gameObject,"finishedDownloadImage02");
		}
		_thumnailURL03 = url3;
		_thumnailFileName03 = filename3;
		if(url3 != null){
			_downloadManager.addDownloadTexture(url3,filename3
			                                    ,(int)_thumnail03.transform.localScale.x,(int)_thumnail03.transform.localScale.y
			                                    ,this.gameObject,"finishedDownloadImage03");
		}
	}

	protected override void setChildNonActive(){
		// Each call stops at most one matching downloader. One that already finished has left the
		// queue and is not matched.
		_downloadManager.stopDownloadTexture(_thumnailFileName01);
		_downloadManager.stopDownloadTexture(_thumnailFileName02);
		_downloadManager.stopDownloadTexture(_thumnailFileName03);
		_thumnail01.mainTexture = null;
		_thumnail02.mainTexture = null;
		_thumnail03.mainTexture = null;
	}

	protected override void setChildOnActive(){
		setDownloadThumnail(
			_thumnailURL01,
			_thumnailFileName01,
			_thumnailURL02,
			_thumnailFileName02,
			_thumnailURL03,
			_thumnailFileName03);
	}

	/// <summary>
	/// Reached only by name through SendMessage, so renaming this method requires changing the
	/// string passed in setDownloadThumnail.
	/// </summary>
	private void finishedDownloadImage01(csDownloadObject downloadObj){
		if(downloadObj.texture == null){
			_thumnail01.mainTexture = null;
		}else{
			_thumnail01.mainTexture = downloadObj.texture;
		}
	}
	private void finishedDownloadImage02(csDownloadObject downloadObj){
		if(downloadObj.texture == null){
			_thumnail02.mainTexture = null;
		}else{
			_thumnail02.mainTexture = downloadObj.texture;
		}
	}
	private void finishedDownloadImage03(csDownloadObject downloadObj){
		if(downloadObj.texture == null){
			_thumnail03.mainTexture = null;
		}else{
			_thumnail03.mainTexture = downloadObj.texture;
		}
	}
}
