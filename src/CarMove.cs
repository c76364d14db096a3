/*
 * Drives a traffic car between waypoints on the NavMesh. It picks a start waypoint near its spawn,
 * then picks a random next point each time it nears the current one. It despawns far from the
 * player and costs the player health on contact.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarMove : MonoBehaviour {
    public NavMeshAgent agent;
    public GameObject[] models;

    public GameObject[] Wp;
    public GameObject WpCur;
    public GameObject PrevWp;
    public GameObject player;

    void Start() {
        agent = GetComponent<NavMeshAgent>();
        // Without an agent the car could never move, so it is removed at once.
        if (agent == null) {   //destroing it if it doesnt have NavMeshAgent
            Destroy(gameObject);
            return;
        }
        player = GameObject.FindGameObjectWithTag("Player");
        GameObject car = models.RandomItem();

        GameObject model = Instantiate(car);
        model.transform.parent = transform;
        // The visual model sits one unit below the agent's origin, as a child.
        model.transform.localPosition = Vector3.down;

        Wp = GameObject.FindGameObjectsWithTag("WP");
        // The start waypoint must lie within 10 units (squared distance 100): a car with none
        // that near is removed, else it keeps drawing until one does.
        if (System.Array.TrueForAll(Wp, wp => (wp.transform.position - transform.position).sqrMagnitude > 100)) {
            Destroy(gameObject);
            return;
        }
        WpCur = Wp[Random.Range(0, Wp.Length)].gameObject;

        while ((WpCur.transform.position - transform.position).sqrMagnitude > 100) {
            WpCur = Wp[Random.Range(0, Wp.Length)].gameObject;
        }
    }

    void Update() {
        // Checks run only every 50th rendered frame, which spreads the cost across frames.
        if (Time.renderedFrameCount % 50 == 0) {
            // A squared distance of 5000 is about 70.7 units.
            if ((player.transform.position - transform.position).sqrMagnitude > 5000) {
                Destroy(gameObject);
            }
            if ((agent.remainingDistance < 5)) {
                // Each waypoint reached must carry an AwalableWps with at least one next point;
                // one is picked at random.
                WpCur = WpCur.GetComponent<AwalableWps>().nextPoints[Random.Range(0, WpCur.GetComponent<AwalableWps>().nextPoints.Length)].gameObject;
                agent.SetDestination(WpCur.transform.position);
            }
        }
    }
    
    void OnTriggerEnter(Collider coll) {
	    if(coll.gameObject.CompareTag("Player")) {
		    // Each trigger entry by the player costs 20 health.
		    playerController.Instance.Health -= 20;    
    }
}
}
