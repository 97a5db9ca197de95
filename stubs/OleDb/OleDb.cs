//===============================================================================
//Stand-in for System.Data.OleDb: OLE DB providers are Windows components, and
//NuGet's System.Data.OleDb throws on any other system. These classes hold only
//the members that ADOHelper and its callers use, and hand the work on to SQLite
//through Microsoft.Data.Sqlite. Connection string: "Data Source=FILE.db".
//===============================================================================
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 数据库连接
	/// </summary>
	public class OleDbConnection : IDisposable
	{
		internal readonly SqliteConnection Connection;
		private bool disposed;

		public OleDbConnection(string connectionString)
		{
			Connection = new SqliteConnection(connectionString);
		}

		public ConnectionState State
		{
			get { return Connection.State; }
		}

		//和OLE DB一样,释放过的连接不能再打开
		public void Open()
		{
			if (disposed)
			{
				throw new InvalidOperationException("连接已释放");
			}
			Connection.Open();
		}

		public void Close()
		{
			Connection.Close();
		}

		public void Dispose()
		{
			Connection.Dispose();
			disposed = true;
		}
	}

	/// <summary>
	/// SQL命令
	/// </summary>
	public class OleDbCommand
	{
		internal readonly SqliteCommand Command;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			Command = new SqliteCommand(cmdText, connection.Connection);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Command.ExecuteReader());
		}

		public int ExecuteNonQuery()
		{
			return Command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// 把查询结果填入数据集
	/// </summary>
	public class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }

		//把SelectCommand的行填入名为srcTable的表
		public void Fill(DataSet dataSet, string srcTable)
		{
			DataTable table = dataSet.Tables[srcTable] ?? dataSet.Tables.Add(srcTable);
			// In this stub Fill needs an open connection, unlike OleDbDataAdapter, which opens a
			// closed one itself.
			using (SqliteDataReader reader = SelectCommand.Command.ExecuteReader())
			{
				table.Load(reader);
			}
		}
	}

	/// <summary>
	/// 只进的读取器
	/// </summary>
	public class OleDbDataReader
	{
		private readonly SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public object this[string name]
		{
			get { return reader[name]; }
		}

		public bool Read()
		{
			return reader.Read();
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
