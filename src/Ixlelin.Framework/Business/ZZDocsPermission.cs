/*
 * Permission checks against the context. A document right holds when a row matches uid, user and
 * right code, and a data right loads the user's ZZDATA_AUTH row and turns it into equality and
 * ceiling terms on an entity's ZSECURITY columns.
 */
using System;
using Ixlelin.Framework;

namespace Ixlelin.Framework.Business
{
	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string uid, string logonId, string right)
		{
			return Trans.Select("SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND USER_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId, right).Count > 0;
		}
	}

	public class ZZDataPermission : BLogic
	{
		public string TABLE_NAME = "";
		public VContexts ACCESS_AUTH = new VContexts();

		public void DataAccessRight()
		{
			ACCESS_AUTH = new VContexts();
			// If several rows match, the last one wins; with none, the fresh empty VContexts
			// stays.
			foreach (var row in Trans.Select("SELECT * FROM ZZDATA_AUTH WHERE USER_ID = @p0", ZZLOGON_ID))
				ACCESS_AUTH = new VContexts(row);
		}

		public void AccessCondition(Dot.StreamObject.Condition condition)
		{
			for (int i = 1; i <= 6; i++)
			{
				string code = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
				if (code != "")
					condition.Equals("ZSECURITY_CODE" + i, code);
			}
		}

		public void UpdateCondition(Dot.StreamObject.Condition condition)
		{
			AccessCondition(condition);
			// Adding one turns the strict less-than into at most, so right 3 gives ZSECURITY_RIGHT
			// < 4.
			condition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
		}

		public void DeleteCondition(Dot.StreamObject.Condition condition)
		{
			UpdateCondition(condition);
		}
	}

	public class ZZSetting : BLogic
	{
		public bool getBoolean(string code, string defaultValue)
		{
			string value = defaultValue;
			foreach (var row in Trans.Select("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", code))
				value = row["SETTING_VALUE"].ToString();
			// Only YES, in any case, is true; a missing setting falls back to defaultValue.
			return value.ToUpper() == "YES";
		}
	}
}
