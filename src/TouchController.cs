/*
 * Runs a word-search grid. As the player drags over letter cells, UpdateString records the first
 * cell and the latest cell. ColorFirstToLast then reads the letters along the straight row, column
 * or diagonal between them into InputString, and stretches a highlight bar over them. On mouse
 * release, Update schedules CheckStatus, which matches InputString against ArrangeGrid's picked
 * words, keeps the highlight and recolors the word list on a hit, and resets the drag state either
 * way. The eighth find triggers PuzzleCompleted, which turns the timer text into seconds, stores a
 * best time and a star rating through SqliteManager, and lights the stars; hints reveal a random
 * unfound word through the same highlight and check path.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Immutable three-value holder whose equality and hash depend on the item values, not on reference
/// identity.
/// </summary>
public sealed class Tuple<T1,T2,T3>
{
    private readonly T1 item1;
    private readonly T2 item2;
    private readonly T3 item3;
    public Tuple(T1 item1, T2 item2, T3 item3)
    {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
    }
    public T1 Item1
    {
        get { return item1; }
    }
    public T2 Item2
    {
        get { return item2; }
    }
    public T3 Item3
    {
        get { return item3; }
    }
     /// <summary>
     /// Combines item hashes as ((17*23 + h1)*23 + h2)*23 + h3, with a null item adding 0, so
     /// tuples equal under == hash alike when each item's hash agrees with its Equals.
     /// </summary>
     public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (Item1 == null ? 0 : Item1.GetHashCode());
            hash = hash * 23 + (Item2 == null ? 0 : Item2.GetHashCode());
            hash = hash * 23 + (Item3 == null ? 0 : Item3.GetHashCode());
            return hash;
        }
          
        public override bool Equals(object o)
        {
            // A non-tuple argument becomes null through as, and == then returns false because this
            // instance is not null.
            Tuple<T1, T2, T3> other = o as Tuple<T1, T2, T3>;
            return this == other;
        }
          
        /// <summary>
        /// Hands the three items to the delegate in order, so a caller can take them apart in one
        /// call.
        /// </summary>
        public void Unpack(Action<T1, T2, T3> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2, Item3);
        }
          
        public static bool operator == (Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {                 
            // Two null references compare equal; one null and one non-null compare unequal.
            if (object.ReferenceEquals(a, null))
            {
                return object.ReferenceEquals(b, null);
            }
          
            if (object.ReferenceEquals(b, null))
            {
                return object.ReferenceEquals(a, null);
            }
          
            // A null item on the left against a non-null item on the right returns false early;
            // every other combination falls through to object.Equals, which also handles nulls.
            if (a.item1 == null && b.item1 != null)
            {
                return false;
            }
          
            if (a.item2 == null && b.item2 != null)
            {
                return false;
            }
          
            if (a.item3 == null && b.item3 != null)
            {
                return false;
            }
          
            // Compares item by item by value, so (1, "a", null) == (1, "a", null) is true even for
            // two separate instances.
            return object.Equals(a.item1, b.item1) && object.Equals(a.item2, b.item2) && object.Equals(a.item3, b.item3);
        }
          
        public static bool operator !=(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            return !(a == b);
        }
}

/// <summary>
/// Holds one drag's state in firstTouched, lastTouched, TouchedBlocks and InputString; CheckStatus
/// clears it at the end of every drag and hint.
/// </summary>
public class TouchController : MonoBehaviour
{

    /// <summary>
    /// Letters read along the current selection, in order from the first touched cell; CheckStatus
    /// matches it and then empties it.
    /// </summary>
    private string InputString;

    public Sprite UpSprite, DownSprite, RightSprite, LeftSprite, CircleSprite, White;
    public GameObject detectcolor;
    public GameObject detectcolorparent;
    public GameObject correctcolor;
    /// <summary>
    /// Words already credited, so dragging the same word again does not count twice.
    /// </summary>
    private List<string> detected = new List<string>();
    private GameObject firstTouched;
    private GameObject lastTouched;
    private GameObject firstparent;
    private GameObject lastparent;
    /// <summary>
    /// Current highlight bar. Once its color is CorrectSpriteColor it marks a found word and is
    /// left in place; any other highlight is destroyed before the next one is created.
    /// </summary>
    private GameObject go;
    /// <summary>
    /// Translucent green set in Start; besides coloring, it is the marker that tells a found-word
    /// bar apart from a temporary one.
    /// </summary>
    private Color CorrectSpriteColor;

    /// <summary>
    /// Found-word count shown as "n / total"; reaching 8 completes the puzzle.
    /// </summary>
    public int numberofdetected;
    public Text headerText;
    public GameObject WinCanvas;
    public GameObject PauseMenuCanvas;

    public GameObject SettingsCanvas;
    public GameObject GameCanvas;
    public GameObject TimerText;
    public GameObject WordsFound;
    public Button PauseButton;

    private int Timetaken;
    private int besttime;

    private bool found;
    public AudioSource audioSource;
    public AudioClip TapClip;
    public AudioClip RightClip;
    public AudioClip WrongClip;
    public AudioClip Tada;
    /// <summary>
    /// Cells touched in the current drag; only its Count is read, to decide whether a failed
    /// release plays the wrong sound.
    /// </summary>
    private List<GameObject> TouchedBlocks = new List<GameObject>();

    List<GameObject> objectsArray = new List<GameObject>();
    private List<GameObject> Yellows = new List<GameObject>();

    public bool FingerUp;

    private string rowinput;
    private string colinput;
    private string diagonalinput;

    /// <summary>
    /// ColorFirstToLast declares locals with these names, so these fields are written only by Start
    /// and CheckStatus.
    /// </summary>
    private int firstrow;
    private int firstcol;
    private int lastrow;
    private int lastcol;

    private float min_time = 10f;


    private int diagonalhandler;
    private int diagonaloffset;

    Stopwatch mtimer = new Stopwatch();
    public bool watchVideoEnable = true;
    void Start()
    {
        CorrectSpriteColor = new Color(0, 0.6f, 0.3f, 0.6f);
        detected.Clear();
        diagonaloffset = 0;
        diagonalhandler = 0;
        firstcol = 0;
        lastcol = 0;
        firstrow = 0;
        lastrow = 0;
        rowinput = string.Empty;
        colinput = string.Empty;
        diagonalinput = string.Empty;
        Timetaken = 0;
        besttime = 0;
        numberofdetected = 0;

        // The counter starts at "0 / N", where N is ArrangeGrid.numberofwords.
        WordsFound.GetComponent<Text>().text = "0 / " + ArrangeGrid.numberofwords;
        InputString = string.Empty;
        // Time.timeScale is global and persists across scene loads, so a pause left over from
        // another scene is undone here.
        Time.timeScale = 1;
    }

    public void PauseGame()
    {
        if (SettingsScript.SoundsStatus.Equals("ON"))
        {
            audioSource.clip = TapClip;
            audioSource.Play();
        }
	// The video ad is requested before the pause menu opens; a timeScale of 0 then stops scaled
	// time, so Time.deltaTime reads 0.
	Ads_Script.current.ShowUnitySimpleVideo ();

        PauseMenuCanvas.SetActive(true);
        Time.timeScale = 0;
    }

    public void CloseSettingsClicked()
    {
        if (SettingsScript.SoundsStatus.Equals("ON"))
        {
            audioSource.clip = TapClip;
            audioSource.Play();
        }
        // Returns from settings to the pause menu; timeScale stays at 0 because the game is still
        // paused.
        PauseMenuCanvas.SetActive(true);
        SettingsCanvas.SetActive(false);
    }

    private void ColorCorrectWord()
    {
        GameObject[] correctobjects;
        // Paints every object tagged Correct whose child text equals InputString, so this has to
        // run before CheckStatus clears InputString.
        correctobjects = GameObject.FindGameObjectsWithTag("Correct");
        foreach (GameObject g in correctobjects)
        {
            if (g.GetComponentInChildren<Text>().text.Equals(InputString))
            {
                g.GetComponentInChildren<Image>().color = CorrectSpriteColor;
                g.GetComponentInChildren<Text>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// A word counts only once: it must be in the picked list and not already detected. Found words
    /// are removed from UnfoundWords so hints never point at them.
    /// </summary>
    private bool CompareString()
    {
        if (ArrangeGrid.PickedWordsList.Contains(InputString) && !detected.Contains(InputString))
        {
            detected.Add(InputString);

            if(ArrangeGrid.UnfoundWords.ContainsKey(InputString))
            {
                ArrangeGrid.UnfoundWords.Remove(InputString);
            }
            return true;
        }
        return false;
    }

    void PuzzleCompleted()
    {
        if (SettingsScript.SoundsStatus.Equals("ON"))
        {
            audioSource.clip = Tada;
            audioSource.Play();
        }
        Ads_Script.current.ShowUnitySimpleVideo();
        SqliteManager database = new SqliteManager();
        // Reads the timer text as minutes:seconds, so "02:15" gives 2*60 + 15 = 135 seconds.
        string[] timearray = TimerText.GetComponent<Text>().text.Split(':');
        Timetaken = Convert.ToInt16(timearray[0])*60 + Convert.ToInt16(timearray[1]);
        besttime = Convert.ToInt16(database.getBestTime(PackSelection.puzzlename));
        // A stored best time of 0 means none exists yet, so the first completion is always saved;
        // after that, only a faster time replaces it.
        if (besttime == 0)
        {
            database.SetBestTime(PackSelection.puzzlename, Timetaken.ToString());
        }
        else if (Timetaken < besttime)
        {
            database.SetBestTime(PackSelection.puzzlename, Timetaken.ToString());
        }
        Ads_Script.current.ShowFullScreenAd();
        // WinCanvas is activated before the star lookups because GameObject.Find returns only
        // active objects.
        WinCanvas.SetActive(true);
        // Loses one star per started minute: under 60 s gives 5 stars and under 120 s gives 4,
        // down to 1 at 240 s or more; the 135 s example gives 3 and colors Star1 to Star3.
        if(Timetaken < 60)
        {
            database.SetStarsonPuzzle(PackSelection.puzzlename,"5");
            for (int i = 1; i < 6; i++)
                GameObject.Find("Star" + i).GetComponent<Text>().color = Color.yellow;
        }
        else if(Timetaken < 120)
        {
            database.SetStarsonPuzzle(PackSelection.puzzlename, "4");
            for (int i = 1; i < 5; i++)
                GameObject.Find("Star" + i).GetComponent<Text>().color = Color.yellow;
        }
        else if (Timetaken < 180)
        {
            database.SetStarsonPuzzle(PackSelection.puzzlename, "3");
            for (int i = 1; i < 4; i++)
                GameObject.Find("Star" + i).GetComponent<Text>().color = Color.yellow;
        }
        else if (Timetaken < 240)
        {
            database.SetStarsonPuzzle(PackSelection.puzzlename, "2");
            for (int i = 1; i < 3; i++)
                GameObject.Find("Star" + i).GetComponent<Text>().color = Color.yellow;
        }
        else
        {
            database.SetStarsonPuzzle(PackSelection.puzzlename, "1");
            GameObject.Find("Star1").GetComponent<Text>().color = Color.yellow;

        }
    }
    /// <summary>
    /// Ends a drag or a hint: scores InputString, then always resets the selection so the next
    /// touch starts a new line.
    /// </summary>
    public void CheckStatus()
    {
        // An empty selection skips matching; found is false at this point because every call
        // resets it at the end.
        if (InputString != string.Empty)
        {
            found = CompareString();
        }

        if (found)
        {
            if (SettingsScript.SoundsStatus.Equals("ON"))
            {
                audioSource.clip = RightClip;
                audioSource.Play();
            }

            numberofdetected++;
            // Turning the bar green marks it as kept, so the cleanup below and the next
            // ColorFirstToLast both leave it alone.
            go.GetComponent<Image>().color = CorrectSpriteColor;
            ColorCorrectWord();
            InputString = string.Empty;
            WordsFound.GetComponent<Text>().text = numberofdetected + " / " + ArrangeGrid.numberofwords;
            headerText.color = Color.black;

            // PuzzleCompleted runs half a second later through Invoke, after this call has
            // finished resetting the drag state.
            if (numberofdetected == 8)
            {
                Invoke("PuzzleCompleted", 0.5f);
            }
        }
        else
        {
            if (SettingsScript.SoundsStatus.Equals("ON"))
            {
                // A release made when no cell was touched plays no sound.
                if (TouchedBlocks.Count > 0)
                {
                    audioSource.clip = WrongClip;
                    audioSource.Play();
                    UnityEngine.Debug.Log("Wrong");
                }
            }
        }

        TouchedBlocks.Clear();
        // A bar that was not turned green belongs to a missed attempt and is removed.
        if (go != null && go.GetComponent<Image>().color != CorrectSpriteColor)
            Destroy(go);
        found = false;
        firstTouched = null;
        lastTouched = null;
        firstcol = 0;
        firstrow = 0;
        lastcol = 0;
        diagonalhandler = 0;
        lastrow = 0;
        objectsArray.Clear();
        InputString = string.Empty;
        headerText.text = InputString;
    }

	/// <summary>
	/// Polled by Update every frame; it is cleared before DoneWatchingVideo runs, so each setting
	/// causes one reveal.
	/// </summary>
	public static bool VideoShown = false;
    void Update()
    {
        // Escape does one of three things: it closes the pause menu and resumes, it steps back
        // from settings to the pause menu, or during play it pauses the game the way PauseGame
        // does, without the tap sound.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(PauseMenuCanvas.activeInHierarchy)
            {
                PauseMenuCanvas.SetActive(false);
                
                SettingsCanvas.SetActive(false);
                Time.timeScale = 1;
            }
            else if(SettingsCanvas.activeInHierarchy)
            {
                PauseMenuCanvas.SetActive(true);
                SettingsCanvas.SetActive(false);
            }
            else if(GameCanvas.activeInHierarchy)
            {
				Ads_Script.current.ShowUnitySimpleVideo ();

                PauseMenuCanvas.SetActive(true);
                SettingsCanvas.SetActive(false);
                Time.timeScale = 0;
            }
        }

		if (VideoShown) {
			VideoShown = false;
			DoneWatchingVideo (true);
		}
        // Releasing the mouse or finger ends the drag; CheckStatus runs 0.1 s later rather than in
        // this frame.
        if (Input.GetMouseButtonUp(0))
        {
            Invoke("CheckStatus", 0.1f);
        }

      
    }
    /// <summary>
    /// Used by the upward vertical case, which reads cells from top to bottom and then flips the
    /// result.
    /// </summary>
    private string Reverse(string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }
    /// <summary>
    /// Acts like a finished drag over a random unfound word. It marks its end cells, lets
    /// ColorFirstToLast read and highlight the line, and lets CheckStatus credit it.
    /// </summary>
    public void RevealRandomWord()
    {
        if (ArrangeGrid.UnfoundWords.Count > 0)
        {
            mtimer.Reset();
            // With int arguments, Random.Range excludes its upper bound, so ind is always a valid
            // index into the copied key list.
            int ind = UnityEngine.Random.Range(0, ArrangeGrid.UnfoundWords.Count);
            List<string> wordslist = new List<string>();
            foreach (var key in ArrangeGrid.UnfoundWords.Keys)
            {
                wordslist.Add(key);
            }

            string SelectedWord = wordslist[ind];
            List<Point> points;
            ArrangeGrid.UnfoundWords.TryGetValue(SelectedWord, out points);
            // Points hold X as the column and Y as the row, so cell names are built as
            // "row/column"; only the first and last points are needed to draw the line.
            Point p = points[0];
            Point q = points[points.Count - 1];
            string objname1 = p.Y + "/" + p.X;
            string objname2 = q.Y + "/" + q.X;
            GameObject startobj = GameObject.Find(objname1);
            GameObject endobj = GameObject.Find(objname2);

            TouchedBlocks.Clear();
            // Filling TouchedBlocks makes the hint look like a real drag to CheckStatus.
            foreach(Point selectedpoint in points)
            {
                string tmpstr = selectedpoint.Y + "/" + selectedpoint.X;

                GameObject selectedpointobj = GameObject.Find(tmpstr);
                TouchedBlocks.Add(selectedpointobj);
                lastTouched = selectedpointobj;
            }
            headerText.color=Color.gray;


            // ColorFirstToLast reads the word back from the grid between the two end cells, and
            // CheckStatus then credits it like a find by the player.
            ColorFirstToLast(startobj, endobj);

            CheckStatus();
        }
    }
    /// <summary>
    /// Classifies the segment from first to last as a single cell, a row, a column or one of four
    /// diagonals. It replaces the highlight with a bar sized and rotated to cover the segment, and
    /// reads the letters into InputString starting at the first cell. A segment that fits no case
    /// leaves the bar and InputString as they were.
    /// </summary>
    private void ColorFirstToLast(GameObject first, GameObject last)
    {
        rowinput = string.Empty;
        colinput = string.Empty;
        diagonalinput = string.Empty;
        // These locals hide the fields of the same names; this method never writes those fields.
        int firstrow = 0;
        int lastrow = 0;
        int firstcol = 0;
        int lastcol = 0;

        // A cell's own name is its column number and its parent's name is its row number;
        // int.Parse throws if either one is not numeric.
        GameObject row1 = first.transform.parent.gameObject;
        GameObject row2 = last.transform.parent.gameObject;
        firstrow = int.Parse(row1.name);
        firstcol = int.Parse(first.name);
        lastrow = int.Parse(row2.name);
        lastcol = int.Parse(last.name);

        // Flattens (row, column) to one number, assuming 11 columns per row; for example, row 3,
        // column 2 gives 2 + 2*11 = 24.
        int singlenumcheckfirst = firstcol + (firstrow - 1) * 11;
        int singlenumchecklast = lastcol + (lastrow - 1) * 11;
        // Makes sure go exists before the branches read its color; every matching branch then
        // replaces it with a fresh bar.
        if (go == null)
        {
            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
        }

        // Single cell: the bar is a small square over that cell, and InputString is that cell's
        // letter.
        if (firstrow == lastrow && firstcol == lastcol)
        {
            if (go.GetComponent<Image>().color != CorrectSpriteColor)
                Destroy(go);

            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
            GameObject cell = GameObject.Find(firstrow + "/" + firstcol);
            InputString = cell.GetComponentInChildren<Text>().text;
            headerText.text = InputString;
            go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 - 16, first.transform.position.y*60, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(0.2f, 0.2f, 1);
        }
        else if (firstrow == lastrow)
        {
            // Same row: a rightward drag reads columns upward; a leftward drag reads them
            // downward, with the pivot moved to the right edge so the bar extends left.
            if (firstcol < lastcol)
            {
                if (go.GetComponent<Image>().color != CorrectSpriteColor)
                    Destroy(go);

                go = Instantiate(detectcolor);
                go.name = "ColorDetect";
                go.SetActive(true);
                go.transform.SetParent(detectcolorparent.transform);
                go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x*60-16, first.transform.position.y * 60, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
                // Width grows with the span: steps × cell width × 6.5 + 250, so 3 steps over
                // 20-wide cells gives 3*20*6.5 + 250 = 640.
                go.GetComponent<RectTransform>().sizeDelta = new Vector2((lastcol - firstcol) * last.GetComponent<RectTransform>().sizeDelta.x*6.5f +250, 200);
                // The header and InputString are refreshed on every step and end up holding the
                // full word read from the first cell.
                for (int i = firstcol; i <= lastcol; i++)
                {
                    GameObject cell = GameObject.Find(firstrow + "/" + i);
                    rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                    headerText.text = rowinput;
                    InputString = rowinput;
                }
            }
            else
            {
                if (go.GetComponent<Image>().color != CorrectSpriteColor)
                    Destroy(go);
                go = Instantiate(detectcolor);
                go.name = "ColorDetect";
                go.SetActive(true);
                go.transform.SetParent(detectcolorparent.transform);
                go.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
                go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 + 15, first.transform.position.y * 60 - 15, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
                go.GetComponent<RectTransform>().sizeDelta = new Vector2((firstcol - lastcol) * last.GetComponent<RectTransform>().sizeDelta.x * 6.5f +250, 200);
                for (int i = firstcol; i >= lastcol; i--)
                {
                    GameObject cell = GameObject.Find(firstrow + "/" + i);
                    rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                    headerText.text = rowinput;
                    InputString = rowinput;
                }
            }
        }
        else if (firstcol == lastcol)
        {
            // Same column: the bar is rotated 90 degrees, and a downward drag reads rows from
            // first to last.
            if (lastrow > firstrow)
            {
                if (go.GetComponent<Image>().color != CorrectSpriteColor)
                    Destroy(go);

                go = Instantiate(detectcolor);
                go.name = "ColorDetect";
                go.SetActive(true);
                go.transform.SetParent(detectcolorparent.transform);
                go.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
                go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 + 16, first.transform.position.y * 60+16, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
                go.GetComponent<RectTransform>().sizeDelta = new Vector2((lastrow - firstrow) * last.GetComponent<RectTransform>().sizeDelta.x * 6.5f +250, 200);
                go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 90);
                for (int i = firstrow; i <= lastrow; i++)
                {
                    GameObject cell = GameObject.Find(i + "/" + firstcol);
                    rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                    headerText.text = rowinput;
                    InputString = rowinput;
                }
            }
            else if (firstrow > lastrow)
            {
                if (go.GetComponent<Image>().color != CorrectSpriteColor)
                    Destroy(go);
                go = Instantiate(detectcolor);
                go.name = "ColorDetect";
                go.SetActive(true);
                go.transform.SetParent(detectcolorparent.transform);
                go.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
                go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 - 15, first.transform.position.y * 60 - 15, 0);
                go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
                go.GetComponent<RectTransform>().sizeDelta = new Vector2((firstrow - lastrow) * last.GetComponent<RectTransform>().sizeDelta.x * 6.5f +250, 200);
                go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 90);
                // An upward drag reads from the top row down, and Reverse then restores drag
                // order; dragging from row 5 to row 3 over cells reading "CAT" from the top yields
                // "TAC".
                for (int i = lastrow; i <= firstrow; i++)
                {
                    GameObject cell = GameObject.Find(i + "/" + firstcol);
                    rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                    headerText.text = Reverse(rowinput);
                    InputString = Reverse(rowinput);
                }
            }
        }
        else if (singlenumchecklast == singlenumcheckfirst + 12 * (lastcol - firstcol) && singlenumchecklast > singlenumcheckfirst)
        {
            // Down-right diagonal: each step adds one row and one column, which raises the
            // flattened number by 12, so the test holds only on that diagonal; for example, (1,1)
            // is 1 and (3,3) is 25 = 1 + 12*2.
            if (go.GetComponent<Image>().color != CorrectSpriteColor)
                Destroy(go);

            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
            go.GetComponent<RectTransform>().pivot = new Vector2(1, 0);
            go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60, first.transform.position.y * 60 + 20, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
            // Diagonal widths use 9.2 in place of 6.5, which is about 6.5 × √2.
            go.GetComponent<RectTransform>().sizeDelta = new Vector2((lastcol - firstcol) * last.GetComponent<RectTransform>().sizeDelta.x * 9.2f +250, 200);
            go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 135);
            int i = firstrow;
            // The loop is bounded by the row counter i, and the column j advances alongside it.
            for (int j = firstcol; i <= lastrow; j++)
            {
                GameObject cell = GameObject.Find(i + "/" + j);
                rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                headerText.text = rowinput;
                InputString = rowinput;
                i++;
            }
        }
        else if (singlenumchecklast == singlenumcheckfirst + 10 * (lastrow - firstrow) && singlenumchecklast < singlenumcheckfirst)
        {
            // Up-right diagonal: each step is one row up and one column right, so -11 + 1 = -10
            // per row; for example, (3,1) is 23 and (1,3) is 23 + 10*(-2) = 3.
            if (go.GetComponent<Image>().color != CorrectSpriteColor)
                Destroy(go);

            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
            go.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
            go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 - 20, first.transform.position.y * 60, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2((lastcol - firstcol) * last.GetComponent<RectTransform>().sizeDelta.x * 9.2f + 250, 200);
            go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 45);
            int i = firstrow;
            for (int j = firstcol; j <= lastcol; j++)
            {
                GameObject cell = GameObject.Find(i + "/" + j);
                rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                headerText.text = rowinput;
                InputString = rowinput;
                i--;
            }
        }
        else if (singlenumchecklast == singlenumcheckfirst + 10 * (lastrow - firstrow) && singlenumchecklast > singlenumcheckfirst)
        {
            // Down-left diagonal: each step is one row down and one column left, so +11 - 1 = +10
            // per row; for example, (1,3) is 3 and (3,1) is 23.
            if (go.GetComponent<Image>().color != CorrectSpriteColor)
                Destroy(go);

            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
            go.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
            go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 +10, first.transform.position.y * 60 + 10, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
            // Uses firstcol - lastcol, which is positive here because the drag moves left.
            go.GetComponent<RectTransform>().sizeDelta = new Vector2((firstcol - lastcol) * last.GetComponent<RectTransform>().sizeDelta.x * 9.2f +250, 200);
            go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 45);
            int i = firstrow;
            for (int j = firstcol; i <= lastrow; j--)
            {
                GameObject cell = GameObject.Find(i + "/" + j);
                rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                headerText.text = rowinput;
                InputString = rowinput;
                i++;
            }
        }
        else if (singlenumchecklast == singlenumcheckfirst + 12 * (lastcol - firstcol) && singlenumchecklast < singlenumcheckfirst)
        {
            // Up-left diagonal: each step drops the flattened number by 12; for example, (3,3) is
            // 25 and (1,1) is 25 + 12*(-2) = 1.
            if (go.GetComponent<Image>().color != CorrectSpriteColor)
                Destroy(go);

            go = Instantiate(detectcolor);
            go.name = "ColorDetect";
            go.SetActive(true);
            go.transform.SetParent(detectcolorparent.transform);
            go.GetComponent<RectTransform>().pivot = new Vector2(1, 0.5f);
            go.GetComponent<RectTransform>().localPosition = new Vector3(first.transform.position.x * 60 + 10, first.transform.position.y * 60 - 10, 0);
            go.GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2((firstcol - lastcol) * last.GetComponent<RectTransform>().sizeDelta.x * 9.2f +250, 200);
            go.GetComponent<RectTransform>().Rotate(go.GetComponent<RectTransform>().position, 315);
            int i = firstrow;
            for (int j = firstcol; j >= lastcol; j--)
            {
                GameObject cell = GameObject.Find(i + "/" + j);
                rowinput = rowinput + cell.GetComponentInChildren<Text>().text;
                headerText.text = rowinput;
                InputString = rowinput;
                i--;
            }
        }
    }
    /// <summary>
    /// Takes each newly touched cell. The first call of a drag fixes the anchor, every call moves
    /// the end, and the whole line is redrawn from anchor to end each time.
    /// </summary>
    public void UpdateString(GameObject touchedObject)
    {
        TouchedBlocks.Add(touchedObject);
        headerText.color = Color.gray;
        if (SettingsScript.SoundsStatus.Equals("ON"))
        {
            audioSource.clip = TapClip;
            audioSource.Play();
        }
        if (firstTouched == null)
        {
            firstTouched = touchedObject;
        }
        lastTouched = touchedObject;
        ColorFirstToLast(firstTouched, lastTouched);

    }
    

	/// <summary>
	/// Starts the rewarded video only while unfound words remain; the word itself is revealed
	/// later, through VideoShown and DoneWatchingVideo.
	/// </summary>
	public void ShowHint()
	{
		if (ArrangeGrid.UnfoundWords.Count > 0) {
			WatchVideo ();
		}
	}

	public void WatchVideo()
	{
		Ads_Script.current.ShowUnityRewardedVideo ();
	}

	public void watch()
	{
	}
	/// <summary>
	/// A true status reveals one unfound word; watchVideoEnable is set back to true in either case.
	/// </summary>
	public void DoneWatchingVideo(bool status)
	{
		if (status) {
			RevealRandomWord ();
		} else {

		}
		watchVideoEnable = true;

	}
}
