/*
 * XStatus collects the request values listed in Names, and OnInit stores any missing ones as
 * empty; its indexer answers empty for unknown keys instead of throwing. The ZZRows subclasses
 * load one screen's rows from framework tables, passing UID_CODE as the query's first parameter,
 * and keep those rows as VContexts.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Ixlelin.Framework
{
	// The request's status values; the page carries those that are not an event's to the next post.
	public class XStatus : Dictionary<string, string>
	{
		public static readonly string[] Names = { "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string name in Names)
				this[name] = objHttpContext.Request[name] ?? "";
		}

		public new string this[string key]
		{
			// This indexer hides the base one, so the empty default applies only when the object
			// is used through the XStatus type.
			get { string value; return TryGetValue(key, out value) ? value : ""; }
			set { base[key] = value; }
		}
	}

	public class XOption : Ixlelin.Framework.Business.BLogic
	{
		public string UID_CODE = "";
	}

	// Rows of a framework table for one screen, as VContexts.
	public class ZZRows : Ixlelin.Framework.Business.BLogic
	{
		public string UID_CODE = "";

		protected List<VContexts> Load(string sql)
		{
			return Trans.Select(sql, UID_CODE).ConvertAll(row => new VContexts(row));
		}
	}

	public class XDepend : ZZRows
	{
		public List<VContexts> Depends = new List<VContexts>();

		public void Process()
		{
			// Each call replaces the list, so UID_CODE must be set before it runs.
			Depends = Load("SELECT FIELD_NAME, DEPEND_NAME FROM ZZDEPEND WHERE UID_CODE = @p0");
		}
	}

	public class ZZCDF : ZZRows
	{
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = Load("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL");
		}
	}
}
