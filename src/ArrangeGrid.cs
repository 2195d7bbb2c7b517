/*
 * Builds an 11-by-11 word-search puzzle for the selected puzzle name and shows it in a grid of UI
 * text cells. Start resets the shared static state, shows the stored best time and runs PlaceWords
 * as a coroutine. Half a second later it turns off the layout groups. PlaceWords loads the
 * puzzle's words from the database and tries to lay a few short words diagonally, writing straight
 * into the Crossword board. It then adds words through Crossword.AddWord until eight are placed,
 * restarting itself after repeated failures. Finally it copies the board into the cells, lists the
 * picked words, fills blank cells and records each word's points in UnfoundWords.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine;

public class ArrangeGrid : MonoBehaviour {
	public GameObject CorrectWordParent,TextBlock,CorrectWord,WordsFound, WinCanvas, GameCanvas, BestTime;
	public GameObject Row1,Row2,Row3,Row4,Row5, Row6, Row7, Row8, Row9,Row10,Row11;
	public Font GridFont;

	private bool PuzzlePopulated=true;
	/// <summary>
	/// Static, so it outlives this component; PlaceWords clears it before each build and fills it
	/// with every word placed on the board.
	/// </summary>
	public static List<string> PickedWordsList = new List<string>();
	List<string> instantiatedWordsList = new List<string> ();
	/// <summary>
	/// Counts diagonal attempts across every PlaceWords run on this instance and is not reset, so
	/// once it passes 3 any single failed diagonal ends the diagonal phase.
	/// </summary>
	int diagonaltries=0;
	/// <summary>
	/// Maps each picked word to the board points it occupies; filled at the end of PlaceWords from
	/// Crossword.wordPlacedIn.
	/// </summary>
	public static Dictionary<string,List<Point>> UnfoundWords = new Dictionary<string, List<Point>>();
	/// <summary>
	/// While zero, PlaceWords derives it from the pack's word count; while nonzero, each PlaceWords
	/// run lowers it by one, so restarts ask for fewer diagonals.
	/// </summary>
	private int minimumdiagonals;
	private Crossword _board = new Crossword(11, 11);
	public static int numberofwords;

	public int column, row;
	/// <summary>
	/// The static maps are cleared first because UnfoundWords.Add in PlaceWords throws on a key
	/// left over from an earlier game.
	/// </summary>
	void Start() { 
		Crossword.wordPlacedIn.Clear ();
		ArrangeGrid.UnfoundWords.Clear ();
		numberofwords = 0;
		BestTime.GetComponent<Text> ().text = "00:00";
		SetBestTime ();
		WinCanvas.SetActive (false);
		StartCoroutine (PlaceWords ());
		Invoke ("disable_layout", 0.5f);
	}
	void disable_layout(){
		Row1.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row2.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row3.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row4.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row5.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row6.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row7.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row8.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row9.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row10.GetComponent<HorizontalLayoutGroup>().enabled = false;
		Row11.GetComponent<HorizontalLayoutGroup>().enabled = false;

		TextBlock.GetComponent<VerticalLayoutGroup>().enabled = false;

	}

	/// <summary>
	/// Cells are found by the name pattern row/column/Text with both indices from 1 to 11. Every
	/// cell is restyled, but only cells still showing a space or '*' get a random character with a
	/// code from 65 to 89, because the int Range overload excludes 90.
	/// </summary>
	void PopulateRandomGrid(){
		for (int i = 1; i <= 11; i++) {
			for (int j = 1; j <= 11; j++) {
				string cellName = i + "/" + j + "/Text";
				GameObject cell= GameObject.Find (cellName);
				Text text = cell.GetComponent<Text> ();
				text.resizeTextForBestFit=false;
				text.fontSize = 22;
				text.font = GridFont;
				int rnd= UnityEngine.Random.Range (65, 90);
				if (text.text == " " || text.text == "*") {
					text.text = ((char)rnd).ToString ();
				}
			}
		}
	}
	static int Comparer( string a, string b )
	{
		int ret = a.Length.CompareTo( b.Length );
		return ret==0 ? a.CompareTo(b) : ret;   
	}

	/// <summary>
	/// Writes word into _board from (row, col), stepping dirx along the first index and diry along
	/// the second per letter. It returns false without writing if a bound check fails or any target
	/// cell is not a space. For a 4-letter word moving in the positive direction, row + 4 &gt;= 11
	/// rejects any start of 7 or more.
	/// </summary>
	bool PlaceDiagonals(string word, int row, int col, int dirx, int diry){

		if (dirx > 0 && row + word.Length >= 11)
			return false;

		if (dirx < 0 && row - word.Length < 0)
			return false;

		if (diry > 0 && col + word.Length >= 11)
			return false;

		if (diry < 0 && col - word.Length < 0)
			return false;

		if (col == 10)
			return false;

		// Every cell is checked before any is written, so a rejected word leaves no partial
		// letters on the board.
		char[] chars = word.ToCharArray ();
		for (int i = 0; i < chars.Length; i++) {
			if (_board[(i * dirx) + row, (i * diry) + col] != ' ')
				return false;
		}

		for (int i = 0; i < chars.Length; i++) {
				_board [(i * dirx) + row, (i * diry) + col] = chars [i];
						
		}
		
		return true;
	}
	IEnumerator PlaceWords(){
		instantiatedWordsList.Clear ();
		PickedWordsList.Clear ();

		// Removes the word labels from an earlier run, which InstantiateWords tagged "Correct", so
		// a restart does not duplicate the list.
		GameObject[] corrects = GameObject.FindGameObjectsWithTag ("Correct");
		foreach (var correct in corrects){
			Destroy (correct);
		}


		int tries = 0;
		_board.Reset ();
		_board.inRTL = true;


		// A space marks a free cell: PlaceDiagonals only writes into spaces, and
		// PopulateRandomGrid later fills any that are left.
		for(int i = 0; i<11;i++)
		{
			for(int j = 0; j<11;j++)
			{
				_board[i,j] = ' ';
			}
		}
		SqliteManager db = new SqliteManager ();
		List<string> WordsOfPack = db.getwordsofpuzzle (PackSelection.puzzlename);
		string[] Words = WordsOfPack.ToArray ();

		numberofwords = 0;
	int wordpick = 0;
		
		int pickedwords = 0;
		// Fewer words or one of the listed puzzle names means fewer diagonals. For example, 27
		// words gives 2, while 60 or more leaves it at 0.
		if (minimumdiagonals == 0) {
		if (WordsOfPack.Count < 20 || PackSelection.puzzlename == "MANHUNT" || PackSelection.puzzlename == "HAPPY HOLIDAYS" || PackSelection.puzzlename=="AMERICAN INVENTIONS" || PackSelection.puzzlename == "AUTOMOBILIA" || PackSelection.puzzlename == "TAR-GET PRACTICE" || PackSelection.puzzlename == "REALLY BIG CITIES" )
						minimumdiagonals = 0;
		else 
			if (WordsOfPack.Count < 25 || PackSelection.puzzlename == "WRECK-IT RAFT" || PackSelection.puzzlename == "NATIONAL PARKS" )
				minimumdiagonals = 1;
			else 
				if (WordsOfPack.Count < 30)
					minimumdiagonals = 2;
				else
					if (WordsOfPack.Count < 35)
						minimumdiagonals = 3;
					else
						if (WordsOfPack.Count < 60)
							minimumdiagonals = 4;
		}
		else
		{
			minimumdiagonals--;
		}
		int numberofdiagonals = 0;
		if (minimumdiagonals > 0)
			numberofdiagonals = minimumdiagonals ;

		int numberofplaceddiagonals=0;
		bool diagonalPlaced = false;

		// Picks random unused words and tries only those shorter than five letters. Start indices
		// run from 0 to 10 minus the word length.
		while (pickedwords < numberofdiagonals) {
			wordpick = UnityEngine.Random.Range (0, Words.Length);
			int row = UnityEngine.Random.Range (0, 11 - Words[wordpick].Length);
			int col = UnityEngine.Random.Range (0, 11 - Words[wordpick].Length);
			string word = string.Empty;
			if (PickedWordsList.Contains (Words [wordpick]))
				continue;
			else
				word = Words [wordpick];
			if (word != string.Empty && word.Length<5) {
				diagonaltries++;
					// The number already placed picks the direction: increasing row and column
					// first, then decreasing row from the mirrored row, then decreasing column
					// from the mirrored column, then both decreasing.
					if (pickedwords == 0)
						diagonalPlaced = PlaceDiagonals (word, row, col, 1, 1);
					else 
						if (pickedwords == 1)
							diagonalPlaced = PlaceDiagonals (word, 10 - row, col, -1, 1);
						else
							if (pickedwords == 2)
								diagonalPlaced = PlaceDiagonals (word, row, 10 - col, 1, -1);
							else
								diagonalPlaced = PlaceDiagonals (word, 10 - row, 11 - col, -1, -1);
				
				if (diagonalPlaced) {
					numberofplaceddiagonals++;
					PickedWordsList.Add (word);
					numberofwords++;
					pickedwords++;
					// Blanking the entry marks the word as used for the second loop, which skips
					// empty entries.
					Words[wordpick]=string.Empty;
					word = string.Empty;
				}
				else
				if(diagonaltries>3)
				{
					break;
				}
				
			}
		}
		Debug.Log ("DiagonalPlace " + numberofplaceddiagonals);
		// Placed diagonals count toward the second phase's total of eight words.
		pickedwords = numberofplaceddiagonals;
		while (pickedwords<8) {
			wordpick = UnityEngine.Random.Range (0, Words.Length);
			if (Words [wordpick] != string.Empty) {
						float placed = _board.AddWord (Words  [wordpick]);

						// A result of -1 is treated as a failed placement.
						if (placed == -1f) {
								tries++;
								// On the fourth failure the whole build starts over in a new
								// coroutine, which clears the lists and resets the board, and this
								// run ends.
								if (tries > 3) {
										tries = 0;
										StartCoroutine (PlaceWords ());
										yield break;
								}
						} else {
								if (!PickedWordsList.Contains (Words [wordpick]))
										PickedWordsList.Add (Words [wordpick]);
								pickedwords++;
								numberofwords++;
								Words [wordpick] = string.Empty;
						}
				}
		}

		// Board index [i, j] goes to the cell named (i + 1)/(j + 1)/Text, so [0, 0] fills
		// 1/1/Text.
		char[,] board = _board.GetBoard;
		for (int i = 0; i < 11; i++) {
						for (int j = 0; j < 11; j++) {
							PlaceInRowCharacter(board [i, j],i + 1,j+ 1);
						}
				}

		InstantiateWords (PickedWordsList);
		// This must follow the copy above, because only cells still blank receive random
		// characters.
		PopulateRandomGrid ();
		foreach (var key in Crossword.wordPlacedIn.Keys) {
			if (!PickedWordsList.Contains (key))
				continue;
			List<Point> points;
			Crossword.wordPlacedIn.TryGetValue (key, out points);
			// Dictionary.Add throws on a duplicate key, so UnfoundWords must be empty beforehand.
			UnfoundWords.Add(key,points);
			Debug.Log (key);
			// Each point is logged as an X,Y pair followed by '|'.
			string linepositions = string.Empty;
			foreach (var point in points) {
				linepositions = linepositions + point.X + "," + point.Y + "|";
			}
			Debug.Log (linepositions);
		}

		yield return null;

	}

	/// <summary>
	/// Row and column are 1-based to match the cell names.
	/// </summary>
	void PlaceInRowCharacter(char word, int row, int column) {
		string cellName = row + "/" + column + "/Text";
		GameObject cell= GameObject.Find (cellName);
		Text text = cell.GetComponent<Text> ();
		text.text = word.ToString();

		}
		
	/// <summary>
	/// The stored best time is a count of seconds, and int.Parse throws if it is not a whole
	/// number. For example, 125 gives 2 minutes and 5 seconds and shows as 02:05, since each branch
	/// pads a part below 10 with a leading zero.
	/// </summary>
	void SetBestTime(){
		string secs = new SqliteManager ().getBestTime (PackSelection.puzzlename);
		int time = int.Parse (secs);
		int minutes = time / 60;
		int seconds = time % 60;
		if (minutes < 10 && seconds < 10) {
						BestTime.GetComponent<Text> ().text = 0 + "" + minutes + ":0" + seconds;
				}
		if (minutes < 10 && seconds >= 10) {
						BestTime.GetComponent<Text> ().text = 0 + "" + minutes + ":" + seconds;
				}
		if (minutes >= 10 && seconds < 10) {
						BestTime.GetComponent<Text> ().text = minutes + ":0" + seconds;
				}
		if (minutes >= 10 && seconds >= 10) {
						BestTime.GetComponent<Text> ().text = minutes + ":" + seconds;
				}
	}

	/// <summary>
	/// Shows labels for up to eight words, drawing random picks until one not yet shown comes up.
	/// It stops early once the shown count equals words.Count.
	/// </summary>
	public void InstantiateWords(List<string> words){
		for (int i = 0; i < 8;){
			if (i == words.Count)
					break;
			int rndWord = UnityEngine.Random.Range (0, words.Count);
			string word = words[rndWord];
			if (instantiatedWordsList.Contains (word))
				continue;
			GameObject wordUI = Instantiate (CorrectWord, Vector3.zero, Quaternion.identity) as GameObject;
			wordUI.tag = "Correct";
			wordUI.SetActive(true);
			wordUI.transform.SetParent(CorrectWordParent.transform);
			wordUI.GetComponentInChildren<Text>().text = word;
			wordUI.transform.localScale = Vector3.one;
			i++;
			instantiatedWordsList.Add (word);
			
		}
	}


		
}
