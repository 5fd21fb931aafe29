/*
 * A test driver that fills two tables with image rows. addCell adds a one-image row and
 * addWideCell a three-image row. Each hands the shared csDownloadManager to the row before queuing
 * downloads, so rows in both tables share one concurrency limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class csTableImageTest : MonoBehaviour {

	[SerializeField]
	private csTableItemManager _tableManager;

	[SerializeField]
	private csDownloadManager _downloadManager;

	[SerializeField]
	private csTableItemManager _tableManager02;

	private List<string> _downloadURLlist;

	private int _itemIndex;
	private int _itemIndex02;

	// Use this for initialization
	void Start () {
		_itemIndex = 0;
		_itemIndex02 = 0;

		initUrls();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void initUrls(){
		_downloadURLlist = new List<string>();
		string baseURL = "http://img.example/img/avatar_rank/";
		// Builds 499 URLs at indices 0 to 498, and i=1 gives ava0000001AR.png.
		for(int i = 1; i < 500; i++){
			_downloadURLlist.Add(baseURL + "ava" + i.ToString("0000000") + "AR.png");
		}
	}

	void OnGUI(){
	}

	private void OnAddTest(){
		for(int i = 0; i < 10; i++){
			addCell();
		}
	}

	private void OnWideAdd(){
		addWideCell();
	}

	private void addCell(){
		GameObject obj = _tableManager.addItemFromPrefab("table/SampleImageButtonItem",-1);

		csSampleImageItem sampleObj = obj.GetComponent<csSampleImageItem>();
		sampleObj.setDownloadmanager(_downloadManager);
		// The name follows the index: index 0 gives 0000001AC.png, paired with URL index 0.
		string fileName =  (_itemIndex + 1).ToString("0000000") + "AC.png";

		sampleObj.setLabel(fileName);
		sampleObj.setDownloadThumnail(_downloadURLlist[_itemIndex].ToString(),fileName);

		_itemIndex++;
	}

	private void addWideCell(){

		GameObject obj = _tableManager02.addItemFromPrefab("table/SampleWideImageItem",-1);

		csSampleWideItem sampleObj = obj.GetComponent<csSampleWideItem>();
		sampleObj.setDownloadmanager(_downloadManager);

		string fileName01;
		string fileName02;
		string fileName03;
		fileName01 =  (_itemIndex02 + 1).ToString("0000000") + "AC.png";
		fileName02 =  (_itemIndex02 + 2).ToString("0000000") + "AC.png";
		fileName03 =  (_itemIndex02 + 3).ToString("0000000") + "AC.png";
		
		sampleObj.setLabel(fileName01,fileName02,fileName03);
		sampleObj.setDownloadThumnail(
			_downloadURLlist[_itemIndex02].ToString(),fileName01,
			_downloadURLlist[_itemIndex02 + 1].ToString(),fileName02,
			_downloadURLlist[_itemIndex02 + 2].ToString(),fileName03);
		
		// Each wide row consumes three consecutive URLs, so the index must be at most 496 before a
		// call to keep index+2 inside the list.
		_itemIndex02 += 3;
	}
}
