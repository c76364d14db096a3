/*
 * Each frame, shows every button in btns while at least one menu is active and hides them all
 * otherwise.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {
	public GameObject[] menu;
	public GameObject[] btns;
	bool anyMenuActive;
	int i;
	void Update () {
		anyMenuActive = false;
		foreach (GameObject mn in menu) {
			// Null menus are skipped, and an empty list hides every button.
			if (mn != null && mn.activeSelf)
				anyMenuActive = true;
		}
		foreach (GameObject btn in btns) {
			btn.SetActive(anyMenuActive);
		}
		
	}
}
