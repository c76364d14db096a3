/*
 * Holds groups of button objects and, in Start, calls GBNHZshow.Instance.LoadButtons.
 */
using UnityEngine;

public class GBNHZShowCarrier : MonoBehaviour {

	public GameObject[] youtubeButtons;
	public GameObject[] crosspromoButtons;
	public GameObject[] rewardButtons;
	public GameObject policyButton;

	void Start () {
		GBNHZshow.Instance.LoadButtons ();
	}
}
