/*
 * Checks how Crossword lays words and how SqliteManager stores stars and best times. The board
 * tests fill small boards from row strings through the indexer, add a word and read the rows back.
 * Each database test points the persistent data path at a new temporary folder, so every one
 * starts from a database freshly made from puzzles.sql.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CrosswordTests
{
    static Crossword Board(params string[] rows)
    {
        Crossword board = new Crossword(rows.Length, rows[0].Length);
        for (int i = 0; i < rows.Length; i++)
            for (int j = 0; j < rows[i].Length; j++)
                board[i, j] = rows[i][j];
        return board;
    }

    static string Row(Crossword board, int row)
    {
        return new string(Enumerable.Range(0, board.GetBoard.GetLength(1)).Select(j => board[row, j]).ToArray());
    }

    [Fact]
    public void AWordCrossesAnotherOnlyOnTheSameLetter()
    {
        // Without right-to-left, CAT's only fit is down the middle column through the shared A, so
        // the result is fixed: 1 shared letter.
        Crossword board = Board("Z Z", "XAX", "Z Z");
        Assert.Equal(1f, board.AddWord("CAT"));
        Assert.Equal(new[] { "ZCZ", "XAX", "ZTZ" }, Enumerable.Range(0, 3).Select(i => Row(board, i)));
    }

    [Fact]
    public void NoPlaceLeavesTheBoardAsItWas()
    {
        Crossword board = Board("Z Z", "XBX", "Z Z");
        Assert.Equal(-1f, board.AddWord("CAT"));
        // A four-letter word cannot fit any line of a 3 by 3 board.
        Assert.Equal(-1f, new Crossword(3, 3).AddWord("CATS"));
        Assert.Equal(new[] { "Z Z", "XBX", "Z Z" }, Enumerable.Range(0, 3).Select(i => Row(board, i)));
    }

    [Fact]
    public void RecordedCellsReadEachWordFirstLetterFirst()
    {
        // Words may lie reversed and places are random, so ten boards are expected to give at
        // least one word running right to left or bottom to top.
        bool reversed = false;
        for (int run = 0; run < 10; run++)
        {
            Crossword board = new Crossword(11, 11) { inRTL = true };
            foreach (string word in new[] { "FOREST", "OAK", "PINE", "MAPLE", "BIRCH", "CEDAR", "MOSS", "WOODPECKER" })
            {
                if (board.AddWord(word) == -1f)
                    continue;
                // wordPlacedIn is static and keeps the last placement of each word, so it is read
                // straight after the word is added.
                List<Point> cells = Crossword.wordPlacedIn[word];
                Assert.Equal(word, new string(cells.Select(p => board[p.Y - 1, p.X - 1]).ToArray()));
                reversed |= cells[0].X > cells[1].X || cells[0].Y > cells[1].Y;
            }
        }
        Assert.True(reversed);
    }
}

public class SqliteManagerTests
{
    public SqliteManagerTests()
    {
        // xUnit builds a new instance for each test, so each test gets an empty folder and a new
        // database.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void StarsOfAPackAddUp()
    {
        SqliteManager db = new SqliteManager();
        string pack = db.getPacks()[0];
        List<string> puzzles = db.getPuzzlesOfPack(pack);
        Assert.Equal("0", db.getStarsonPack(pack));
        db.SetStarsonPuzzle(puzzles[0], "5");
        db.SetStarsonPuzzle(puzzles[1], "3");
        // A second manager opens the same file, showing the stores persist: the other puzzles stay
        // 0, so 5 plus 3 gives 8.
        Assert.Equal("8", new SqliteManager().getStarsonPack(pack));
    }

    [Fact]
    public void BestTimeIsZeroUntilATimeIsStored()
    {
        SqliteManager db = new SqliteManager();
        string puzzle = db.getPuzzlesOfPack(db.getPacks()[0])[0];
        Assert.Equal("0", db.getBestTime(puzzle));
        db.SetBestTime(puzzle, "125");
        Assert.Equal("125", new SqliteManager().getBestTime(puzzle));
    }
}
