/*
 * Turns a stored statement into runnable text. ZZSQLStatement reads SQL_TEXT for a code and builds
 * a ZZQLite from it, callers add filters with AddXWhereClause, and Make appends those filters, an
 * ORDER BY 1 and a LIMIT when Restrict is positive.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class ZZSQLStatement : BLogic
	{
		public string UID_CODE = "";
		public int Restrict = 0;
		public ZZQLite oZZQLite;

		public void Process(string code)
		{
			string text = "";
			foreach (var row in Trans.Select("SELECT SQL_TEXT FROM ZZSQL WHERE USQL_CODE = @p0", code))
				text = row["SQL_TEXT"].ToString();
			oZZQLite = new ZZQLite(text, Restrict);
		}
	}

	// A statement "SELECT TABLE.COLUMN, ... FROM ...": its select list, the clauses added to it, and the text to run.
	public class ZZQLite
	{
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
		public string SQLStatement = "";
		public int Restrict;
		private string _Text;
		private List<string> _Clauses = new List<string>();

		public ZZQLite(string text, int restrict)
		{
			_Text = text.Trim();
			Restrict = restrict;
			string upper = _Text.ToUpper();
			int from = upper.IndexOf(" FROM ");
			// The text must start with the six letters of SELECT and contain " FROM " with its
			// spaces, and every select item must have the form TABLE.COLUMN, since parts[1] is
			// read.
			foreach (string item in _Text.Substring(6, from - 6).Split(','))
			{
				string[] parts = item.Trim().Split('.');
				AttributeMappings.Add(new AttributeMapping { Name = parts[1], TableName = parts[0], ColumnName = parts[1] });
			}
		}

		public void AddXWhereClause(string kind, string columns, string value)
		{
			if (value == "")
				return;
			List<string> terms = new List<string>();
			foreach (string column in columns.Split(';'))
			{
				if (column.Trim() != "")
					terms.Add(Condition.Quote(column.Trim()) + " LIKE '%" + value.Replace("'", "''") + "%'");
			}
			if (terms.Count > 0)
				_Clauses.Add("(" + string.Join(" OR ", terms) + ")");
		}

		public void Make()
		{
			string where = string.Join(" AND ", _Clauses);
			SQLStatement = _Text;
			if (where != "")
				SQLStatement += (_Text.ToUpper().Contains(" WHERE ") ? " AND " : " WHERE ") + where;
			SQLStatement += " ORDER BY 1";
			if (Restrict > 0)
				SQLStatement += " LIMIT " + Restrict;
		}
	}

	public class ZZCOLUMN : BLogic
	{
		public bool PK_COLUMN_BIT = false;

		public void getDefault(string table, string column)
		{
			PK_COLUMN_BIT = Trans.PrimaryKeys(table).Contains(column);
		}
	}
}
