/*
 * Shared building blocks for the stream-object layer: a property attribute naming a table and
 * column, an exception carrying a field name, a message code and a reference, a null-or-empty
 * test, and trace writers to standard error.
 */
using System;

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string Name = "";
		public string TableName = "";
		public string ColumnName = "";
	}

	public class LogisticException : Exception
	{
		public string Name;
		public string Logistic;
		public string Refx;

		public LogisticException(string name, string logistic, string refx) : base(name + ": " + logistic + " " + refx)
		{
			Name = name;
			Logistic = logistic;
			Refx = refx;
		}
	}

	public static class Util
	{
		public static bool IsNullOrEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}

	public static class ZZTrace
	{
		/// <summary>
		/// Debug lines are written only while this is true; Error writes whatever its value.
		/// </summary>
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string fileName, object message)
		{
			if (IXLELIN_DEBUG_LOG)
				Console.Error.WriteLine("[DEBUG] " + fileName + ": " + message);
		}

		public static void Error(string fileName, object message)
		{
			Console.Error.WriteLine("[ERROR] " + fileName + ": " + message);
		}
	}
}
