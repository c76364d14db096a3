/*
 * Moves buttons sideways in proportion to the screen's width-to-height ratio against a w:h design
 * ratio. Original positions are cached once in Awake, and every resize scales from those cached
 * positions.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {
	public float w = 4f;
	public float h = 3f;
	float designAspect=1f;
	public GameObject[] btn;
	Vector3[] btnPositions;
	float screenWidth,screenHeight;
	float screenAspect;
	
	
	public void ResizeGUI () {
		designAspect = w/h;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenAspect = screenWidth/screenHeight;
		//-----------------------------------------------btn
		for (int i = 0; i<btn.Length; i++)
		{
			// Only x is scaled. For example, with 4:3 design (1.333) on a 1920×1080 screen
			// (1.778), x grows by 1.333. Scaling always starts from the cached positions, so
			// repeat calls do not compound.
			btn[i].transform.position = new Vector3(btnPositions[i].x*screenAspect/designAspect, btnPositions[i].y, btnPositions[i].z);
		}
	}
	
	public void Awake () {
		btnPositions = new Vector3[btn.Length];	
		for (int i = 0; i<btn.Length; i++)
		{
			btnPositions[i] = btn[i].transform.position;
		}	
		ResizeGUI();
	}	
	public void Update () {
		// Pressing U reapplies the layout, for instance after a resolution change.
		if (Input.GetKeyDown(KeyCode.U))
		ResizeGUI();
	}
}
