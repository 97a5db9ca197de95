/*
 * Runs SQL text through an OleDb connection whose connection string is read once from the
 * ConnectionString app setting and cached statically. Each instance holds one connection. A query
 * method opens it if needed and runs the command, then DisposeD closes it and builds a new
 * unopened one, so the same instance can serve another call. ExecuteGet and ExecuteGetStr fill a
 * DataSet table named recordSet, ExecuteUpdate runs a non-query, and ExecuteRead hands back a live
 * reader and leaves its connection open.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace WebHelp
{
	/// <summary>
	/// ADO.NET调用公共类
	/// </summary>
	public class ADOHelper
	{

        #region 变量声明，构造函数

        /// <summary>
        /// The instance's working connection, replaced by DisposeD with a new unopened one built
        /// from the cached connection string.
        /// </summary>
        OleDbConnection con;
		private static string m_ConnectionString;

		public ADOHelper()
		{
			this.con =new OleDbConnection(ConnectionString()); 
		}

        #endregion

        #region 通过SQL语句获得查询的数据集

        public DataSet ExecuteGet(string cmd)
		{
			CheckConnection();
			DataSet ds = new DataSet();
			try
			{				
				OleDbCommand ocmd =new OleDbCommand(cmd,con);
				OleDbDataAdapter da= new OleDbDataAdapter();
				da.SelectCommand=ocmd; 
				da.Fill(ds,"recordSet");
			}
			catch(System.Data.SqlClient.SqlException SqlEx) //错误的SQL.
			{
				throw new Exception("错误的SQL",SqlEx);
			}
			finally
			{
				con.Close();
				con.Dispose();
				// By now the connection is already closed, so DisposeD skips its close step and
				// only builds a fresh connection for the next call.
				DisposeD();
			}
			return ds;
		}

		//直接返回的是string类型
		public string ExecuteGetStr(string cmd,string column)
		{
			CheckConnection();
			DataSet ds=new DataSet();
			try
			{
				OleDbCommand ocmd=new OleDbCommand(cmd,con);
				OleDbDataAdapter da = new OleDbDataAdapter();
				da.SelectCommand=ocmd;
				da.Fill(ds,"recordSet");          
				// Only the named column of the first row is read; an empty result makes Rows[0]
				// throw, and a database null comes back as an empty string through
				// Convert.ToString.
				return Convert.ToString(ds.Tables[0].Rows[0][column]);
			}
			catch(System.Data.SqlClient.SqlException SqlEx) 
			{
				throw new Exception("错误的SQL",SqlEx);
			}	
			finally
			{
				DisposeD();
			}
		}
	

		//直接返回OleDbDataReader类型
		public OleDbDataReader ExecuteRead(string cmd)
		{
			DRCheckConnection();

			try
			{
				OleDbCommand ocmd = new OleDbCommand(cmd,con);
				// There is no finally here because the reader needs the open connection, so the
				// connection stays open after return.
				return ocmd.ExecuteReader();
			}
			catch(System.Data.SqlClient.SqlException SqlEx) 
			{
				throw new Exception("错误的SQL",SqlEx); 
			}	
		}

		public void ExecuteUpdate(string cmd)
		{
			CheckConnection();
			try
			{
				OleDbCommand ocmd=new OleDbCommand(cmd,con);
				ocmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException SqlEx) //错误的SQL.
			{
				throw new Exception("错误的SQL",SqlEx);
			}
			finally
			{
				con.Close();
				con.Dispose();
				DisposeD();
			}
		}

        #endregion

        #region 检查数据库连接状态，打开和关闭数据库

        private void CheckConnection()
		{
			try
			{
				if(con.State!=ConnectionState.Open)
				{
					con.Open();
				}
			}
			catch(System.Data.SqlClient.SqlException SqlEx) //无法连接数据库.
			{
				throw new Exception ("无法连接数据库.",SqlEx);
			}
		}

		/// <summary>
		/// Opens only from Closed or Broken, so a connection that is Connecting, Open or Fetching
		/// is left as it is.
		/// </summary>
		private void DRCheckConnection()
		{
			try
			{
				if( (con.State==ConnectionState.Closed) | (con.State==ConnectionState.Broken))
				{
					con.Open();
				}
			}
			catch(System.Data.SqlClient.SqlException SqlEx) //无法连接数据库.
			{
				throw new Exception ("无法连接数据库.",SqlEx);
			}
		}

		/// <summary>
		/// 返回数据库的链接字符串
		/// </summary>
		public static string ConnectionString()
		{
			// The setting is read on the first call and cached for all instances; a missing key
			// throws, and since the field stays null the next call reads it again.
			if (m_ConnectionString == null)
			{
				m_ConnectionString=System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];     
				if (m_ConnectionString == null)
				{
					throw new Exception("无可用数据库连接");
				}
			}
			return m_ConnectionString;
		}

		/// <summary>
		/// 关闭数据库连接，释放连接
		/// </summary>
		public void DisposeD()
		{
			try
			{
				// Only a live connection is closed here; in every case the field then receives a
				// new connection.
				if (con.State == ConnectionState.Open 
					| con.State == ConnectionState.Connecting 
					| con.State == ConnectionState.Fetching) 
				{
					con.Close();
					con.Dispose();
				}
				con = new OleDbConnection(ConnectionString());
			}  
			catch (Exception e) 
			{
				throw new Exception("连接错误", e);
			}
		}
        #endregion 
	}
}
