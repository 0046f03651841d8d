// Stands in for the SQLite wrapper's SQLiteQuery: a command of the package Microsoft.Data.Sqlite, its `?` bound in order.
using System;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
	private SqliteCommand command;
	private SqliteDataReader reader;

	public SQLiteQuery(SQLiteDB db, string query)
	{
		// Microsoft.Data.Sqlite binds by name only: each `?` outside quotes becomes ?1, ?2, ... in order.
		int count = 0;
		command = db.connection.CreateCommand();
		command.CommandText = Regex.Replace(query, "'[^']*'|\"[^\"]*\"|\\?", m => m.Value == "?" ? "?" + ++count : m.Value);
	}

	// Each Bind fills the next `?` of the query.
	public void Bind(string str)
	{
		BindNext(str);
	}

	public void Bind(byte[] blob)
	{
		BindNext(blob);
	}

	private void BindNext(object value)
	{
		command.Parameters.AddWithValue("?" + (command.Parameters.Count + 1), value ?? DBNull.Value);
	}

	// The first Step runs the statement; each Step moves to the next row and is false past the last one.
	public bool Step()
	{
		if (reader == null)
			reader = command.ExecuteReader();
		return reader.Read();
	}

	public string GetString(string field)
	{
		int column = reader.GetOrdinal(field);
		return reader.IsDBNull(column) ? null : reader.GetString(column);
	}

	public byte[] GetBlob(string field)
	{
		int column = reader.GetOrdinal(field);
		return reader.IsDBNull(column) ? null : reader.GetFieldValue<byte[]>(column);
	}

	public void Release()
	{
		if (reader != null)
			reader.Dispose();
		command.Dispose();
	}
}
