/*
 * Flies an enemy helicopter at the player. On spawn it turns level toward the player, and it fires
 * a rocket each time attackTimer runs out. Within 50 units it keeps turning toward the player;
 * farther out it flies straight. It removes itself past 200 units, or 1.5 s after leaving every
 * camera's view.
 */
using UnityEngine;

public class AiHelicopter : MonoBehaviour {
	int speed;
	public float distance;
	public float attackReload;
	public float attackTimer;
	
	Transform player;
	
	public GameObject rocket;	 
	GameController gc;
	
	void Start () {
		gc = GameController.Instance;
		// Starting from a full reload means the first rocket comes attackReload seconds after
		// spawn.
		attackTimer = attackReload;
		
		player = gc.pl.transform;
	    Vector3 forward = player.position;
	    // Taking the target height from the helicopter keeps the turn to yaw only, with no pitch.
	    forward.y = transform.position.y;
	    transform.rotation = Quaternion.LookRotation(forward - transform.position);
	}
	
	void Update () {
		attackTimer -= Time.deltaTime;	
		if(attackTimer <= 0){
			// Shot resets attackTimer, so there is one rocket per reload period.
			Shot();
		}

	    float dist = Vector3.Distance(transform.position, player.position);
		if(dist > 200){
			Destroy(gameObject);
		}
		else if(dist < 50) {
		    Vector3 forward = player.position;
		    forward.y = transform.position.y;
	    	Quaternion nextPoint = Quaternion.LookRotation(forward - transform.position);
	    	// The slerp fraction is 0.5 × frame time, so at 60 fps each frame closes about 0.8% of
	    	// the remaining turn.
	    	transform.rotation = Quaternion.Slerp(transform.rotation, nextPoint, 0.5f * Time.deltaTime);
	
			transform.position += transform.forward * Time.deltaTime * 65;			
		}
		else {	
			transform.position += transform.forward * Time.deltaTime * 70;
		}
	    
		
	}
	
	public void Shot(){
		gc.soundSouce.PlayOneShot(gc.soundClip[2],0.5f);
		attackTimer = attackReload;
		GameObject Rocket = Instantiate(rocket, transform.position, transform.rotation);
		// The rocket aims at the player's position at firing time and is removed 2 s later.
		Rocket.transform.LookAt(player.position);	
		Destroy(Rocket, 2f);
	}
	void OnBecameInvisible(){
		Destroy(gameObject,1.5f);
	}
}
