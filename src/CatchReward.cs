/*
 * Shows the reward button only while the saved "resurected" flag is 0, checking every frame.
 */
using UnityEngine;
 
public class CatchReward: MonoBehaviour {

public GameObject rewardButtonDissapear;

    void Update()
	{
		// A missing key reads as 0, so the button shows until the flag is set.
		if (PlayerPrefs.GetInt("resurected") == 0){

		        rewardButtonDissapear.SetActive(true);
			    }
			    
		else{
			rewardButtonDissapear.SetActive(false);
				}
	}
}
