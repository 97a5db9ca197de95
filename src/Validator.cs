//===============================================================================
//新建日期: 2003年5月12日 
//文件名： Validator.cs
//功能：  主要是对一些常用用数据进行验证
//版本: 1.0版
//===============================================================================
using System;
using System.Data;
using System.Collections;

namespace WebHelp
{
	#region 校验类型
	/// <summary>
	/// 校验类型,校验某些值是符合某些类型的要求
	/// </summary>
	public enum CheckType
	{
		IsDecimal = 0,//[是否是小数]
		IsInt,//[是否是整数]
		IsDate,//[是否是日期]
		IsBool,//[是否是布尔型]
		IsTelOrFax,//[是否是电话或传真]
		IsEMail,//[是否是E-Mail]
		IsNotEmpty,//[是否是不为空的值],把Message和OldValue值当作一样来用
		IsPostCode,//[是否是邮政编码]
		IsCampareDecimal,//[比较大小,FirstValue值小于（小）SecondValue值]
		IsCampareDate,//[比较大小,FirstValue值小于（早）SecondValue值]
		HasNotDoc,//[不能包含有符号']
	}
	#endregion 校验类型

	#region 校验条件结构
	/// <summary>
	/// 校验条件的结构值
	/// </summary>
	public struct ValidateInfo
	{
		public string PromptMessage ;//相关的提示信息
		public string ValidateFirstValue;//要校验的某个值
		public string ValidateSecendValue;//要比较的值
		public CheckType checkType;//要校验的类型
		/// <summary>
		/// Fills every field; the three-argument form below sets the compared value to an empty
		/// string.
		/// </summary>
		public ValidateInfo(string PromptMessage,string ValidateFirstValue,string ValidateSecendValue,
			CheckType checkType )
		{
			this.PromptMessage = PromptMessage;
			this.ValidateFirstValue=ValidateFirstValue;
			this.ValidateSecendValue = ValidateSecendValue;
			this.checkType = checkType;
		}
		public ValidateInfo(string PromptMessage,string ValidateFirstValue,CheckType checkType )
			:this(PromptMessage,ValidateFirstValue,"",checkType)
		{
		}
	}
	#endregion 校验条件结构

	/// <summary>
	/// Static checks of input strings against CheckType rules, each returning a pass flag plus a
	/// message for failures.
	/// </summary>
	public class Validator
	{
		public Validator()
		{
		}

