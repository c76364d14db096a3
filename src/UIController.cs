using UnityEngine;
using UnityEngine.UI;

public enum GameState {
	Game,
	Lose
}

/// <summary>
/// Switches between the game and lose windows and fills the lose screen's challenge rows.
/// </summary>
public class UIController : MonoBehaviour {

	public static UIController Instance;

	public Text[] challengeTexts;
	public GameObject[] challengeButtons;

	void Awake () {
		Instance = this;
	}

	public void ChangeState (GameState state) {
		GameController gc = GameController.Instance;
		if (state == GameState.Game) {
			gc.Game ();
		} else {
			gc.wndLose.SetActive (true);
			gc.wndGame.SetActive (false);
			Lose ();
		}
	}

	/// <summary>
	/// Row i shows challenge i's name; its collect button shows only while the challenge is
	/// completed and its reward not yet taken.
	/// </summary>
	public void Lose () {
		GameController gc = GameController.Instance;
		for (int i = 0; i < gc.selectedChallenges.Count; i++) {
			challengeTexts [i].text = gc.selectedChallenges [i].name;
			challengeButtons [i].SetActive (gc.selectedChallenges [i].IsCompleted (gc.levelStats) && !gc.selectedChallenges [i].isAlreadyChecked);
		}
	}
}
