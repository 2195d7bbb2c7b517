using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the play time on TimerText as "minutes:seconds"; it stands still while timeScale is 0.
/// </summary>
public class TimerScript : MonoBehaviour {
	float elapsed;

	void Update () {
		elapsed += Time.deltaTime;
		int seconds = (int)elapsed;
		GetComponent<Text> ().text = seconds / 60 + ":" + (seconds % 60).ToString ("00");
	}
}
