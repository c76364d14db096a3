using UnityEngine;

/// <summary>
/// Rescales button x positions by the screen aspect relative to the w:h design aspect.
/// </summary>
public class Resizer : MonoBehaviour {
	public float w = 4f;
	public float h = 3f;
	float k=1f;
	public GameObject[] btn;
	Vector3[] vbtn;
	float cw,ch;
	float ck;
	
	
	public void ResizeGUI () {
		k = w/h;
		cw = Screen.width;
		ch = Screen.height;
		ck = cw/ch;
		//-----------------------------------------------btn
		for (int i = 0; i<btn.Length; i++)
		{
			// Only x changes. A 16:9 screen against a 4:3 design multiplies x by 1.778/1.333 ≈
			// 1.33.
			btn[i].transform.position = new Vector3(vbtn[i].x*ck/k, vbtn[i].y, vbtn[i].z);
		}
	}
	
	public void Awake () {
		vbtn = new Vector3[btn.Length];	
		for (int i = 0; i<btn.Length; i++)
		{
			// Positions are cached once, so repeated resizes never compound.
			vbtn[i] = btn[i].transform.position;
		}	
		ResizeGUI();
	}	
	public void Update () {
		if (Input.GetKeyDown(KeyCode.U))
		ResizeGUI();
	}
}
