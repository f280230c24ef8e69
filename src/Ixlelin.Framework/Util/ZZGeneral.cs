/*
 * Small helpers for UTF-8 Base64 encoding, for reading request values with missing ones read as
 * empty, and for reading the DbName app setting. Spliter turns separated name/value text into a
 * lookup that answers empty for unknown names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
	public static class ZZGeneral
	{
		public static string Base64Encoder(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		public static string XRequest(string name)
		{
			return HttpContext.Current.Request[name] ?? "";
		}

		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"];
		}
	}

	// Reads "name=value|name=value" back, each pair Base64-encoded when DecodeBase64 is set.
	public class Spliter
	{
		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64 = false;
		private string _Text;
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public Spliter(string text)
		{
			_Text = text ?? "";
		}

		public void Split()
		{
			// Split must be called before the indexer returns anything. A part with no separator
			// or with an empty name is skipped, and a repeated name keeps its last value.
			foreach (string part in _Text.Split(Separator))
			{
				// With DecodeBase64 set, each whole part is decoded before it is split, so a part
				// that is not valid Base64 makes FromBase64String throw.
				string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(part)) : part;
				int at = pair.IndexOf(Separatorb);
				if (at > 0)
					_Values[pair.Substring(0, at)] = pair.Substring(at + 1);
			}
		}

		public string this[string name]
		{
			get { string value; return _Values.TryGetValue(name, out value) ? value : ""; }
		}
	}
}
