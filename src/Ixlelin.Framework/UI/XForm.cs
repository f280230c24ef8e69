/*
 * Holds a screen's components and writes them as HTML. Components are gathered through AddObject
 * and AuthObject before rendering, and each component renders its own content into the cell opened
 * for it. Render writes the form and RenderCaptions writes the caption table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	// The screen's form, laid out by Index, NEW_LINE, NEW_CELL and COLSPAN, and its read-only captions.
	public class XForm
	{
		public string UID_CODE = "";
		public string DbName = "";
		public List<AComponent> Objects = new List<AComponent>();
		public List<AComponent> AuthObjects = new List<AComponent>();
		public List<VContexts> Depends = new List<VContexts>();

		public void AddObject(AComponent component)
		{
			Objects.Add(component);
		}

		public void AuthObject(AComponent component)
		{
			AuthObjects.Add(component);
		}

		public void AddXDepend(List<VContexts> depends)
		{
			Depends = depends;
		}

		public void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
		{
			// OrderBy is stable, so components that share an Index keep the order in which they
			// were added.
			List<AComponent> fields = Objects.OrderBy(component => component.Index).ToList();
			foreach (AComponent component in fields.Where(component => component.Hidden))
				writer.Write("<input type=\"hidden\"" + Window.Attr("name", component.Name) + Window.Attr("value", component.Text) + ">");
			writer.Write("<table class=\"form\">");
			// row and cell record whether a tr or td is open, so each is closed before the next
			// one opens and once more at the end; with no visible components only an empty table
			// is written.
			bool row = false, cell = false;
			foreach (AComponent component in fields.Where(component => !component.Hidden))
			{
				if (component.NEW_LINE || !row)
				{
					writer.Write((cell ? "</td>" : "") + (row ? "</tr>" : "") + "<tr>");
					row = true;
					cell = false;
				}
				// A component without NEW_CELL joins the open cell and its caption is not written:
				// if three components have Index 1, 2 and 3 and only the third sets NEW_CELL, the
				// row has cells {1,2} and {3}.
				if (component.NEW_CELL || !cell)
				{
					writer.Write((cell ? "</td>" : "") + "<th>" + HttpUtility.HtmlEncode(component.Caption) + (component.Compulsory ? " *" : "") + "</th>"
						+ "<td colspan=\"" + component.COLSPAN + "\">");
					cell = true;
				}
				component.Render(writer, viewStatus, trans);
			}
			writer.Write((cell ? "</td>" : "") + (row ? "</tr>" : "") + "</table>");
		}

		public void RenderCaptions(HtmlTextWriter writer)
		{
			writer.Write("<table class=\"captions\"><tr>");
			for (int i = 0; i < AuthObjects.Count; i++)
			{
				// Unlike Render, this list is not sorted, and NEW_LINE on the first item has no
				// effect because a row is already open.
				if (i > 0 && AuthObjects[i].NEW_LINE)
					writer.Write("</tr><tr>");
				writer.Write("<th>" + HttpUtility.HtmlEncode(AuthObjects[i].Caption) + "</th><td>");
				AuthObjects[i].Render(writer, "", null);
				writer.Write("</td>");
			}
			writer.Write("</tr></table>");
		}
	}
}
