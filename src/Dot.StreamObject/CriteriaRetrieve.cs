/*
 * Builds a parameterized filter and ORDER BY text for retrieving one entity type. Callers add
 * conditions to a tree rooted in CriteriaRetrieve, and ToSql walks it depth-first. Each value is
 * appended to one shared argument list and named @p plus its index in that list, so placeholders
 * stay unique across nested groups.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
	public class CriteriaRetrieve
	{
		public Type EntityType;
		public int Top = 0;
		internal string OrderByText = "";
		private Condition _Root = new Condition();

		public CriteriaRetrieve(Type entityType)
		{
			EntityType = entityType;
		}

		public Condition NewCondition()
		{
			return _Root.NewCondition();
		}

		public void OrderBy(string column, bool ascending)
		{
			// Each call appends one quoted key, so OrderBy("NAME", true) then OrderBy("CODE",
			// false) gives "NAME" ASC, "CODE" DESC.
			OrderByText += (OrderByText == "" ? "" : ", ") + Condition.Quote(column) + (ascending ? " ASC" : " DESC");
		}

		internal string ToSql(List<object> args)
		{
			return _Root.ToSql(args);
		}
	}

	// A condition's own terms are ANDed; its child groups are ORed among themselves and ANDed with the terms.
	public class Condition
	{
		private List<KeyValuePair<string, object>> _Terms = new List<KeyValuePair<string, object>>();
		private List<Condition> _Groups = new List<Condition>();

		public Condition NewCondition()
		{
			Condition group = new Condition();
			_Groups.Add(group);
			return group;
		}

		public void Equals(string column, object value)
		{
			_Terms.Add(new KeyValuePair<string, object>(Quote(column) + " = ", value));
		}

		public void GreaterThan(string column, object value)
		{
			_Terms.Add(new KeyValuePair<string, object>(Quote(column) + " > ", value));
		}

		public void LessThan(string column, object value)
		{
			_Terms.Add(new KeyValuePair<string, object>(Quote(column) + " < ", value));
		}

		public void Expression(string column, string text)
		{
			// An empty column name adds no term, and the text is wrapped in % so it matches
			// anywhere in the column.
			if (column != "")
				_Terms.Add(new KeyValuePair<string, object>(Quote(column) + " LIKE ", "%" + text + "%"));
		}

		internal static string Quote(string column)
		{
			// Embedded quotes are doubled and dots split the name into quoted parts, so T.COL
			// becomes "T"."COL".
			return "\"" + column.Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
		}

		internal string ToSql(List<object> args)
		{
			List<string> terms = new List<string>();
			foreach (KeyValuePair<string, object> term in _Terms)
			{
				args.Add(term.Value);
				// The index is read after Add, so with two arguments already in the list this
				// term's value becomes @p2.
				terms.Add(term.Key + "@p" + (args.Count - 1));
			}
			List<string> groups = new List<string>();
			foreach (Condition group in _Groups)
			{
				string sql = group.ToSql(args);
				// Empty groups drop out; a condition with no terms and no non-empty groups yields
				// "", which the root returns when there is nothing to filter.
				if (sql != "")
					groups.Add(sql);
			}
			if (groups.Count > 0)
				terms.Add("(" + string.Join(" OR ", groups) + ")");
			return terms.Count == 0 ? "" : "(" + string.Join(" AND ", terms) + ")";
		}
	}
}
