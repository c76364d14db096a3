/*
 * A camera follower that keeps the target-to-camera offset captured in Awake. It either snaps to
 * that position or, with lerp set, eases toward it and back to the starting orthographic size.
 * Instance returns the first FollowIzometr found.
 */
using UnityEngine;

public class FollowIzometr : MonoBehaviour 
{

	private static FollowIzometr instance;

	
	public Transform target;
	public Vector3 follow;
	public Vector3 offset;

	public bool lerp;

	public float origOrthoSize;

	public static FollowIzometr Instance{
		get{
			if(instance == null){
				instance = FindObjectOfType<FollowIzometr>();
			}
			return instance;
		}
	}

	void Awake(){
		
		if(instance == null)
		{
			instance = this;
		}
		
		// The offset is target minus camera, so LateUpdate subtracts it from the target's position
		// to get the camera's place.
		offset = target.position - transform.position;
		origOrthoSize = Camera.main.orthographicSize;
	}

	void LateUpdate () 
	{
		follow = target.position - offset;
		if (!lerp) {
			transform.position = follow;
		} else {
			transform.position = Vector3.Lerp (transform.position, follow, Time.deltaTime);
			Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, origOrthoSize, Time.deltaTime*2);
		}
	}
}