		/// <summary>
		/// With no second value, IsCampareDecimal and IsCampareDate parse an empty string, which
		/// throws, so any non-empty first value fails with an empty message.
		/// </summary>
		public static bool CheckValueType(string FirstValue,CheckType checkType,out string PromptMessage)
		{
			return CheckValueType(FirstValue,"",checkType,out PromptMessage);
		}
		/// <summary>
		/// 检查值的类型
		/// </summary>
		/// <param name="FirstValue">值要检查的类型</param>
		/// <param name="checkType">要检查的类型</param>
		/// <param name="PromptMessage">提示的消息</param>
		/// <returns></returns>
		public static bool CheckValueType(string FirstValue,string SecondValue,CheckType checkType,out string PromptMessage)
		{
			bool result = false;			
			PromptMessage =string.Empty;
			// IsNotEmpty alone treats null and whitespace-only input as failure; every other type
			// lets null or an exact empty string pass unchecked, but whitespace such as " " still
			// goes on to parsing.
			if(checkType == CheckType.IsNotEmpty)//如果是非空的值
			{
				if((FirstValue == null) || (FirstValue.Trim() == string.Empty))
				{
					PromptMessage = "该值不能为空值!";
					return false;
				}
				return true;
			}
			else
			{
				if( (FirstValue == string.Empty) || (FirstValue == null) )//如果是空的值,无需校验，直接返回"真"
				{
					return true;
				}
			}
			try
			{
				// Parse-only cases depend on the parser throwing, and the catch below turns that
				// into a message.
				switch (checkType)
				{
					case CheckType.IsDecimal://[是否是小数]
						decimal.Parse(FirstValue);
						break;
					case CheckType.IsInt://[是否是整数]
						int.Parse(FirstValue);
						break;
					case CheckType.IsDate://[是否是日期]
						DateTime.Parse(FirstValue);
						break;
					case CheckType.IsBool://[是否是布尔型]
						bool.Parse(FirstValue);
						break;
					case CheckType.IsTelOrFax://[是否是电话或传真]
						// Each character must be a digit, whitespace, '(', ')' or '-';
						// "020-12345678" passes, while "020-1234x" fails at the x.
						char[] fStrCharArray = FirstValue.ToCharArray();
						for(int i=0;i<=fStrCharArray.Length-1;i++)
						{
							char fChar = fStrCharArray[i];
							result = 
								(char.IsDigit(fChar) |
								char.IsWhiteSpace(fChar) |
								(fChar  == '(') |(fChar  == ')') |(fChar == '-'))  ;
							if(!result)
							{
								PromptMessage = "请输入正确的电话或传真号,如:020-12345678";
								return false;
							}
						}
						break;
					case CheckType.IsEMail://[是否是E-Mail]
						result = FirstValue.IndexOf("@")>0;
						result = result & FirstValue.IndexOf(".")>0;
						if(!result)
						{
							PromptMessage = "请输入正确的E-Mail,如:someone@mail.example";
							return false;
						}
						break;
					case CheckType.IsPostCode://[是否是邮政编码]
						// A non-numeric code throws into the catch; a numeric one must then be
						// exactly six characters long, so "51000" fails.
						int.Parse(FirstValue);
						if(FirstValue.Length!=6)
						{
							PromptMessage = "请输入正确的邮政编码,如:510001";
							return false;
						}
						break;
					case CheckType.IsCampareDecimal://[比较大小,FirstValue值小于（小）SecondValue值]
						decimal fDecimal = decimal.Parse(FirstValue);
						decimal sDecimal = decimal.Parse(SecondValue);
						// Equal values pass; only a first value larger than the second fails, for
						// example 5 against 3.
						if(fDecimal > sDecimal)
						{
							PromptMessage = "“" + fDecimal +"”不能大于“"+ sDecimal +"”！";
							return false;
						}
						break;
					case CheckType.IsCampareDate://[比较大小,FirstValue值小于（早）SecondValue值]
						DateTime fDate = DateTime.Parse(FirstValue);
						DateTime sDate =  DateTime.Parse(SecondValue);
						TimeSpan span = fDate.Subtract(sDate);
						// Days counts whole days only, so a first date later by under 24 hours,
						// such as noon against midnight of the same day, still passes.
						if(span.Days >0)
						{
							PromptMessage = "“" + fDate.Date.ToShortDateString() +"”不能大于“"+ sDate.Date.ToShortDateString() +"”！";
							return false;
						}
						break;
					case CheckType.HasNotDoc:
						char[] fStr = FirstValue.ToCharArray();
						for(int i=0;i<=fStr.Length-1;i++)
						{
							char fChar = fStr[i];
							// The first apostrophe found fails the value; strings without one
							// pass.
							if(fChar == '\'')
							{
								PromptMessage = "该值中不能包含“'”值！";
								return false;
							}
						}
						break;
					default:
						break;
				}
				result = true;
			}
			catch
			{
				// Types with no case here, such as IsCampareDecimal and IsCampareDate, fail with
				// PromptMessage still empty.
				switch(checkType)
				{
					case CheckType.IsDecimal://[是否是小数]
						PromptMessage = "请输入正确的小数值！";
						break;
					case CheckType.IsInt://[是否是整数]
						PromptMessage = "请输入正确的整数值！";
						break;
					case CheckType.IsDate://[是否是日期]
						PromptMessage = "请输入正确的日期,如:2003-3-23";
						break;
					case CheckType.IsBool://[是否是布尔型]
						PromptMessage = "请输入正确的布尔值,如:False或True";
						break;
					case CheckType.IsNotEmpty://[是否是不为空的值]
						PromptMessage = "请输入不为空的值！";
						break;
					case CheckType.IsPostCode://[是否是邮政编码]
						PromptMessage = "请输入正确的邮政编码,如:510001";
						break;
				}
				result=false;
			}
			return result;
		}	
		/// <summary>
		/// 需要验证的参数个组成的ArrayList数组，生成错误提示消息的表
		/// </summary>
		/// <param name="ValidateList">需要验证的参数组成的ArrayList数组</param>
		/// <returns>最终生成错误提示消息的DataTable表</returns>
		public static DataTable ValidateList(ArrayList ValidateList)
		{
			// The table gets a row only for each failed item, so an empty table means every item
			// passed.
			DataTable resultTable=new DataTable("Validate");//生成最终的DataTable
			DataColumnCollection ResultColumns = resultTable.Columns;//并赋予相应的三个列
			ResultColumns.Add("MainCaption",System.Type.GetType("System.String"));
			ResultColumns.Add("Value",System.Type.GetType("System.String"));
			ResultColumns.Add("ValidateMessage",System.Type.GetType("System.String"));
		
			ValidateInfo fValidateInfo;//一个验证项
			string PromptMessage ;//验证后的提示信息
			bool fValidateResult;//单项验证后的结果值
			for(int i=0;i<ValidateList.Count;i++)
			{
				// Each element must be a boxed ValidateInfo; anything else makes the cast throw
				// InvalidCastException.
				fValidateInfo = (ValidateInfo)ValidateList[i];//每次有一条记录的验证值产生后
				fValidateResult = CheckValueType(fValidateInfo.ValidateFirstValue,fValidateInfo.ValidateSecendValue ,fValidateInfo.checkType,out PromptMessage);//比较当前纪录的值
				if(!fValidateResult)//如果当前项的值验证不符合条件
				{
					DataRow dr =resultTable.NewRow();
					// MainCaption takes the item's own PromptMessage as the field caption, while
					// ValidateMessage holds the message produced by CheckValueType.
					dr["MainCaption"] = fValidateInfo.PromptMessage;
					dr["Value"] = fValidateInfo.ValidateFirstValue;
					dr["ValidateMessage"] = PromptMessage;
					resultTable.Rows.Add(dr);
				}
			}
			return resultTable;
		}
	}
}
