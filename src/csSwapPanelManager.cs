/*
 * Keeps one main panel and several sub-panels: ShowPanel hides the main panel and shows the
 * indexed sub-panel, and each sub-panel's back event shows the main panel again.
 */
using UnityEngine;
using System;

public class csSwapPanelManager : MonoBehaviour {
	
	[SerializeField]
	private GameObject objMainPanel;
	
	[SerializeField]
	private GameObject[] objPanels;
	
	void Start () {
	
		foreach(GameObject o in objPanels)
		{
			csSwapPanel oPanel = o.GetComponent<csSwapPanel>();
			oPanel.evBack += 
				delegate
				{
					objMainPanel.GetComponent<csSwapPanel>().ShowPanel();
				};
		}
	}
	
	void Update () {
	
	}
	
	public void ShowPanel(string param)
	{
		if(String.IsNullOrEmpty(param)) return;
		
		// param must be a decimal index such as "1"; int.Parse throws on other text.
		int n = int.Parse(param);
		
		if(n >= objPanels.Length) return;
		
		objMainPanel.GetComponent<csSwapPanel>().HidePanel();
		
		objPanels[n].GetComponent<csSwapPanel>().ShowPanel();
	}
}
