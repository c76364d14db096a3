/*
 * A follower that grows through model stages on a timer and trails the player with a NavMeshAgent.
 * It chases and strikes whatever is assigned to TargetAttack. Start sets stage 0, registers with
 * playerController's chicksin list and reads damage and stage times from PlayerPrefs. Update runs
 * the attack cooldown and the stage timer, then steers the agent. OnTriggerStay deals the hits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class Chick : MonoBehaviour {

	public float speed = 15.0f;
	public float speedRandom = 3;
	public float ping = 0.3f;
	public float pingRandom = 0.1f;
	public float turnSpeed = 0.5f;
	public float turnSpeedRandom = 0.1f;
	/// <summary>
	/// Written by Update, which reuses it, so after each frame it holds the squared distance to the
	/// player.
	/// </summary>
	public float sqrDistance;
	public float sqrDistanceMax;

	private Transform player;
	private GameController gc;
	private Quaternion rot = new Quaternion ();
	private Vector3 direction;
	private Animator anim;
	private NavMeshAgent agent;

	public int stage;
	public int maxStage = 2;
	/// <summary>
	/// Only entries 0 and 1 are read, because the timer stops once Stage reaches maxStage.
	/// </summary>
	public float[] stageTime;
	public float currentStageTime;

	public float[] attackDamage;
	public float attackTime = 3;
	private string condition;
	public GameObject targetAttack;

	public GameObject[] firstStage;
	public GameObject[] secondStage;
	public GameObject[] thirdStage;

	private float currentAttackTime;
	public bool isAttack;
	public bool alreadyAttack;

	private int currentModel;

	/// <summary>
	/// Clamps only the upper end, hides every model in all three arrays, then shows the one at the
	/// player's idModel index and points anim at its Animator, which Update, OnTriggerStay and
	/// Start all rely on.
	/// </summary>
	public int Stage{
		get{
			return stage;
		}
		set{
			stage = value;
			if (stage > maxStage) {
				stage = maxStage;
			}
			foreach(GameObject g in firstStage){ g.SetActive(false);}
			foreach(GameObject g in secondStage){ g.SetActive(false);}
			foreach(GameObject g in thirdStage){ g.SetActive(false);}
			int current = FindObjectOfType<playerController>().idModel;
			switch (stage) {
			case 0:
				firstStage [current].SetActive (true);
				anim = firstStage [current].GetComponent<Animator> ();
				break;
			case 1:
				secondStage [current].SetActive (true);
				anim = secondStage [current].GetComponent<Animator> ();
				break;
			case 2:
				thirdStage [current].SetActive (true);
				anim = thirdStage [current].GetComponent<Animator> ();
				break;
			}
		}
	}

	public string Condition{
		get{
			return condition;
		}
		set{
			condition = value;
		}
	}

	/// <summary>
	/// A non-null target arms the attack and clears alreadyAttack, so the first touch can strike at
	/// once; null disarms it.
	/// </summary>
	public GameObject TargetAttack{
		get{
			return targetAttack;
		}
		set {
			targetAttack = value;
			if (targetAttack != null) {
				isAttack = true;
				alreadyAttack = false;
			} else {
				isAttack = false;
			}

		}
	}

	/// <summary>
	/// Jitters each instance's tuning, so with the defaults speed lands between 12 and 18.
	/// </summary>
	void Awake()
	{
		speed += Random.Range(-speedRandom, speedRandom);
		ping += Random.Range(-pingRandom, pingRandom);
		turnSpeed += Random.Range(-turnSpeedRandom, turnSpeedRandom);
	}

	void Start () 
	{
		currentModel = FindObjectOfType<playerController> ().idModel;
		// Must run before the Summon trigger at the end of Start, because it assigns anim.
		Stage = 0;
		Condition = "Idle";
		gc = GameController.Instance;
		player = gc.pl.transform;

		playerController.Instance.chicksin.Add (this);

		agent = GetComponent<NavMeshAgent> ();
		agent.Resume ();
		agent.SetDestination (player.transform.position);

		// Without the stored key, damage per stage is 4, 6 and 8; with a stored value v it is 2+v,
		// 3+v and 4+v.
		attackDamage [0] = !PlayerPrefs.HasKey ("ItemValue1") ? 4f : 2 + PlayerPrefs.GetFloat ("ItemValue1");
		attackDamage [1] = !PlayerPrefs.HasKey ("ItemValue1") ? 6f : 3 + PlayerPrefs.GetFloat ("ItemValue1");
		attackDamage [2] = !PlayerPrefs.HasKey ("ItemValue1") ? 8f : 4 + PlayerPrefs.GetFloat ("ItemValue1");

		// Both growth stages share one duration, 30 seconds unless a value is stored.
		stageTime [0] = !PlayerPrefs.HasKey ("ItemValue3") ? 30f : PlayerPrefs.GetFloat ("ItemValue3");
		stageTime [1] = stageTime [0];
		currentStageTime = stageTime [Stage];

		anim.SetTrigger ("Summon");
	}

	void Update(){
		// alreadyAttack is cleared only after attackTime seconds have counted down, which limits
		// OnTriggerStay to one hit per cooldown.
		if (isAttack) {
			currentAttackTime -= Time.deltaTime;
			if (currentAttackTime <= 0) {
				currentAttackTime = 0;
				alreadyAttack = false;
			}
		}

		if (currentStageTime > 0) {
			currentStageTime -= Time.deltaTime;
			if (currentStageTime <= 0) {
				Stage++;
				// Reaching maxStage sets the timer to 0, so the outer check stops further growth;
				// with maxStage 2 that is 30 s at stage 0, 30 s at stage 1, then stage 2 for good.
				if (Stage != maxStage) {
					currentStageTime = stageTime [Stage];
				} else {
					currentStageTime = 0;
				}
			}
		}

		if (TargetAttack != null) {
			sqrDistance = (transform.position - TargetAttack.transform.position).sqrMagnitude;
			// Compares squared lengths, so the chick halts within 1 unit of the target.
			if (sqrDistance > 1f) {
				anim.SetFloat ("Speed", agent.velocity.magnitude);
				agent.Resume ();
				agent.SetDestination (TargetAttack.transform.position);
			} else {
				agent.velocity = Vector3.zero;
				agent.Stop ();
			}
			
			sqrDistance = (transform.position - player.position).sqrMagnitude;
			// A target is dropped once the player is more than about 3.87 units away, the square
			// root of 15.
			if (sqrDistance > 15f) {
				TargetAttack = null;
			}

		} else {
			sqrDistance = (transform.position - player.position).sqrMagnitude;
			// Stops following within about 1.58 units of the player, the square root of 2.5.
			if (sqrDistance > 2.5f) {
				anim.SetFloat ("Speed", agent.velocity.magnitude);
				agent.Resume ();
				agent.SetDestination (player.transform.position);
			} else {
				anim.SetFloat ("Speed", 0);
				agent.velocity = Vector3.zero;
				agent.Stop ();
			}

		}

	}

	void OnTriggerStay(Collider coll)
	{
		
		if(coll.gameObject == TargetAttack && isAttack && !alreadyAttack){
			alreadyAttack = true;
			currentAttackTime = attackTime;

			anim.SetTrigger("Attack");
			// Damage is indexed by the current stage.
			coll.gameObject.GetComponent<aiChaser> ().Health -= attackDamage[stage];
			// Once a hit leaves the aiChaser component disabled, the player's target is cleared as
			// well.
			if(!coll.gameObject.GetComponent<aiChaser>().enabled){
				playerController.Instance.TargetAttack = null;
			}
		}
	}
	
	/// <summary>
	/// While the player's Health is above zero, refreshes direction toward the player every ping
	/// seconds. After that it picks a point up to 100 units off on each axis and heads there while
	/// Health stays at or below zero, then restarts itself.
	/// </summary>
	IEnumerator SetRotation () 
	{
		while(playerController.Instance.Health > 0) {
			direction = player.position - transform.position;
			direction.y = 0;

			yield return new WaitForSeconds(ping);
		}
		if(anim != null){
		}
		Vector3 randomPoint = new Vector3(Random.Range(-100.0f,100.0f) + player.position.x, 0, Random.Range(-100.0f,100.0f) + player.position.z);
		while(playerController.Instance.Health <= 0) {
			direction = randomPoint - transform.position;

			yield return new WaitForSeconds(ping);
		}
		StartCoroutine(SetRotation());
	}
}
