using UnityEngine;

/// <summary>
/// Whether the player has liked or rated the game; a positive value unlocks packs.
/// </summary>
public class UnlockSettings {
	public static int GetLikeDone(){
		return PlayerPrefs.GetInt("LikeDone", 0);
	}
	public static int GetRateDone(){
		return PlayerPrefs.GetInt("RateDone", 0);
	}
}
