/*
 * A paged grid over a stored statement. OnInit restores VIEW_STATUS from the posted field,
 * AddXWhereClause queues filters, and Process runs the statement, copies each row into Wxf with a
 * PK_DATA key built from its primary-key columns, and settles the page. Render then draws that
 * page's rows as buttons posting RETRIEVE:PICKUP with the row key, plus previous and next buttons
 * posting Name:page. Process must run before Render, which reads the page and _Pages that Process
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	// The grid of statement USQL_CODE, PageSize rows a page; the page is kept in VIEW_STATUS.
	public class WebCellsPanel
	{
		public string ZZMUKI_EDITION = "";
		public string Name = "";
		public string UID_CODE = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public string DbName = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public string ZZEventArgs = "";
		public string Pointer_Value = "";
		public bool IsRender = false;
		public bool WxfLook_Up = false;
		public int PageSize = 15;
		public StreamContext Trans;
		public VContexts VIEW_STATUS = new VContexts();
		public Wxf Wxf = new Wxf();
		/// <summary>
		/// Each entry holds kind, columns and value, replayed into the statement during Process.
		/// </summary>
		private List<string[]> _Clauses = new List<string[]>();
		private int _Pages = 1;

		public void OnInit(HttpContext objHttpContext)
		{
			VIEW_STATUS = VContexts.Parse(objHttpContext.Request[WebPanels.FieldName(UID_CODE, "view_status")]);
		}

		public void AddXWhereClause(string kind, string columns, string value)
		{
			_Clauses.Add(new[] { kind, columns, value });
		}

		public void Process()
		{
			ZZSQLStatement statement = new ZZSQLStatement();
			statement.Trans = Trans;
			statement.Process(USQL_CODE);
			ZZQLite query = statement.oZZQLite;
			foreach (string[] clause in _Clauses)
				query.AddXWhereClause(clause[0], clause[1], clause[2]);
			query.Make();

			QueryRows rows = new QueryRows(Trans);
			rows.CommandText = query.SQLStatement;
			rows.Open();
			Wxf.XDeclareStart();
			foreach (AttributeMapping mapping in query.AttributeMappings)
				Wxf.XDeclare(mapping);
			Wxf.XDeclareFinal();

			ZZCOLUMN column = new ZZCOLUMN();
			column.Trans = Trans;
			// One primary-key lookup per select item, done once before any row is read.
			List<bool> isKey = query.AttributeMappings.ConvertAll(mapping =>
			{
				column.getDefault(mapping.TableName, mapping.ColumnName);
				return column.PK_COLUMN_BIT;
			});
			int page = VIEW_STATUS.getInteger("PAGE");
			// A pager button posts Name:page, which overrides the stored page; an unparsable
			// number leaves page 0, later raised to 1.
			if (ZZEventArgs.StartsWith(Name + ":"))
				int.TryParse(ZZEventArgs.Substring(Name.Length + 1), out page);
			for (; !rows.EOF; rows.MoveNext())
			{
				Wxf.AddNew();
				List<string> keys = new List<string>();
				for (int i = 0; i < query.AttributeMappings.Count; i++)
				{
					AttributeMapping mapping = query.AttributeMappings[i];
					Wxf[mapping.Name] = rows[i];
					if (isKey[i])
						keys.Add(Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]));
				}
				Wxf.PK_DATA = string.Join("|", keys);
				Wxf.Update();
			}
			rows.Close();
			// Ceiling division with at least one page: 31 rows at 15 a page gives (31 + 14) / 15 =
			// 3, and no rows still gives 1.
			_Pages = Math.Max(1, (Wxf.Table.Rows.Count + PageSize - 1) / PageSize);
			// The page is clamped to 1 through _Pages and stored so Render and the next post see
			// it.
			page = Math.Min(Math.Max(page, 1), _Pages);
			VIEW_STATUS["PAGE"] = page;
		}

		public void Render(HtmlTextWriter writer, ZZCaptions captions)
		{
			int page = VIEW_STATUS.getInteger("PAGE");
			writer.Write("<table class=\"grid\"><tr>");
			// Every column except the last, PK_DATA, gets a header.
			for (int i = 0; i < Wxf.Table.Columns.Count - 1; i++)
				writer.Write("<th>" + HttpUtility.HtmlEncode(captions.Caption(UID_CODE, "lbl_" + Wxf.Table.Columns[i].ColumnName)) + "</th>");
			writer.Write("</tr>");
			XConvert convert = new XConvert();
			// With 31 rows, page 2 shows indices 15 to 29 and page 3 only index 30.
			for (int r = (page - 1) * PageSize; r < Math.Min(page * PageSize, Wxf.Table.Rows.Count); r++)
			{
				DataRow row = Wxf.Table.Rows[r];
				writer.Write("<tr" + ((string)row["PK_DATA"] == Pointer_Value ? " class=\"current\"" : "") + ">");
				for (int i = 0; i < Wxf.Table.Columns.Count - 1; i++)
				{
					object value = row[i];
					writer.Write("<td>");
					// Each cell is a button posting RETRIEVE:PICKUP with status VIEW and the row's
					// PK_DATA as options; DBNull shows as empty.
					Window.Button(writer, UID_CODE, value is DBNull ? "" : convert.ToString(value), "RETRIEVE:PICKUP", "VIEW", (string)row["PK_DATA"], "cell");
					writer.Write("</td>");
				}
				writer.Write("</tr>");
			}
			writer.Write("</table><div class=\"pages\">");
			if (page > 1)
				Window.Button(writer, UID_CODE, "<", Name + ":" + (page - 1), VIEW_STATUS_CODE, "", "");
			writer.Write(" " + page + " / " + _Pages + " ");
			if (page < _Pages)
				Window.Button(writer, UID_CODE, ">", Name + ":" + (page + 1), VIEW_STATUS_CODE, "", "");
			writer.Write("</div>");
		}
	}
}
