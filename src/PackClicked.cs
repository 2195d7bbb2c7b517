using UnityEngine;

/// <summary>
/// The locks and logos of the locked packs, handed over by GeneralScript.Start.
/// </summary>
public class PackClicked : MonoBehaviour {
	public static GameObject Pack4Lock, Pack4Logo, Pack5Lock, Pack5Logo, Pack6Lock, Pack6Logo,
	Pack7Lock, Pack7Logo, Pack8Lock, Pack8Logo, Pack9Lock, Pack9Logo;
}
