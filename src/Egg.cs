/*
 * An egg that fills a progress bar while the player stands in its trigger. Advancing at 20 per
 * second, it reaches the 100 maximum after 5 seconds of contact, spawns chickPrefab in its place
 * and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Egg : MonoBehaviour {

	public float progress;
	public float maxProgress = 100;
	public float speed;

	public Image progressBar;

	public GameObject chickPrefab;

	public float Progress{
		get{
			return progress;
		}
		set{
			progress = value;
			progressBar.fillAmount = progress / maxProgress;
			if (progress >= maxProgress) {
				Instantiate (chickPrefab, transform.position, Quaternion.identity);
				Destroy (gameObject);
				// Destroy takes effect at the end of the frame, so disabling stops further trigger
				// calls from adding progress again.
				enabled = false;
			}
		}
	}

	void Start () {
		Progress = 0;
		speed = 20;
	}

	void OnTriggerStay(Collider col)
	{
		if (col.gameObject.CompareTag ("Player") && enabled && col.ToString() == "player (UnityEngine.CharacterController)") {
			Progress += Time.deltaTime * speed;
		}
	}
}
