using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Police bot: drives at the player when it comes near, becomes the flock's target and, when its
/// health runs out, gives up the chase and counts as a chaser taken down.
/// </summary>
public class aiChaser : MonoBehaviour {

	public float maxHealth = 20;

	private float health;
	private NavMeshAgent agent;

	public float Health{
		get{
			return health;
		}
		set{
			health = value;
			if (health <= 0 && enabled) {
				// Disabled is read as dead by the cubs.
				enabled = false;
				GameController.Instance.levelStats.chasers++;
			}
		}
	}

	void Awake () {
		health = maxHealth;
		agent = GetComponent<NavMeshAgent> ();
	}

	void Update () {
		playerController pl = playerController.Instance;
		if ((pl.transform.position - transform.position).magnitude < GameController.Instance.levelStats.policeChaseDistance) {
			agent.SetDestination (pl.transform.position);
			if (pl.TargetAttack == null) {
				pl.TargetAttack = gameObject;
			}
		}
	}
}
