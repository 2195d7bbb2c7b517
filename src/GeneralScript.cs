/*
 * Fills up to nine pack panels with each pack's name, puzzle count and star total from
 * SqliteManager, and hides lock overlays for packs 4–6 when liked and 7–9 when rated, per
 * UnlockSettings. Start passes the lock and logo objects to PackClicked's static fields, creates
 * the Ads object at most once, loads the sound setting, then populates the panels and shows their
 * logos. ListClicked and UnlocksClicked switch between the List and Unlocks panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GeneralScript : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag outlives this instance: a later Start on a new instance skips creating
    /// another Ads object.
    /// </summary>
    static bool AdsInstantiated;
    public bool Liked;
    public bool Rated;

    public GameObject Pack4Lock,  Pack5Lock,  Pack6Lock,  Pack7Lock,  Pack8Lock,  Pack9Lock,
    Pack4Logo, Pack5Logo, Pack6Logo, Pack7Logo, Pack8Logo, Pack9Logo, Store, Ads;
    public GameObject List;
    public GameObject Unlocks;
    GameObject[] PackList;

    public void ListClicked()
    {
        List.SetActive(true);
        Unlocks.SetActive(false);
    }
    public void UnlocksClicked()
    {
        List.SetActive(false);
        Unlocks.SetActive(true);
    }
    public void DisableList()
    {
        List.SetActive(false);
    }

    void PopulateAllPacks()
    {
        // GameObject.Find does not return inactive objects, so List is activated before the panel
        // lookups.
        List.SetActive(true);
        SqliteManager s = new SqliteManager();

        List<string> packs = s.getPacks();
        int i = 1;
        foreach (string pack in packs)
        {
            // Only the panels Pack1 to Pack9 are filled; any further packs are skipped.
            if (i > 9)
                break;
            string stars = s.getStarsonPack(pack);
            int puzzles = s.getPuzzles(pack);
            GameObject.Find("Pack" + i + "/Heading").GetComponent<Text>().text = pack;
            GameObject.Find("Pack" + i + "/Detail").GetComponent<Text>().text = puzzles + " Puzzles";
            // Each puzzle is counted as worth five stars: a pack with 12 puzzles and "30" stars
            // shows "30/60".
            GameObject.Find("Pack" + i + "/Text").GetComponent<Text>().text = stars + "/" + puzzles * 5;
            i++;
        }
    }

    public void PopulatePacks()
    {
        List.SetActive(true);
        SqliteManager s = new SqliteManager();

        List<string> packs = s.getPacks();
        int i = 1;
        foreach (string pack in packs)
        {
            if (i > 9)
                break;
            string stars = s.getStarsonPack(pack);
            int puzzles = s.getPuzzles(pack);
            GameObject.Find("Pack" + i + "/Heading").GetComponent<Text>().text = pack;
            GameObject.Find("Pack" + i + "/Detail").GetComponent<Text>().text = puzzles + " Puzzles";
            GameObject.Find("Pack" + i + "/Text").GetComponent<Text>().text = stars + "/" + puzzles * 5;
            i++;
        }
        // Any stored value above zero counts as done.
        Liked = UnlockSettings.GetLikeDone() > 0;
        Rated = UnlockSettings.GetRateDone() > 0;
        if (Liked)
        {
            Pack4Lock.SetActive(false);
            Pack5Lock.SetActive(false);
            Pack6Lock.SetActive(false);
        }
        if (Rated)
        {
            Pack7Lock.SetActive(false);
            Pack8Lock.SetActive(false);
            Pack9Lock.SetActive(false);
        }
        // List is hidden again here; Start turns it back on right after this call.
        List.SetActive(false);
    }

    void Start()
    {
        // These static fields let PackClicked reach this scene's lock and logo objects.
        PackClicked.Pack4Lock = Pack4Lock;
        PackClicked.Pack4Logo = Pack4Logo;
        PackClicked.Pack5Lock = Pack5Lock;
        PackClicked.Pack5Logo = Pack5Logo;
        PackClicked.Pack6Lock = Pack6Lock;
        PackClicked.Pack6Logo = Pack6Logo;
        PackClicked.Pack7Lock = Pack7Lock;
        PackClicked.Pack7Logo = Pack7Logo;
        PackClicked.Pack8Lock = Pack8Lock;
        PackClicked.Pack8Logo = Pack8Logo;
        PackClicked.Pack9Lock = Pack9Lock;
        PackClicked.Pack9Logo = Pack9Logo;

        if (!AdsInstantiated)
        {
            Instantiate(Ads);
            AdsInstantiated = true;
        }
        SettingsScript.SoundsStatus = PlayerPrefs.GetString("Sounds", "ON");
        PopulatePacks();
        List.SetActive(true);
        // PopulatePacks only hides the locks; here the matching logos are also shown.
        if (Liked)
        {
            Pack4Lock.SetActive(false);
            Pack4Logo.SetActive(true);
        }

        if (Liked)
        {
            Pack5Lock.SetActive(false);
            Pack5Logo.SetActive(true);
        }

        if (Liked)
        {
            Pack6Lock.SetActive(false);
            Pack6Logo.SetActive(true);
        }

        if (Rated)
        {
            Pack7Lock.SetActive(false);
            Pack7Logo.SetActive(true);
        }
        if (Rated)
        {
            Pack8Lock.SetActive(false);
            Pack8Logo.SetActive(true);
        }
        if (Rated)
        {
            Pack9Lock.SetActive(false);
            Pack9Logo.SetActive(true);
        }
    }
}
