/*
 * Builds the ranking screen by creating csRankingMain under the MainPanel-tagged object and
 * passing this scene to its Init; OnPrevView leaves through the base OnBack.
 */
using UnityEngine;

public class csRanking : csSceneBase
{
	public enum InitType
	{
		None
	}
	
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
	
		csSceneSwapData data;
		
		if (GM.CheckSwapData<csSceneSwapData>() != null)
		{
			data = GM.CheckSwapData<csSceneSwapData>();
		}

		{
			GameObject prefab = csRankingMain.getObjectFromPrefab( GameObject.FindGameObjectWithTag ("MainPanel") );

			csRankingMain control = prefab.GetComponent< csRankingMain >();
			control.Init ( this );
		}
	}

	void OnDestroy()
	{
	}

	public void OnPrevView()
	{
		base.OnBack();
	}
}
