using UnityEngine;

/// <summary>
/// Passive car spawned by a city block; it knows the block that made it.
/// </summary>
public class aiPasiveCar : MonoBehaviour {
	public GenerationBlock generator;
}
