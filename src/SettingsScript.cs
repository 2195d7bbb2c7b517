using UnityEngine;

/// <summary>
/// The settings screen. The sounds button switches sounds ON and OFF and stores the choice under
/// "Sounds".
/// </summary>
public class SettingsScript : MonoBehaviour {
	public static string SoundsStatus = "ON";

	public void SoundsClicked(){
		SoundsStatus = SoundsStatus.Equals("ON") ? "OFF" : "ON";
		PlayerPrefs.SetString("Sounds", SoundsStatus);
	}
}
