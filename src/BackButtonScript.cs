/*
 * Handles the main menu's buttons and the back key. It switches between the welcome, settings and
 * exit panels, quits on confirmation, and starts a random puzzle for quick play. Each handler
 * first plays the tap clip when sounds are on, read from SettingsScript.SoundsStatus except in
 * CloseSettingsClicked, which reads the stored Sounds preference with a default of ON.
 */
using UnityEngine;

public class BackButtonScript : MonoBehaviour {
	public GameObject SettingsCanvas,WelcomeCanvas;
	public AudioSource audioSource;
	public GameObject ExitCanvas;
	public AudioClip TapClip;
	// Use this for initialization
	void Start () {
	
	}
	public void ExitCanceled(){
		if(SettingsScript.SoundsStatus.Equals("ON")){
			audioSource.clip=TapClip;
			audioSource.Play();
		}
		ExitCanvas.SetActive (false);
		WelcomeCanvas.SetActive (true);
	}
	public void ExitConfirmed(){
		if(SettingsScript.SoundsStatus.Equals("ON")){
			audioSource.clip=TapClip;
			audioSource.Play();
		}
		Application.Quit();
	}
	public void SettingsClicked()
	{
		if(SettingsScript.SoundsStatus.Equals("ON")){
			audioSource.clip=TapClip;
			audioSource.Play();
		}
		SettingsCanvas.SetActive(true);
		WelcomeCanvas.SetActive(false);
	}
	public void CloseSettingsClicked()
	{
		if(PlayerPrefs.GetString("Sounds","ON").Equals("ON")){
			audioSource.clip=TapClip;
			audioSource.Play();
		}
		WelcomeCanvas.SetActive(true);
		SettingsCanvas.SetActive(false);
	}
	public void QuickPlayClicked(){
		SqliteManager db = new SqliteManager();
		if(SettingsScript.SoundsStatus.Equals("ON")){
			audioSource.clip=TapClip;
			audioSource.Play();
		}
		string[] packs= db.getPacks().ToArray();
		// The int overload excludes the max, so indices run 0 to Length - 1.
		string[] puzzles = db.getPuzzlesOfPack(packs[Random.Range(0,packs.Length)]).ToArray();
		PackSelection.puzzlename = puzzles [Random.Range (0, puzzles.Length)];
		// Only a puzzle with more than 20 words loads scene 2; otherwise the choice is replaced
		// with another random puzzle and no scene is loaded.
		if (db.getwordsofpuzzle (PackSelection.puzzlename).Count > 20) {
			Application.LoadLevel (2);
		} else {
			puzzles = db.getPuzzlesOfPack(packs[Random.Range(0,packs.Length)]).ToArray();
			PackSelection.puzzlename = puzzles [Random.Range (0, puzzles.Length)];
		}

	}
	// Update is called once per frame
	void Update () {
		// Escape closes settings back to the welcome panel, or from the welcome panel opens the
		// exit prompt.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(SettingsCanvas.activeInHierarchy){
			WelcomeCanvas.SetActive(true);
			SettingsCanvas.SetActive(false);
			}
			else
			if(WelcomeCanvas.activeInHierarchy)
			{
				ExitCanvas.SetActive(true);
			}
		}
	}
}
