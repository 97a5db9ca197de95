/*
 * xUnit tests that pin the public behaviour of Validator, Stringhelp and ADOHelper. The Validator
 * tests fix the exact prompt texts, give a pass and a fail case for every check type, and check
 * that an empty value passes every type except IsNotEmpty. The ADOHelper tests reseed a news table
 * before each test. They read the private connection through reflection to check that it is closed
 * after each call, including calls that fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using Xunit;

namespace WebHelp.Tests
{
	public class ValidatorTests
	{
		[Fact]
		public void CheckValueTypeGivesPromptForBadValue()
		{
			string msg;
			Assert.True(Validator.CheckValueType("12", CheckType.IsInt, out msg));
			// "12a" fails IsInt, and the out message then holds the integer prompt.
			Assert.False(Validator.CheckValueType("12a", CheckType.IsInt, out msg));
			Assert.Equal("请输入正确的整数值！", msg);
		}

		[Fact]
		public void CheckValueTypeComparesPair()
		{
			string msg;
			// In the pair checks the first value must not exceed the second, so 5 against 3 fails,
			// and the message quotes both values.
			Assert.False(Validator.CheckValueType("5", "3", CheckType.IsCampareDecimal, out msg));
			Assert.Equal("“5”不能大于“3”！", msg);
			Assert.False(Validator.CheckValueType("2003-3-24", "2003-3-23", CheckType.IsCampareDate, out msg));
			// Only the closing quotes are checked, so the test does not depend on how the dates
			// are written inside the message.
			Assert.EndsWith("”！", msg);
		}

		[Fact]
		public void ValidateListTablesFailingItemsOnly()
		{
			ArrayList list = new ArrayList();
			list.Add(new ValidateInfo("年龄", "20", CheckType.IsInt));
			// "5100" has four digits, while the theory shows the six-digit 510001 passing.
			list.Add(new ValidateInfo("邮编", "5100", CheckType.IsPostCode));
			list.Add(new ValidateInfo("标题", "a'b", CheckType.HasNotDoc));
			DataTable table = Validator.ValidateList(list);
			Assert.Equal("Validate", table.TableName);
			// Two rows, in list order: 20 passes IsInt and is left out, while 邮编 and the
			// quote-bearing 标题 both fail.
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("邮编", table.Rows[0]["MainCaption"]);
			Assert.Equal("5100", table.Rows[0]["Value"]);
			Assert.Equal("请输入正确的邮政编码,如:510001", table.Rows[0]["ValidateMessage"]);
			Assert.Equal("标题", table.Rows[1]["MainCaption"]);
		}

		/// <summary>
		/// Each row gives the type, then a second value that only the two comparison types use,
		/// then a value that must pass with an empty message and one that must fail with a
		/// non-empty message. For IsCampareDecimal, 3 against 3 passes, so equal values are
		/// allowed.
		/// </summary>
		[Theory]
		[InlineData(CheckType.IsDecimal, "", "1.5", "1.5.1")]
		[InlineData(CheckType.IsInt, "", "-3", "1.5")]
		[InlineData(CheckType.IsDate, "", "2003-3-23", "2003-13-45")]
		[InlineData(CheckType.IsBool, "", "True", "yes")]
		[InlineData(CheckType.IsTelOrFax, "", "(020) 1234-5678", "020-1234x")]
		[InlineData(CheckType.IsEMail, "", "someone@mail.example", "@mail.example")]
		[InlineData(CheckType.IsNotEmpty, "", "x", " \t")]
		[InlineData(CheckType.IsPostCode, "", "510001", "51000a")]
		[InlineData(CheckType.IsCampareDecimal, "3", "3", "3.1")]
		[InlineData(CheckType.IsCampareDate, "2003-3-23", "2003-3-23", "2003-3-24")]
		[InlineData(CheckType.HasNotDoc, "", "ab", "'")]
		public void EachTypePassesAndFails(CheckType type, string second, string good, string bad)
		{
			string msg;
			Assert.True(Validator.CheckValueType(good, second, type, out msg));
			Assert.Equal(string.Empty, msg);
			Assert.False(Validator.CheckValueType(bad, second, type, out msg));
			Assert.NotEqual(string.Empty, msg);
		}

		[Fact]
		public void EmptyValuePassesAllButIsNotEmpty()
		{
			string msg;
			foreach (CheckType type in Enum.GetValues(typeof(CheckType)))
			{
				// true is expected for every enum member except IsNotEmpty, where "" must fail.
				Assert.Equal(type != CheckType.IsNotEmpty, Validator.CheckValueType("", type, out msg));
			}
		}
	}

	public class StringhelpTests
	{
		[Fact]
		public void IsInFindsWholeRole()
		{
			Assert.True(Stringhelp.IsIn("admin,editor", "editor"));
			// "edit" is a prefix of "editor" but not an entry of its own, so it is not found.
			Assert.False(Stringhelp.IsIn("admin,editor", "edit"));
		}
	}

	public class ADOHelperTests
	{
		public ADOHelperTests()
		{
			// xUnit builds a new instance for each test, so every test starts with exactly ids 1
			// and 2.
			new ADOHelper().ExecuteUpdate("DROP TABLE IF EXISTS news; CREATE TABLE news(id INTEGER, title TEXT); INSERT INTO news VALUES(1,'a'),(2,'b')");
		}

		[Fact]
		public void ExecuteUpdateThenExecuteGet()
		{
			ADOHelper helper = new ADOHelper();
			helper.ExecuteUpdate("INSERT INTO news VALUES(3,'c')");
			DataTable table = helper.ExecuteGet("SELECT * FROM news ORDER BY id").Tables["recordSet"];
			Assert.Equal(3, table.Rows.Count);
			Assert.Equal("c", table.Rows[2]["title"]);
			//同一个实例可以接着再查
			Assert.Equal(3, helper.ExecuteGet("SELECT * FROM news").Tables["recordSet"].Rows.Count);
		}

		[Fact]
		public void ExecuteGetStrReadsFirstRowField()
		{
			ADOHelper helper = new ADOHelper();
			Assert.Equal("2", helper.ExecuteGetStr("SELECT id FROM news WHERE title='b'", "id"));
			//查完即关闭连接,查询出错时也一样
			Assert.True(IsClosed(helper));
			// id 9 matches no row, and an exception is expected here rather than an empty string.
			Assert.ThrowsAny<Exception>(() => helper.ExecuteGetStr("SELECT id FROM news WHERE id=9", "id"));
			Assert.True(IsClosed(helper));
			Assert.ThrowsAny<Exception>(() => helper.ExecuteGet("SELECT id FROM nothing"));
			Assert.True(IsClosed(helper));
			// Both failures come from a missing table, which checks that the connection is
			// released on error paths too.
			Assert.ThrowsAny<Exception>(() => helper.ExecuteUpdate("DELETE FROM nothing"));
			Assert.True(IsClosed(helper));
		}

		private static bool IsClosed(ADOHelper helper)
		{
			// This reads the private field "con" by name, so renaming that field breaks this
			// helper.
			object con = typeof(ADOHelper).GetField("con", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(helper);
			return ((OleDbConnection)con).State == ConnectionState.Closed;
		}

		[Fact]
		public void ExecuteReadThenDisposeD()
		{
			ADOHelper helper = new ADOHelper();
			OleDbDataReader reader = helper.ExecuteRead("SELECT title FROM news ORDER BY id");
			List<string> titles = new List<string>();
			while (reader.Read())
			{
				titles.Add((string)reader["title"]);
			}
			Assert.Equal(new[] { "a", "b" }, titles);
			helper.DisposeD();
			// The reader from the first ExecuteRead stops working once DisposeD has run.
			Assert.ThrowsAny<InvalidOperationException>(() => reader.Read());
			//释放后同一个实例还能再读
			Assert.True(helper.ExecuteRead("SELECT title FROM news").Read());
			// This releases the second reader and its connection.
			helper.DisposeD();
		}
	}
}
