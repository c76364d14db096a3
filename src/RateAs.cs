/*
 * Drives a five-star rating widget. A tapped star lights that many stars. A low score opens an
 * email draft, and a high score opens the store page. When the company name matches either of two
 * spellings, a different store link is used instead. Disabling the object clears the stars again.
 */
using UnityEngine;

public class RateAs : MonoBehaviour
{
	/// <summary>
	/// Disabling the object resets all five stars to off, so each time the widget is shown it
	/// starts empty; both arrays need at least five entries.
	/// </summary>
	void OnDisable ()
	{
		for (int i = 0; i < 5; i++)
		{
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
	}
	
	public GameObject[] starsOn;
	public GameObject[] starsOff;

    private string email = "rating08@mail.example";

    private void Awake()
    {
        email = GetEmail();
    }

    /// <summary>
    /// The company name is lowercased and stripped of spaces, so "Some Name " becomes "somename".
    /// That key then selects a fixed rating address, and an unknown name gives an empty string.
    /// </summary>
    private string GetEmail()
    {
        string mail = Application.companyName;
        mail = mail.ToLower().Trim().Replace(" ", string.Empty);
        switch (mail)
        {
            case "mobilehero":
                mail = "rating01@mail.example";
                break;
            case "gamesarcade":
                mail = "rating02@mail.example";
                break;
            case "mypocketgames":
                mail = "rating03@mail.example";
                break;
            case "triggerteam":
                mail = "rating04@mail.example";
                break;
            case "playmechanics":
                mail = "rating05@mail.example";
                break;
            case "brosgames":
                mail = "rating06@mail.example";
                break;
            case "clickbangplay":
                mail = "rating07@mail.example";
                break;
            case "gbn":
                mail = "rating08@mail.example";
                break;
            case "taigagames":
                mail = "rating09@mail.example";
                break;
            case "bigmadgames":
                mail = "rating10@mail.example";
                break;
            case "cartoonworldgames":
                mail = "rating11@mail.example";
                break;
            case "pixelisland":
                mail = "rating12@mail.example";
                break;
            case "supersportteam":
                mail = "rating13@mail.example";
                break;
            case "worldofcubes":
                mail = "rating14@mail.example";
                break;
            case "wildanimalslife":
                mail = "rating15@mail.example";
                break;
            case "lifesimgames":
                mail = "rating16@mail.example";
                break;
            case "goreality":
                mail = "rating17@mail.example";
                break;
            default:
                mail = string.Empty;
                break;
        }

        return mail;
    }
	
	public void RateAsButton(int n) {
		for (int i = 0; i < n; i++)
		{
			starsOn[i].SetActive(true);
			starsOff[i].SetActive(false);
		}
		for (int i = n; i < 5; i++)
		{
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}	
		
		// Both spellings of the company name are checked, with and without the space.
		if (Application.companyName != "Amazing Games" && Application.companyName != "AmazingGames")
		{
			// Scores 1–3 send an email draft; scores 4 and 5 open the store listing.
			if (n<4) //low grade
				Application.OpenURL("mailto:"  + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
			else //good grade	
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);	
		}
		else //Amazon Marketplace		      				
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
	}
}
