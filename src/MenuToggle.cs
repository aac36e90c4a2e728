using System;
using UnityEngine;

/// <summary>
/// Shop panel switch: CoinsActivate hides every panel in OtherPanels and shows CoinsPanel.
/// </summary>
[Serializable]
public class MenuToggle : MonoBehaviour
{
	public GameObject CoinsPanel;

	public GameObject[] OtherPanels;

	public virtual void CoinsActivate()
	{
		for (int i = 0; i < OtherPanels.Length; i++)
		{
			OtherPanels[i].SetActive(false);
		}
		CoinsPanel.SetActive(true);
	}
}
