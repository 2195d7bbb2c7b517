using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board that a puzzle's words are laid on, as [row, column] from 0; ' ' is an empty cell.
/// </summary>
public class Crossword
{
	/// <summary>
	/// The cells of each laid word in letter order, X the column and Y the row, both from 1.
	/// </summary>
	public static Dictionary<string, List<Point>> wordPlacedIn = new Dictionary<string, List<Point>>();
	/// <summary>
	/// When true a word may also lie right to left or bottom to top.
	/// </summary>
	public bool inRTL;
	private char[,] _board;
	// Row and column steps of the directions: across, down, then the same two reversed.
	private static readonly int[] RowStep = { 0, 1, 0, -1 };
	private static readonly int[] ColumnStep = { 1, 0, -1, 0 };

	public Crossword(int rows, int columns)
	{
		_board = new char[rows, columns];
		Reset();
	}

	public char this[int row, int column]
	{
		get { return _board[row, column]; }
		set { _board[row, column] = value; }
	}

	public char[,] GetBoard
	{
		get { return _board; }
	}

	public void Reset()
	{
		for (int i = 0; i < _board.GetLength(0); i++)
			for (int j = 0; j < _board.GetLength(1); j++)
				_board[i, j] = ' ';
	}

	/// <summary>
	/// Lays the word at a random place that fits and returns how many of its letters it shares
	/// with words already laid; -1 when no place fits, leaving the board unchanged.
	/// </summary>
	public float AddWord(string word)
	{
		List<Tuple<int, int, int>> places = new List<Tuple<int, int, int>>();
		for (int direction = 0; direction < (inRTL ? 4 : 2); direction++)
			for (int row = 0; row < _board.GetLength(0); row++)
				for (int column = 0; column < _board.GetLength(1); column++)
					if (SharedLetters(word, row, column, direction) >= 0)
						places.Add(new Tuple<int, int, int>(row, column, direction));
		if (places.Count == 0)
			return -1f;

		Tuple<int, int, int> place = places[Random.Range(0, places.Count)];
		int shared = SharedLetters(word, place.Item1, place.Item2, place.Item3);
		List<Point> cells = new List<Point>();
		for (int i = 0; i < word.Length; i++)
		{
			int row = place.Item1 + i * RowStep[place.Item3];
			int column = place.Item2 + i * ColumnStep[place.Item3];
			_board[row, column] = word[i];
			cells.Add(new Point { X = column + 1, Y = row + 1 });
		}
		wordPlacedIn[word] = cells;
		return shared;
	}

	/// <summary>
	/// The letters that the word, first letter at row and column, shares with the board; -1 if
	/// it leaves the board or meets a different letter.
	/// </summary>
	private int SharedLetters(string word, int row, int column, int direction)
	{
		int shared = 0;
		for (int i = 0; i < word.Length; i++)
		{
			int r = row + i * RowStep[direction];
			int c = column + i * ColumnStep[direction];
			if (r < 0 || c < 0 || r >= _board.GetLength(0) || c >= _board.GetLength(1))
				return -1;
			if (_board[r, c] == word[i])
				shared++;
			else if (_board[r, c] != ' ')
				return -1;
		}
		return shared;
	}
}
