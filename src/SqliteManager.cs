using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's packs, puzzles and words, and the best times and stars, in puzzles.db in the
/// persistent data folder. A missing database is made from StreamingAssets/puzzles.sql.
/// </summary>
public class SqliteManager
{
	private string connectionString;

	public SqliteManager()
	{
		string path = Path.Combine(Application.persistentDataPath, "puzzles.db");
		connectionString = "Data Source=" + path;
		if (!File.Exists(path))
			Query(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "puzzles.sql")));
	}

	public List<string> getPacks()
	{
		return Query("SELECT name FROM packs ORDER BY id");
	}

	public List<string> getPuzzlesOfPack(string pack)
	{
		return Query("SELECT name FROM puzzles WHERE pack = $0 ORDER BY id", pack);
	}

	public int getPuzzles(string pack)
	{
		return int.Parse(Query("SELECT COUNT(*) FROM puzzles WHERE pack = $0", pack)[0]);
	}

	public List<string> getwordsofpuzzle(string puzzle)
	{
		return Query("SELECT word FROM words JOIN puzzles ON words.puzzle = puzzles.id WHERE puzzles.name = $0 ORDER BY words.rowid", puzzle);
	}

	public string getStarsonPack(string pack)
	{
		return Query("SELECT SUM(stars) FROM puzzles WHERE pack = $0", pack)[0];
	}

	/// <summary>
	/// Whole seconds; "0" while no time is recorded.
	/// </summary>
	public string getBestTime(string puzzle)
	{
		return Query("SELECT besttime FROM puzzles WHERE name = $0", puzzle)[0];
	}

	public void SetBestTime(string puzzle, string seconds)
	{
		Query("UPDATE puzzles SET besttime = $1 WHERE name = $0", puzzle, seconds);
	}

	public void SetStarsonPuzzle(string puzzle, string stars)
	{
		Query("UPDATE puzzles SET stars = $1 WHERE name = $0", puzzle, stars);
	}

	/// <summary>
	/// Runs each statement of the SQL with the values as $0, $1, ... and returns the first
	/// column of the rows that it reads.
	/// </summary>
	private List<string> Query(string sql, params string[] values)
	{
		List<string> rows = new List<string>();
		using (SqliteConnection connection = new SqliteConnection(connectionString))
		{
			connection.Open();
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("$" + i, values[i]);
			using (SqliteDataReader reader = command.ExecuteReader())
				do
					while (reader.Read())
						rows.Add(reader.GetValue(0).ToString());
				while (reader.NextResult());
		}
		return rows;
	}
}
