using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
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
			Assert.False(Validator.CheckValueType("12a", CheckType.IsInt, out msg));
			Assert.Equal("请输入正确的整数值！", msg);
		}

		[Fact]
		public void CheckValueTypeComparesPair()
		{
			string msg;
			Assert.False(Validator.CheckValueType("5", "3", CheckType.IsCampareDecimal, out msg));
			Assert.Equal("“5”不能大于“3”！", msg);
			Assert.False(Validator.CheckValueType("2003-3-24", "2003-3-23", CheckType.IsCampareDate, out msg));
			Assert.EndsWith("”！", msg);
		}

		[Fact]
		public void ValidateListTablesFailingItemsOnly()
		{
			ArrayList list = new ArrayList();
			list.Add(new ValidateInfo("年龄", "20", CheckType.IsInt));
			list.Add(new ValidateInfo("邮编", "5100", CheckType.IsPostCode));
			list.Add(new ValidateInfo("标题", "a'b", CheckType.HasNotDoc));
			DataTable table = Validator.ValidateList(list);
			Assert.Equal("Validate", table.TableName);
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("邮编", table.Rows[0]["MainCaption"]);
			Assert.Equal("5100", table.Rows[0]["Value"]);
			Assert.Equal("请输入正确的邮政编码,如:510001", table.Rows[0]["ValidateMessage"]);
			Assert.Equal("标题", table.Rows[1]["MainCaption"]);
		}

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
			Assert.False(Stringhelp.IsIn("admin,editor", "edit"));
		}
	}

	public class ADOHelperTests
	{
		public ADOHelperTests()
		{
			new ADOHelper().ExecuteUpdate("DROP TABLE IF EXISTS news; CREATE TABLE news(id INTEGER, title TEXT); INSERT INTO news VALUES(1,'a'),(2,'b')");
		}

		[Fact]
		public void ExecuteUpdateThenExecuteGet()
		{
			new ADOHelper().ExecuteUpdate("INSERT INTO news VALUES(3,'c')");
			DataTable table = new ADOHelper().ExecuteGet("SELECT * FROM news ORDER BY id").Tables["recordSet"];
			Assert.Equal(3, table.Rows.Count);
			Assert.Equal("c", table.Rows[2]["title"]);
		}

		[Fact]
		public void ExecuteGetStrReadsFirstRowField()
		{
			Assert.Equal("2", new ADOHelper().ExecuteGetStr("SELECT id FROM news WHERE title='b'", "id"));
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
			Assert.ThrowsAny<InvalidOperationException>(() => reader.Read());
		}
	}
}
