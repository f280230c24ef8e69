/*
 * Fills in defaults and converts values. Each getDefault keeps the caller's value unless it is
 * unset ("", DateTime.MinValue or false), and otherwise reads DEFAULT_VALUE for UID_CODE and the
 * column; XConvert turns that text into dates and booleans and back.
 */
using System;
using System.Globalization;

namespace Ixlelin.Framework.Business
{
	public class ZZDefault : BLogic
	{
		public string UID_CODE = "";
		private XConvert _Convert = new XConvert();

		private string Stored(string column)
		{
			// Only the first matching row is used; with none, "" comes back, which converts to
			// MinValue or false.
			foreach (var row in Trans.Select("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column))
				return row["DEFAULT_VALUE"].ToString();
			return "";
		}

		public string getDefault(string column, string value)
		{
			return value != "" ? value : Stored(column);
		}

		public DateTime getDefault(string column, DateTime value)
		{
			return value != DateTime.MinValue ? value : _Convert.ToDateTime(Stored(column));
		}

		public bool getDefault(string column, bool value)
		{
			// A true value is never replaced; false takes the stored default, so a stored "Y"
			// yields true.
			return value || _Convert.ToBoolean(Stored(column));
		}
	}

	public class XConvert : BLogic
	{
		public string ToString(object value)
		{
			if (value is DateTime)
				return (DateTime)value == DateTime.MinValue ? "" : ((DateTime)value).ToString("yyyy-MM-dd");
			if (value is bool)
				return (bool)value ? "YES" : "NO";
			return value == null ? "" : value.ToString();
		}

		public DateTime ToDateTime(string text)
		{
			DateTime value;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
		}

		public bool ToBoolean(string text)
		{
			string value = (text ?? "").Trim().ToUpper();
			// YES, Y, TRUE or 1 in any case, after trimming, are true; anything else, null
			// included, is false.
			return value == "YES" || value == "Y" || value == "TRUE" || value == "1";
		}

		public string ToDateTimeString(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
