/*
 * Checks whether one role name appears in a comma-separated role list.
 */
using System;

namespace WebHelp
{
	public class Stringhelp
	{
		public static bool IsIn(string userrole,string role)//判断角色是否包含于用户的角色中
		{
			// Split keeps spaces, so "admin, user" does not match "user"; a null list throws.
			string[] roles=userrole.Split(',');

			foreach(string r in roles)
			{
				if(role ==r){return true;}
			}
		
			return false;
		}
	}
}
