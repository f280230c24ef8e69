using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
	// The buttons of the named button sets (BTNS_CODE "SET;SET") of one class, for the data status.
	public class ZZBTNS : Ixlelin.Framework.Business.BLogic
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string DATA_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public WebBTNS BTNS;

		public void Process()
		{
			BTNS = new WebBTNS();
			foreach (string set in BTNS_CODE.Split(';'))
			{
				foreach (var row in Trans.Select("SELECT * FROM ZZBTN WHERE BTNS_CODE = @p0 AND BTN_CLASS_CODE = @p1 AND (DATA_STATUS = '' OR DATA_STATUS = @p2) ORDER BY ORDINAL", set, BTN_CLASS_CODE, DATA_STATUS_CODE))
					BTNS.Buttons.Add(new VContexts(row));
			}
		}
	}

	public class dbToolbar : ZZBTNS
	{
		public dbToolbar()
		{
			BTN_CLASS_CODE = "TOOLBAR";
		}

		public WebBTNS XWebBTNS
		{
			get { return BTNS; }
		}
	}

	// Buttons shown in a view status; each posts its event and the status to take.
	public class WebBTNS
	{
		public List<VContexts> Buttons = new List<VContexts>();

		public void Render(HtmlTextWriter writer, string uid, string viewStatus)
		{
			writer.Write("<div class=\"toolbar\">");
			foreach (VContexts button in Buttons)
			{
				if (Array.IndexOf(button.getValue("VIEW_STATUS").Split(','), viewStatus) >= 0)
					Window.Button(writer, uid, button.getValue("CAPTION"), button.getValue("EVENT_ARGS"), button.getValue("EVENT_STATUS"), "", "");
			}
			writer.Write("</div>");
		}
	}
}
