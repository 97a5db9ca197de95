/*
 * Runs the WebHelp helpers against a users table. It drops, recreates and seeds the table, then
 * reads it back three ways: as a DataSet table named "recordSet", as one field returned as a
 * string, and through a forward-only reader. It then tests a role list and validates a single
 * value and a small form.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using WebHelp;

namespace Example
{
	/// <summary>
	/// 示例:像后台页面一样调用WebHelp
	/// </summary>
	class Program
	{
		static void Main()
		{
			//建表并写入几行,每次运行都重新开始
			new ADOHelper().ExecuteUpdate("DROP TABLE IF EXISTS users; CREATE TABLE users(name TEXT, roles TEXT);"
				+ " INSERT INTO users VALUES('张三','admin,editor'),('李四','reader')");

			Console.WriteLine("ExecuteGet:");
			foreach (DataRow row in new ADOHelper().ExecuteGet("SELECT * FROM users").Tables["recordSet"].Rows)
			{
				Console.WriteLine("  " + row["name"] + " " + row["roles"]);
			}

			string roles = new ADOHelper().ExecuteGetStr("SELECT roles FROM users WHERE name='张三'", "roles");
			Console.WriteLine("ExecuteGetStr: " + roles);

			Console.WriteLine("ExecuteRead:");
			// A named instance is kept here because DisposeD must be called on the same helper
			// that opened the reader.
			ADOHelper helper = new ADOHelper();
			OleDbDataReader reader = helper.ExecuteRead("SELECT name FROM users");
			while (reader.Read())
			{
				Console.WriteLine("  " + reader["name"]);
			}
			// DisposeD comes only after the loop; the tests show that Read on this reader throws
			// InvalidOperationException once DisposeD has run.
			helper.DisposeD();

			// IsIn matches whole comma-separated entries, so "editor" is found here but "edit"
			// would not be.
			Console.WriteLine("IsIn(" + roles + ", editor): " + Stringhelp.IsIn(roles, "editor"));

			string msg;
			bool ok = Validator.CheckValueType("someone@mail", CheckType.IsEMail, out msg);
			Console.WriteLine("CheckValueType(someone@mail, IsEMail): " + ok + " " + msg);

			//一个有错误字段的表单
			ArrayList form = new ArrayList();
			// The tests show ValidateList returns only failing items, so this passing 20 adds no
			// row.
			form.Add(new ValidateInfo("年龄", "20", CheckType.IsInt));
			form.Add(new ValidateInfo("生日", "2003-2-30", CheckType.IsDate));
			foreach (DataRow row in Validator.ValidateList(form).Rows)
			{
				Console.WriteLine("ValidateList: " + row["MainCaption"] + " " + row["Value"] + " " + row["ValidateMessage"]);
			}
		}
	}
}
