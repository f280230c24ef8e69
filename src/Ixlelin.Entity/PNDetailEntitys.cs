/*
 * Four entity types, each mapping its properties to columns of one table through
 * [AttributeMapping]; EntityMap reads these so a row from that table fills the properties.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	public class PNTPCDMEntity : EntityObject
	{
		/// <summary>
		/// String properties start as "" so an unfilled entity holds no nulls; the column name, not
		/// the property name, is the key EntityMap uses.
		/// </summary>
		[AttributeMapping(TableName = "PNTPCDM", ColumnName = "PN_TP_CODE")]
		public string PN_TP_CODE { get; set; } = "";
	}

	public class PNPCDTMEntity : EntityObject
	{
		[AttributeMapping(TableName = "PNPCDTM", ColumnName = "PN_NET_CODE")]
		public string PN_NET_CODE { get; set; } = "";

		[AttributeMapping(TableName = "PNPCDTM", ColumnName = "PN_PC_CODE")]
		public string PN_PC_CODE { get; set; } = "";
	}

	public class PNTCDTMEntity : EntityObject
	{
		[AttributeMapping(TableName = "PNTCDTM", ColumnName = "PN_NET_CODE")]
		public string PN_NET_CODE { get; set; } = "";

		[AttributeMapping(TableName = "PNTCDTM", ColumnName = "PN_TC_CODE")]
		public string PN_TC_CODE { get; set; } = "";
	}

	public class PNACDTMEntity : EntityObject
	{
		[AttributeMapping(TableName = "PNACDTM", ColumnName = "PN_NET_CODE")]
		public string PN_NET_CODE { get; set; } = "";

		[AttributeMapping(TableName = "PNACDTM", ColumnName = "PN_AC_CODE")]
		public string PN_AC_CODE { get; set; } = "";
	}
}
