// Stands in for the SQLite wrapper's SQLiteDB: a connection of the package Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection connection;

	// Creates the file when it does not exist.
	public void Open(string filename)
	{
		connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = filename }.ToString());
		connection.Open();
	}
}
