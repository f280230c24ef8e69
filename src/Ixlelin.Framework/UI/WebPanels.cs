/*
 * Carries the screen's panel state between requests: values named "ZZPANEL.uid.key" are collected
 * from the request in OnInit, read and changed through the indexer and getVContexts, and written
 * back as hidden inputs by Render, along with one button per tab. dbTab fills the tab list from
 * the ZZTAB rows. WebOption renders a select list, or a hidden input when its status is HIDDEN.
 * WebLookup renders a search box whose suggestion datalist comes from the statement it builds and
 * prepares on each render.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	// The values of the screen's panels, carried through the page in hidden fields.
	public class WebPanels
	{
		public List<VContexts> Tabs = new List<VContexts>();
		// A VContexts value is kept as it is, so that what changes it later is carried too.
		private Dictionary<string, object> _Values = new Dictionary<string, object>();

		/// <summary>
		/// For example, FieldName("UID02212A", "lookup") gives "ZZPANEL.UID02212A.lookup".
		/// </summary>
		public static string FieldName(string uid, string key)
		{
			return "ZZPANEL." + uid + "." + key;
		}

		public string this[string uid, string key]
		{
			// A missing key reads as "", and a stored VContexts reads through its ToString.
			get { object value; return _Values.TryGetValue(FieldName(uid, key), out value) ? value.ToString() : ""; }
			// Null is stored as "", so the getter and Render never see a null value.
			set { _Values[FieldName(uid, key)] = value ?? ""; }
		}

		public void setValue(string uid, string key, VContexts value)
		{
			_Values[FieldName(uid, key)] = value;
		}

		public VContexts getVContexts(string uid, string key)
		{
			object value;
			// A VContexts stored by setValue comes back as the same instance. Anything else,
			// including text collected from the request, is parsed anew on every call.
			return _Values.TryGetValue(FieldName(uid, key), out value) && value is VContexts ? (VContexts)value : VContexts.Parse(this[uid, key]);
		}

		public void OnInit(HttpRequest request)
		{
			// Both key lists are walked so that keys sent only in the form are collected too. Keys
			// can be null in AllKeys and are skipped.
			foreach (string[] keys in new[] { request.QueryString.AllKeys, request.Form.AllKeys })
			{
				foreach (string key in keys)
				{
					if (key != null && key.StartsWith("ZZPANEL."))
						_Values[key] = request[key];
				}
			}
		}

		public void Render(HtmlTextWriter writer, string uid, string viewStatus)
		{
			foreach (KeyValuePair<string, object> value in _Values)
				writer.Write("<input type=\"hidden\"" + Window.Attr("name", value.Key) + Window.Attr("value", value.Value.ToString()) + ">");
			writer.Write("<div class=\"tabs\">");
			foreach (VContexts tab in Tabs)
				Window.Button(writer, tab.getValue("TAB_UID"), tab.getValue("CAPTION"), "RETRIEVE:ACTIVETAB", viewStatus, "", "tab");
			writer.Write("</div>");
		}
	}

	public class dbTab : ZZRows
	{
		public WebPanels Panels = new WebPanels();

		public void Create()
		{
			// Panels is replaced first, so any values held by the earlier instance are dropped.
			Panels = new WebPanels();
			Panels.Tabs = Load("SELECT TAB_UID, CAPTION FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL");
		}
	}

	// A choice list: Text is the chosen value, the first one added until another is posted.
	public class WebOption
	{
		public string Name = "";
		public string STATUS_CODE = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();
		private string _Text = "";

		public void Add(string value, string caption)
		{
			Items.Add(new KeyValuePair<string, string>(value, caption));
		}

		public string Text
		{
			// With Items [("A","Alpha"), ("B","Beta")] and nothing set, Text is "A". Setting Text
			// to null or "" brings back that default.
			get { return _Text == "" && Items.Count > 0 ? Items[0].Key : _Text; }
			set { _Text = value ?? ""; }
		}

		public void Render(HtmlTextWriter writer)
		{
			// A hidden option sends only its current Text, and its items are not rendered.
			if (STATUS_CODE == "HIDDEN")
			{
				writer.Write("<input type=\"hidden\"" + Window.Attr("name", Name) + Window.Attr("value", Text) + ">");
				return;
			}
			writer.Write("<select" + Window.Attr("name", Name) + ">");
			foreach (KeyValuePair<string, string> item in Items)
				writer.Write("<option" + Window.Attr("value", item.Key) + (item.Key == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(item.Value) + "</option>");
			writer.Write("</select>");
		}
	}

	// The quick-lookup box; UGET_CODE names the statement whose values it suggests.
	public class WebLookup
	{
		public string Name = "Txt_Quick_Lookup";
		public string Text = "";
		public string UGET_CODE = "";
		public string DbName = "";
		public StreamContext Trans;
		public WebOption XWebOption;

		public void Render(HtmlTextWriter writer)
		{
			// The statement is rebuilt from UGET_CODE on every render: Process, then Make, then
			// SQLStatement and AttributeMappings are read.
			ZZSQLStatement statement = new ZZSQLStatement();
			statement.Trans = Trans;
			statement.Process(UGET_CODE);
			statement.oZZQLite.Make();
			writer.Write("<div class=\"lookup\"><input type=\"search\"" + Window.Attr("name", Name) + Window.Attr("value", Text) + Window.Attr("list", Name + "_List") + ">");
			AComponent.DataList(writer, Name + "_List", Trans, statement.oZZQLite.SQLStatement, statement.oZZQLite.AttributeMappings.Count - 1);
			// The optional choice list is rendered inside the same lookup div.
			if (XWebOption != null)
				XWebOption.Render(writer);
			writer.Write("</div>");
		}
	}
}
