using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The puma: runs forward, turns by the "Horizontal" axis, leads the flock of cubs and ends the run
/// when its health runs out.
/// </summary>
public class playerController : MonoBehaviour {

	public static playerController Instance;

	public float maxHealth = 100;
	public float speed = 10;
	public float turnSpeed = 90;
	public int idModel;
	public List<Chick> chicksin;
	public float totalTime;

	private float health;
	private GameObject targetAttack;

	public int chicks{
		get{
			return chicksin.Count;
		}
	}

	/// <summary>
	/// Dropping from above 0 to 0 or below ends the run once.
	/// </summary>
	public float Health{
		get{
			return health;
		}
		set{
			bool wasAlive = health > 0;
			health = value;
			if (wasAlive && health <= 0) {
				GameController.Instance.Lose ();
			}
		}
	}

	/// <summary>
	/// The flock's target: setting it hands it to every cub.
	/// </summary>
	public GameObject TargetAttack{
		get{
			return targetAttack;
		}
		set{
			targetAttack = value;
			foreach (Chick chick in chicksin) {
				chick.TargetAttack = value;
			}
		}
	}

	void Awake () {
		Instance = this;
		health = maxHealth;
	}

	void Start () {
		// A new run: the resurrect reward is offered again.
		PlayerPrefs.SetInt ("resurected", 0);
	}

	void Update () {
		if (health <= 0) {
			return;
		}
		transform.rotation = transform.rotation * Quaternion.Euler (0, CrossPlatformInputManager.GetAxis ("Horizontal") * turnSpeed * Time.deltaTime, 0);
		Vector3 step = transform.forward * speed * Time.deltaTime;
		transform.position += step;
		GameController.Instance.levelStats.distance += step.magnitude * GameController.Instance.levelStats.worldScale;
		totalTime += Time.deltaTime;
	}

	public void Ressurect () {
		Health = maxHealth;
		PlayerPrefs.SetInt ("resurected", 1);
	}
}
