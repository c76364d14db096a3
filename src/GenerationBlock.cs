/*
 * A city tile for endless generation. On Start it turns to a random right angle, sometimes adds a
 * bot car, and starts two coroutines: one adds passive cars while spawnedCars is below the level's
 * maxCars, the other destroys the tile's parent once the player is over 400 units away. When the
 * player first enters its trigger, it fills the eight surrounding 130-unit slots that are still
 * empty.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class GenerationBlock : MonoBehaviour 
{
	private bool neighboursFilled;
	public Transform[] carSpawnPos;
	public GameObject[] carPasive;
	public GameObject[] carBot;
	public GameObject[] Blocks;


	public int spawnedCars;


	void Start () 
	{
		transform.eulerAngles = new Vector3 (0, 90 * Random.Range (0, 4), 0);

		// There is a 15% chance of one bot car at a random spawn point.
		if (Random.value < 0.15f) {
			if(carBot.Length > 0)
			{
				Instantiate(carBot[Random.Range(0, carBot.Length)], carSpawnPos[Random.Range(0, carSpawnPos.Length)].position, Quaternion.identity);
			}
		}
		StartCoroutine (SpawnCars ());
		StartCoroutine (CheckDestroy ());
	}

	IEnumerator CheckDestroy()
	{
		while (true) {

			float distance = (transform.position - playerController.Instance.transform.position).magnitude;
			if (distance > 400) {
				Destroy (transform.parent.gameObject);
			}

			// Distance is checked only every 7 seconds.
			yield return new WaitForSeconds (7);
		}
	}
	

	IEnumerator SpawnCars()
	{
		while(true){

			if (GameController.Instance.levelStats.maxCars > spawnedCars ) {
				SpawnCar ();
			}
					
			// The wait between attempts is random, from 0 to 1 second.
			yield return new WaitForSeconds (Random.value);	
		}

	}
	
	void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			if (!neighboursFilled) {
				SpawnBlockIfFree (new Vector3 (transform.position.x - 130, 0, transform.position.z), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x + 130, 0, transform.position.z), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x, 0, transform.position.z + 130), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x, 0, transform.position.z - 130), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x + 130, 0, transform.position.z + 130), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x + 130, 0, transform.position.z - 130), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x - 130, 0, transform.position.z + 130), 10);
				SpawnBlockIfFree (new Vector3 (transform.position.x - 130, 0, transform.position.z - 130), 10);

			}
			// Set after the first player entry, so neighbours are sought only once per tile.
			neighboursFilled = true;
		}
	}

	void SpawnCar()
	{
		GameObject car = Instantiate(carPasive.RandomItem(), carSpawnPos.RandomItem().position, Quaternion.identity);
		car.transform.eulerAngles = new Vector3 (0, 90 * Random.Range(0, 4), 0);
		// The car keeps a reference to this tile.
		car.GetComponent<aiPasiveCar>().generator = this;

		spawnedCars++;
	}

	void SpawnBlockIfFree(Vector3 center, float radius)
	{
		// A slot counts as free only when no collider lies within the radius of its center.
		Collider[] cols = Physics.OverlapSphere (center, radius);
		if (cols.Length == 0) {
			Instantiate(Blocks[Random.Range(0, Blocks.Length)], center, Quaternion.identity);
		}
	}

	void OnBecameInvisible()
	{
		// Cars spawned here are not counted in spawnedCars and get no generator link: passive cars
		// at a 60% chance, bot cars at 15%.
		if (Random.Range(0, 100) < 60) {
			GameObject car = Instantiate(carPasive[Random.Range(0, carPasive.Length)], carSpawnPos[Random.Range(0, carSpawnPos.Length)].position, Quaternion.identity);
			car.transform.eulerAngles = new Vector3 (0, 90 * Random.Range(0, 4), 0);
		}
		if (carBot.Length > 0 && Random.Range(0, 100) < 15) {
			Instantiate(carBot[Random.Range(0, carBot.Length)], carSpawnPos[Random.Range(0, carSpawnPos.Length)].position, Quaternion.identity);
		}
	}
}
