// Stand-in for the ad and promotion service (GBNHZshow): it shows no ads; each placement asked is kept
// and written with Debug.Log. There are no promotions to offer here, so LoadButtons turns the scene's
// promo buttons off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GBNHZshow
{
	internal static GBNHZshow instance;
	public static GBNHZshow Instance => instance ??= new GBNHZshow();
	public List<string> placements = new List<string>();

	public void Show(string placement)
	{
		placements.Add(placement);
		Debug.Log("Ad placement asked: " + placement);
	}

	public void LoadButtons()
	{
		GBNHZShowCarrier carrier = Object.FindObjectOfType<GBNHZShowCarrier>();
		foreach (GameObject button in carrier.youtubeButtons.Concat(carrier.crosspromoButtons).Concat(carrier.rewardButtons).Append(carrier.policyButton))
		{
			if (button != null) button.SetActive(false);
		}
	}
}
