/*
 * Renders a whole screen as one HTML form and drives the request. BaseAction.ProcessRequest calls
 * OnInit, Process and Render in that order, and Process maps the action part of ZZEventArgs to a
 * handler. Window.OnInit copies posted values into the form fields, the lookup and the panels.
 * Render writes the status values as hidden inputs, then the panels, toolbar, lookup, messages,
 * form and grid, plus a script that flags XREF boxes whose value is not in their datalist.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	// The page: it loads the posted values into its parts and renders them in one form that posts back to the screen.
	public class Window
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string LOGON_LANG = "";
		public string DbName = "";
		public string UID_CODE = "";
		public string Template = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup;
		private XForm _Form = new XForm();
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();

		public void AddPanels(WebPanels panels) { _Panels = panels; }
		public void AddLookUp(WebLookup lookup) { _Lookup = lookup; }
		public void AddWebForm(XForm form) { _Form = form; }
		public void AddWxfPanel(WebCellsPanel panel) { _WxfPanel = panel; }
		public void AddToolBar(WebBTNS toolBar) { _ToolBar = toolBar; }

		public void OnInit(HttpContext objHttpContext)
		{
			// New (DEFAULT) starts from an empty form.
			if (ZZGeneral.XRequest("ZZEventArgs") != "DEFAULT")
			{
				foreach (AComponent component in _Form.Objects)
					component.Text = ZZGeneral.XRequest(component.Name);
			}
			if (_Lookup != null)
			{
				_Lookup.Text = ZZGeneral.XRequest(_Lookup.Name);
				if (_Lookup.XWebOption != null)
					_Lookup.XWebOption.Text = ZZGeneral.XRequest(_Lookup.XWebOption.Name);
			}
			_Panels.OnInit(objHttpContext.Request);
		}

		public static string Attr(string name, string value)
		{
			// Null becomes an empty value, and the value is HTML-attribute encoded, so a quote
			// inside it is written encoded.
			return " " + name + "=\"" + HttpUtility.HtmlAttributeEncode(value ?? "") + "\"";
		}

		// A submit button that posts the form back to the screen with its event, the status to take and its options.
		public static void Button(HtmlTextWriter writer, string uid, string caption, string eventArgs, string eventStatus, string eventOpts, string cssClass)
		{
			// Each part is URL-encoded and ZZEventOpts is added only when non-empty; uid X, args
			// RETRIEVE:PICKUP and status VIEW give
			// X.aspx?ZZEventArgs=RETRIEVE%3aPICKUP&ZZEventStatus=VIEW.
			string action = uid + ".aspx?ZZEventArgs=" + HttpUtility.UrlEncode(eventArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(eventStatus)
				+ (eventOpts != "" ? "&ZZEventOpts=" + HttpUtility.UrlEncode(eventOpts) : "");
			// formaction replaces the form's action for this button only, so the posted fields go
			// to the URL carrying its event.
			writer.Write("<button type=\"submit\"" + Attr("formaction", action) + (cssClass != "" ? Attr("class", cssClass) : "") + ">" + HttpUtility.HtmlEncode(caption) + "</button>");
		}

		public void Render(HtmlTextWriter writer)
		{
			ZZCaptions captions = new ZZCaptions();
			captions.DbName = DbName;
			captions.LoadCaption();
			// With no view status set, everything renders as in VIEW.
			string status = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;

			writer.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(captions.Caption(UID_CODE, "lbl_" + UID_CODE)) + "</title>"
				+ "<style>body{font-family:sans-serif}table.grid{border-collapse:collapse}table.grid td,table.grid th{border:1px solid #ccc;padding:0}"
				+ "button.cell{border:0;background:none;width:100%;text-align:left;cursor:pointer}tr.current{background:#ffd}"
				+ ".messages{color:#b00}.xref-missing{background:#fcc}th{text-align:left}</style></head><body>");
			writer.Write("<form method=\"post\"" + Attr("action", UID_CODE + ".aspx") + ">");
			foreach (KeyValuePair<string, string> value in WindowsStatus)
			{
				// ZZEvent values are left out because each button carries its event in its URL,
				// and IsPostBack is written once after the loop.
				if (!value.Key.StartsWith("ZZEvent") && value.Key != "IsPostBack")
					writer.Write("<input type=\"hidden\"" + Attr("name", value.Key) + Attr("value", value.Value) + ">");
			}
			writer.Write("<input type=\"hidden\" name=\"IsPostBack\" value=\"YES\">");
			_Panels.Render(writer, UID_CODE, status);
			_ToolBar.Render(writer, UID_CODE, status);
			if (_Lookup != null)
				_Lookup.Render(writer);

			writer.Write("<ul class=\"messages\">");
			foreach (LogisticException exception in Exceptions)
			{
				string text = exception.Logistic;
				// The message code is looked up in ZZMESSAGE; if no row matches, the code itself
				// is shown, and with several rows the last one wins.
				foreach (var row in Trans.Select("SELECT MSG_TEXT FROM ZZMESSAGE WHERE MSG_CODE = @p0", exception.Logistic))
					text = row["MSG_TEXT"].ToString();
				// Caption and text are joined before encoding, so the whole line is escaped.
				writer.Write("<li>" + HttpUtility.HtmlEncode(captions.Caption(UID_CODE, "lbl_" + exception.Name) + ": " + text) + "</li>");
			}
			writer.Write("</ul>");

			_Form.Render(writer, status, Trans);
			_Form.RenderCaptions(writer);
			if (_WxfPanel != null)
				_WxfPanel.Render(writer, captions);
			// RefreshData acts only on XREF calls for a box that has a datalist; an empty value or
			// one matching an option passes, and otherwise the box gets class xref-missing and a
			// title naming the code.
			writer.Write("</form><script>"
				+ "function RefreshData(code, kind, name) {"
				+ " var box = document.getElementsByName(name)[0];"
				+ " if (kind != 'XREF' || !box || !box.list) return;"
				+ " var found = box.value == '';"
				+ " for (var i = 0; i < box.list.options.length; i++) if (box.list.options[i].value == box.value) found = true;"
				+ " box.className = found ? '' : 'xref-missing';"
				+ " box.title = found ? '' : code + ' not in the list';"
				+ "}</script></body></html>");
		}
	}

	// The request's action: OnInit, Process (the event dispatch) and Render.
	public class BaseAction : IHttpHandler
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public bool IsReusable
		{
			// false tells ASP.NET not to reuse the handler, so an instance and its fields serve
			// one request.
			get { return false; }
		}

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/html";
			OnInit(context);
			Process();
			HtmlTextWriter writer = new HtmlTextWriter(context.Response.Output);
			Render(writer);
			writer.Flush();
		}

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		// ZZEventArgs is "ACTION" or "ACTION:CODE".
		public virtual void Process()
		{
			// Splitting into at most two parts keeps later colons in the code, so "USER:A:B" gives
			// action USER and code A:B.
			string[] parts = ZZEventArgs.Split(new[] { ':' }, 2);
			string code = parts.Length > 1 ? parts[1] : "";
			switch (parts[0])
			{
				// An empty event retrieves just as RETRIEVE does, and any action not listed goes
				// to OnUserDef with its code.
				case "":
				case "RETRIEVE": OnRetrieve(code); break;
				case "DEFAULT": OnDefault(); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				default: OnUserDef(parts[0], code); break;
			}
		}
	}
}
