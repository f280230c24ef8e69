/*
 * Form fields that write themselves as HTML. Each subclass picks its element, while the base
 * decides editability from the view status and writes attributes through Window.Attr, which
 * encodes them. A text box with a WebBrowser adds a datalist of the distinct values of one table
 * column, read through QueryRows; check boxes, memos, dates and captions render their own
 * elements, and WebHideBox only reports itself hidden.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	// A form field. STATUS_CODE lists the view statuses in which it can be edited ("" means ADDNEW and UPDATE).
	public class AComponent
	{
		public string Name = "";
		public string Text = "";
		public string Caption = "";
		public string Title = "";
		public string OnBlurEvents = "";
		public string STATUS_CODE = "";
		public int Length = 0;
		public int Height = 0;
		public int Decimal_Point = 0;
		public int COLSPAN = 1;
		public int ROWSPAN = 1;
		public int Index = 0;
		public bool Compulsory = false;
		public bool NEW_LINE = false;
		public bool NEW_CELL = false;
		public bool LINE_REVEAL = false;

		public bool Editable(string viewStatus)
		{
			// STATUS_CODE "ADDNEW,UPDATE,VIEW" makes the field editable in those three statuses;
			// each comma item must match exactly, so a space after a comma stops the match.
			return STATUS_CODE == "" ? viewStatus == "ADDNEW" || viewStatus == "UPDATE" : Array.IndexOf(STATUS_CODE.Split(','), viewStatus) >= 0;
		}

		public virtual bool Hidden
		{
			// A base field is hidden only for the exact code HIDDEN; WebHideBox is hidden whatever
			// its code.
			get { return STATUS_CODE == "HIDDEN"; }
		}

		// A field that cannot be edited is readonly, not disabled, so that it still posts its value.
		public virtual void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			Input(writer, "text", viewStatus, "");
		}

		protected void Input(HtmlTextWriter writer, string type, string viewStatus, string extra)
		{
			// maxlength is written only for text inputs with a positive Length, so date inputs get
			// none.
			writer.Write("<input type=\"" + type + "\"" + Window.Attr("name", Name) + Window.Attr("value", Text)
				+ (Length > 0 && type == "text" ? Window.Attr("maxlength", Length.ToString()) : "")
				+ (Title != "" ? Window.Attr("title", Title) : "")
				+ (OnBlurEvents != "" ? Window.Attr("onblur", OnBlurEvents) : "")
				+ (Editable(viewStatus) ? "" : " readonly") + extra + ">");
		}

		// A list of values offered to a text box.
		internal static void DataList(HtmlTextWriter writer, string id, StreamContext trans, string sql, int label)
		{
			QueryRows rows = new QueryRows(trans);
			rows.CommandText = sql;
			rows.Open();
			writer.Write("<datalist id=\"" + id + "\">");
			// Column 0 gives each option's value and column label its visible text; WebBrowser
			// passes 0, so both come from the one selected column.
			for (; !rows.EOF; rows.MoveNext())
				writer.Write("<option" + Window.Attr("value", rows[0].ToString()) + ">" + HttpUtility.HtmlEncode(rows[label].ToString()) + "</option>");
			writer.Write("</datalist>");
			rows.Close();
		}
	}

	public class WebTextBox : AComponent
	{
		public WebBrowser Browser;
		public string UGET_CODE = "";

		public override void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			if (Browser == null)
			{
				base.Render(writer, viewStatus, trans);
				return;
			}
			// The list id is the field name plus _List, which ties the input to the datalist
			// rendered next.
			Input(writer, "text", viewStatus, Window.Attr("list", Name + "_List"));
			Browser.Render(writer, Name + "_List", trans);
		}
	}

	public class WebFloatBox : WebTextBox
	{
	}

	public class WebDateBox : AComponent
	{
		public override void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			Input(writer, "date", viewStatus, "");
		}
	}

	public class WebCheckBox : AComponent
	{
		public override void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			string check = new Ixlelin.Framework.Business.XConvert().ToBoolean(Text) ? " checked" : "";
			if (Editable(viewStatus))
				writer.Write("<input type=\"checkbox\"" + Window.Attr("name", Name) + " value=\"YES\"" + check + ">");
			else
				writer.Write("<input type=\"hidden\"" + Window.Attr("name", Name) + Window.Attr("value", check == "" ? "NO" : "YES") + "><input type=\"checkbox\" disabled" + check + ">");
		}
	}

	public class WebMemoBox : AComponent
	{
		public override void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			// The textarea is at least 3 rows by 20 columns, so Height 0 and Length 0 give 3 by
			// 20.
			writer.Write("<textarea" + Window.Attr("name", Name) + " rows=\"" + Math.Max(Height, 3) + "\" cols=\"" + Math.Max(Length, 20) + "\""
				+ (Editable(viewStatus) ? "" : " readonly") + ">" + HttpUtility.HtmlEncode(Text) + "</textarea>");
		}
	}

	public class WebCaption : AComponent
	{
		public override void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			writer.Write("<span" + Window.Attr("id", Name) + ">" + HttpUtility.HtmlEncode(Text) + "</span>");
		}
	}

	public class WebHideBox : AComponent
	{
		public override bool Hidden
		{
			get { return true; }
		}
	}

	// The codes that ACTIVE_FIELD (TABLE.COLUMN) holds, offered to its text box.
	public class WebBrowser
	{
		public string UGET_CODE = "";
		public string Data_Viewer = "";
		public string ACTIVE_FIELD = "";

		public void Render(HtmlTextWriter writer, string id, StreamContext trans)
		{
			string[] field = ACTIVE_FIELD.Split('.');
			// ACTIVE_FIELD must contain a dot, as in T.COL, or field[1] throws; the query lists
			// the column's distinct values sorted.
			AComponent.DataList(writer, id, trans, "SELECT DISTINCT " + Condition.Quote(field[1]) + " FROM " + Condition.Quote(field[0]) + " ORDER BY 1", 0);
		}
	}
}
