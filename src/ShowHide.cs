using UnityEngine;

public class ShowHide : MonoBehaviour {
	public GameObject[] menu;
	public GameObject[] btns;
	bool b;
	int i;
	void Update () {
		// Buttons show while at least one menu is active. Null menu entries count as inactive.
		b = false;
		foreach (GameObject mn in menu) {
			if (mn != null && mn.activeSelf)
				b = true;
		}
		foreach (GameObject btn in btns) {
			btn.SetActive(b);
		}
		
	}
}
