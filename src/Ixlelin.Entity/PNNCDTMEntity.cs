/*
 * An entity whose properties each map to the same-named column of table PNNCDTM. EntityMap reads
 * these mappings, and Fill turns DBNull into "" for the string columns and into the type's default
 * for the DateTime, bool and int columns.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	public class PNNCDTMEntity : EntityObject
	{
		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_CODE")]
		public string PN_NET_CODE { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_TP_CODE")]
		public string PN_TP_CODE { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_NAME01")]
		public string PN_NET_NAME01 { get; set; } = "";

		/// <summary>
		/// A DBNull date fills as DateTime.MinValue, which XConvert writes as an empty string and
		/// ZZDefault treats as unset.
		/// </summary>
		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_START_DATE")]
		public DateTime PN_NET_START_DATE { get; set; }

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_FINAL_DATE")]
		public DateTime PN_NET_FINAL_DATE { get; set; }

		/// <summary>
		/// Filled through Convert.ChangeType, so the stored value must be convertible to bool by
		/// it; DBNull gives false.
		/// </summary>
		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_ATV_YN")]
		public bool PN_NET_ATV_YN { get; set; }

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "PN_NET_RMKS")]
		public string PN_NET_RMKS { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE { get; set; }

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZADD_USER")]
		public string ZADD_USER { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE { get; set; }

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER { get; set; } = "";

		/// <summary>
		/// ZZDataPermission.AccessCondition filters on ZSECURITY_CODE1 through ZSECURITY_CODE6 by
		/// name, with one equality for each non-empty code of the user.
		/// </summary>
		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1 { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2 { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3 { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4 { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5 { get; set; } = "";

		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6 { get; set; } = "";

		/// <summary>
		/// UpdateCondition keeps rows whose value is below the user's SECURITY_RIGHT plus one, that
		/// is, at most that right.
		/// </summary>
		[AttributeMapping(TableName = "PNNCDTM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT { get; set; }
	}
}
