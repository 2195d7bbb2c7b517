using UnityEngine;

/// <summary>
/// Holds the puzzle that the game scene plays.
/// </summary>
public class PackSelection : MonoBehaviour {
	public static string puzzlename;
}
