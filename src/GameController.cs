/*
 * Tracks a run and its challenges. LevelStats gathers the run's numbers, Challenge.IsCompleted
 * tests them against thresholds, and the GameController singleton stores money in PlayerPrefs and
 * drives score display, scene loads and the lose flow. Awake calls LoadChallenges, which picks up
 * to three unfinished challenges and starts the run clock; Lose then checks them and stores any
 * success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class LevelStats
{
	public int boughtChallenge;
	public float time;
	public float distance;
	public int buildings;
	public int chasers;
	public int damageWithoutDying;
	public int speedUps;
	public int cars;
	public int maxCars = 10;

	public float worldScale = 0.1f;
	public float policeChaseDistance = 15;

	public bool noDamage;
	public bool noKills;
	public bool noDestroy;
	public float lastDestroyDistance;

}

[System.Serializable]
public class Challenge
{
	public string name;
	public int index;
	public int difficulty;

	public bool isAlreadyCompleted;

	public bool isAlreadyChecked;
	public bool isCompleted;
	public int completeReward = 20;
	public int skipPrice = 99;

	public float neededTime;
	public float neededDistance;
	public int neededBuildings;
	public int neededChasers;
	public int neededDamageWithoutDying;
	public int neededSpeedUps;
	public int neededCars;

	public bool noDamage;
	public bool noKills;
	public bool noDestroy;

	/// <summary>
	/// Passes at once if this challenge was bought or flagged complete; otherwise every threshold
	/// must be met. neededTime is compared with time since LoadChallenges, so with 60 needed, a
	/// start at 10 and now 65, the elapsed 55 fails.
	/// </summary>
	public bool IsCompleted(LevelStats stats)
	{
		if (index == stats.boughtChallenge || isCompleted) {
			return true;
		}
		bool check = true;
		if (neededTime > Time.time - stats.time) {
			check = false;
		}
		if (neededDistance > stats.distance) {
			check = false;
		}
		if (neededBuildings > stats.buildings) {
			check = false;
		}
		if (neededChasers > stats.chasers) {
			check = false;
		}
		if (neededDamageWithoutDying > stats.damageWithoutDying) {
			check = false;
		}
		if (neededSpeedUps > stats.speedUps) {
			check = false;
		}
		if (neededCars > stats.cars) {
			check = false;
		}

		if (noDamage && !stats.noDamage) {
			check = false;
		}
		if (noDestroy && !stats.noDestroy) {
			check = false;
		}
		if (noKills && !stats.noKills) {
			check = false;
		}

		return check;

	}
}

public class GameController : MonoBehaviour {

	private static GameController _instance;
	public bool isInMenu;
	public int maxChasers = 30;
	public int gainedMoney;

	public LevelStats levelStats;
	public Challenge[] challenges;
	public List<Challenge> selectedChallenges;
	public bool isRewarded;

	public static GameController Instance{ get{return _instance;} }

	private int money;
	/// <summary>
	/// The getter re-reads PlayerPrefs each time, so the field acts only as a cache; the setter
	/// saves the value and refreshes every money label.
	/// </summary>
	public int Money{
		get{
			money = PlayerPrefs.GetInt("money", 0);
			return money;
		}
		set{
			money = value;
			PlayerPrefs.SetInt("money", money);
			foreach (var txt in moneyTexts) {
				txt.text = money.ToString();
			}
		}
	}
	public Text[] moneyTexts;

	public int score;
	public float scoreToString;
	public Text scoreText;

	public Text txtLoseInfo;
	public Text txtLoseGained;

	public GameObject reward;

	public GameObject wndLose;
	public GameObject wndGame;

	public playerController pl;
	public List<GameObject> chasersList;
	public GameObject[] chasers;

	public AudioSource soundSouce;
	public AudioClip[] soundClip;

	public GameObject tutorScreen;

	public Material explodedMaterial;

	public GameObject coinPrefab;

	public float lastAdsTime;

	void Awake () 
	{
		maxChasers = 30;

		Time.timeScale = 1;

		money = PlayerPrefs.GetInt("money");

		if(_instance != null && _instance != this)
		{
			Destroy(gameObject);
		}else{
			_instance = this;
		}

		chasersList = new List<GameObject>();
		LoadChallenges ();
	}

	void Start () 
	{
		if (!isInMenu) {
			// Writing the stored value back refreshes the money labels.
			Money = Money;
			// Only the first game run pauses time and shows the tutorial, then marks it as seen.
			if(!PlayerPrefs.HasKey("tutor")){
				Time.timeScale = 0;
				tutorScreen.SetActive(true);
				PlayerPrefs.SetInt("tutor", 1);
			}
		}
	}

	public void _Pause(int scale)
	{
		Time.timeScale = scale;
		GBNHZshow.Instance.Show ("pause");
		// Lose reads this time to space out its own Show call.
		lastAdsTime = Time.realtimeSinceStartup;
	}

	public void _LoadScene(int idScene)
	{
		PlayerPrefs.SetInt ("inShop", 0);
		Time.timeScale = 1;
		Application.LoadLevel(idScene);
	}

	public void _LoadShop()
	{
		PlayerPrefs.SetInt ("inShop", 1);
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}

	public bool Buy(int price)
	{
		if (Money >= price) {
			Money -= price;
			return true;
		}
		return false;
	}

	void Update()
	{
		if (isInMenu) {
			return;
		}
		if ((int)scoreToString < score) {
			// The counter climbs 300 per unscaled second, so it keeps moving while paused; going
			// from 0 to 600 takes about 2 seconds.
			scoreToString += Time.unscaledDeltaTime * 300;
		} else {
			scoreToString = score;
		}
		scoreText.text = ((int)scoreToString).ToString();
	}

	public void _Save()
	{
		if (score > PlayerPrefs.GetInt ("topScore")) {
			PlayerPrefs.SetInt("topScore", score);
		}
	}

	public void AddGainedMoney()
	{
		Money += gainedMoney;

		if (pl.chicks > PlayerPrefs.GetInt ("MaxChicks", 0)) {
			PlayerPrefs.SetInt("MaxChicks", pl.chicks);
		}
		if (Mathf.RoundToInt (levelStats.distance) > PlayerPrefs.GetInt ("MaxDistance", 0)) {
			PlayerPrefs.SetInt("MaxDistance", Mathf.RoundToInt(levelStats.distance));
		}
		if (Mathf.RoundToInt (pl.totalTime) > PlayerPrefs.GetInt ("MaxTime", 0)) {
			PlayerPrefs.SetInt("MaxTime", Mathf.RoundToInt(pl.totalTime));
		}

	}


	public void Lose()
	{
		txtLoseInfo.text = "Flock size : " + pl.chicks + " pumas" + "\n"
		+ "Distance : " + Mathf.RoundToInt(levelStats.distance) + " meters" + "\n"
		+ "Total time : " + Mathf.RoundToInt(pl.totalTime) + " s";
		// For example, 5 chicks, 200 meters and 90 seconds give 50 + 100 + 90 = 240.
		gainedMoney = Mathf.RoundToInt(pl.chicks * 10 + levelStats.distance * 0.5f + pl.totalTime);
		txtLoseGained.text = "Gained : " + gainedMoney;

		Debug.Log ("Lose!");
		LANRIDORFlurry.Instance.pSetEventStr ("Death");

		// Shows the lose placement only on first use or when more than 150 real seconds have
		// passed since the last one.
		if(lastAdsTime + 150 < Time.realtimeSinceStartup || lastAdsTime == 0) {
			GBNHZshow.Instance.Show ("lose");
			lastAdsTime = Time.realtimeSinceStartup;
		}

		bool allSuccess = true;
		// All selected challenges must pass for any to be saved; an empty selection counts as
		// success.
		foreach (var item in selectedChallenges) {
			if (item.IsCompleted (levelStats) == false) {
				allSuccess = false;
			}
		}

		if (allSuccess) {
			foreach (var item in selectedChallenges) {
				PlayerPrefs.SetInt("challenge" + item.index, 1);
			}
			PlayerPrefs.SetInt ("levelCompleted", 1);
		}

		StartCoroutine (DelayedLoseScreen ());
	}

	IEnumerator DelayedLoseScreen()
	{
		// Waits in scaled time, so the run keeps playing for one second before time freezes.
		yield return new WaitForSeconds (1f);
		Time.timeScale = 0;
		UIController.Instance.ChangeState(GameState.Lose);
	}

	public void CompleteChallenge(int index)
	{
		// isAlreadyChecked makes the reward pay out only once per challenge.
		if (!selectedChallenges [index].isAlreadyChecked) {
			selectedChallenges [index].isAlreadyChecked = true;
			Money += selectedChallenges [index].completeReward;
			UIController.Instance.Lose ();
		}
	}

	public void Resurection()
	{
		LANRIDORFlurry.Instance.pSetEventStr ("Use Ressurection");
		Game ();
		playerController.Instance.Ressurect ();
	}


	public void Game()
	{
		wndGame.SetActive (true);
		wndLose.SetActive(false);
		Time.timeScale = 1;
	}

	public void LoadChallenges()
	{
		for (int i = 0; i < challenges.Length; i++) {
			challenges [i].isAlreadyCompleted = PlayerPrefs.GetInt ("challenge" + i) == 1;
		}


		selectedChallenges = new List<Challenge> ();
		// Goes through difficulties 0 to 9 in order, then array order, until three are chosen.
		// With unfinished difficulties [1,0,0,2] it picks indexes 1 and 2, then 0.
		for (int i = 0; i < 10; i++) {
			if (selectedChallenges.Count >= 3) {
				break;
			}
			for (int j = 0; j < challenges.Length; j++) {

				if (selectedChallenges.Count >= 3) {
					break;
				}
				if (challenges [j].isAlreadyCompleted == false) {
					if (challenges [j].difficulty == i) {
						selectedChallenges.Add (challenges [j]);
					}
				}

			}
		}

		levelStats.noDamage = false;
		levelStats.noKills = false;
		levelStats.noDestroy = false;

		// Starts the clock that IsCompleted measures neededTime against.
		levelStats.time = Time.time;

		if(isInMenu){
			levelStats.boughtChallenge = -1;
			PlayerPrefs.SetInt ("skipChallenge", -1);
		}else{
			// A bought skip is read once and reset to -1, so it covers only this level.
			levelStats.boughtChallenge = PlayerPrefs.GetInt ("skipChallenge", -1);
			PlayerPrefs.SetInt ("skipChallenge", -1);
		}
	}

	public void _Resume(GameObject button)
	{
		// Reviving costs 99 money and happens only if Buy succeeds.
		if (Buy (99)) {
			playerController.Instance.Ressurect ();
			button.SetActive(false);
			UIController.Instance.ChangeState(GameState.Game);
		}
	}

	void OnValidate()
	{
		// Keeps each index equal to its array position, which the challenge save keys and the
		// boughtChallenge comparison depend on.
		for (int i = 0; i < challenges.Length; i++) {
			challenges [i].index = i;
		}
	}
}
