/*
 * Shared state for business objects, a context Trans they query and a logon id, plus event
 * arguments whose XData returns "" for an absent key instead of throwing.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;
		public string ZZLOGON_ID = "";
	}

	public class XEventArgs
	{
		public int Top = 0;
		public XData Data = new XData();
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
	}

	public class XData : Dictionary<string, string>
	{
		public new string this[string name]
		{
			get { string value; return TryGetValue(name, out value) ? value : ""; }
			set { base[name] = value; }
		}
	}

	public class ZZHDKeyLib : BLogic
	{
	}
}
