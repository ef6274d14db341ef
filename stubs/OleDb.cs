// Stand-in for System.Data.OleDb and the Jet OLE DB provider, which run on Windows only: the
// routes database is a SQLite file, read through Microsoft.Data.Sqlite. Only the members that the
// gateways and Router call are here.
using System.ComponentModel;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// Opens the SQLite file named by the connection string's Data Source. A missing file is an
	/// error at Open; no new database is made.
	/// </summary>
	public class OleDbConnection
	{
		private SqliteConnection connection;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder settings = new DbConnectionStringBuilder();
			settings.ConnectionString = connectionString;

			SqliteConnectionStringBuilder sqliteSettings = new SqliteConnectionStringBuilder();
			sqliteSettings.DataSource = (string)settings["Data Source"];
			sqliteSettings.Mode = SqliteOpenMode.ReadWrite;
			// Without pooling, Close really closes the file.
			sqliteSettings.Pooling = false;
			connection = new SqliteConnection(sqliteSettings.ToString());
		}

		public void Open()
		{
			connection.Open();
		}

		public void Close()
		{
			connection.Close();
		}

		internal SqliteConnection SqliteConnection
		{
			get
			{
				return connection;
			}
		}
	}

	/// <summary>
	/// A stored procedure runs the saved query (a view) of that name; text runs as given.
	/// </summary>
	public class OleDbCommand
	{
		private SqliteCommand command = new SqliteCommand();
		private OleDbConnection connection;
		private string commandText;
		private CommandType commandType = CommandType.Text;

		public OleDbConnection Connection
		{
			get
			{
				return connection;
			}

			set
			{
				connection = value;
			}
		}

		public string CommandText
		{
			get
			{
				return commandText;
			}

			set
			{
				commandText = value;
			}
		}

		public CommandType CommandType
		{
			get
			{
				return commandType;
			}

			set
			{
				commandType = value;
			}
		}

		public SqliteParameterCollection Parameters
		{
			get
			{
				return command.Parameters;
			}
		}

		internal IDataReader ExecuteReader()
		{
			command.Connection = connection.SqliteConnection;
			if (CommandType.StoredProcedure == commandType)
				command.CommandText = "SELECT * FROM \"" + commandText.Replace("\"", "\"\"") + "\"";
			else
				command.CommandText = commandText;
			return command.ExecuteReader();
		}
	}

	public class OleDbDataAdapter : DataAdapter
	{
		private OleDbCommand selectCommand;

		public OleDbCommand SelectCommand
		{
			get
			{
				return selectCommand;
			}

			set
			{
				selectCommand = value;
			}
		}

		/// <summary>
		/// Loads the rows of the select command into the named table of the data set.
		/// </summary>
		public int Fill(DataSet dataSet, string srcTable)
		{
			using (IDataReader reader = selectCommand.ExecuteReader())
				return Fill(dataSet, srcTable, reader, 0, 0);
		}
	}

	/// <summary>
	/// Made and disposed by the gateways only: nothing writes a data set back to the database, so it
	/// makes no SQL.
	/// </summary>
	public class OleDbCommandBuilder : Component
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
		}
	}
}
