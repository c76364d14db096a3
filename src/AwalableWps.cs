/*
 * Lists the waypoints a car may head to after this one.
 */
using UnityEngine;

public class AwalableWps : MonoBehaviour {
	public Transform[] nextPoints;
}
