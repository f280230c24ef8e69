/*
 * VContexts is a case-insensitive name/object dictionary whose typed getters turn missing or null
 * entries into empty, zero or false, and which converts to and from query-string form.
 * XLiveManagement is one shared instance that reads a single ZZLIVE_BLOCK row. ZZCaptions caches
 * the ZZCAPTION table for caption lookups. Both read the database named by their DbName field,
 * which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Ixlelin.Framework
{
	public class VContexts : Dictionary<string, object>
	{
		public VContexts() : base(StringComparer.OrdinalIgnoreCase)
		{
		}

		public VContexts(IDictionary<string, object> values) : base(values, StringComparer.OrdinalIgnoreCase)
		{
		}

		public string getValue(string name)
		{
			object value;
			return TryGetValue(name, out value) && value != null ? value.ToString() : "";
		}

		public int getInteger(string name)
		{
			int value;
			return int.TryParse(getValue(name), out value) ? value : 0;
		}

		public bool getBoolean(string name)
		{
			string value = getValue(name).ToUpper();
			// Values are upper-cased before comparison, so "yes", "True" and "1" give true;
			// anything else, including empty, gives false.
			return value == "TRUE" || value == "YES" || value == "1";
		}

		// name=value&name=value, as the page carries it
		public override string ToString()
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, object> pair in this)
				pairs.Add(HttpUtility.UrlEncode(pair.Key) + "=" + HttpUtility.UrlEncode(getValue(pair.Key)));
			return string.Join("&", pairs);
		}

		public static VContexts Parse(string text)
		{
			VContexts contexts = new VContexts();
			var values = HttpUtility.ParseQueryString(text ?? "");
			// Items without '=' come back under a null key and are dropped, and a name given twice
			// arrives as its values joined by commas.
			foreach (string key in values.AllKeys)
			{
				if (key != null)
					contexts[key] = values[key];
			}
			return contexts;
		}
	}

	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string liveBlock]
		{
			get
			{
				// Only the first matching row is used; when there is no row, an empty VContexts is
				// returned.
				foreach (var row in new Dot.StreamObject.StreamContext(DbName).Select("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE_BLOCK WHERE LIVE_BLOCK = @p0", liveBlock))
					return new VContexts(row);
				return new VContexts();
			}
		}
	}

	public class ZZCaptions
	{
		public string DbName = "";
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();

		public void LoadCaption()
		{
			// LoadCaption must run before Caption; for a repeated UID_CODE and LABEL_ID pair, the
			// last row read wins.
			foreach (var row in new Dot.StreamObject.StreamContext(DbName).Select("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
				_Captions[row["UID_CODE"] + "|" + row["LABEL_ID"]] = row["CAPTION"].ToString();
		}

		public string Caption(string uid, string label)
		{
			string caption;
			// The lookup falls back from the screen's caption to a shared caption stored with an
			// empty UID_CODE, then to the label itself: Caption("U1", "NAME") tries "U1|NAME",
			// then "|NAME", then returns "NAME".
			return _Captions.TryGetValue(uid + "|" + label, out caption) ? caption : Caption(label);
		}

		public string Caption(string label)
		{
			string caption;
			return _Captions.TryGetValue("|" + label, out caption) ? caption : label;
		}
	}
}
