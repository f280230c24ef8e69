/*
 * A DataTable built in three steps, XDeclareStart, one XDeclare per mapping, then XDeclareFinal
 * adding the string PK_DATA column last, and then filled one row at a time with AddNew, the
 * indexers and Update.
 */
using System;
using System.Data;

namespace Dot.StreamObject
{
	// The wide table: declared columns, then rows, each with its PK_DATA.
	public class Wxf
	{
		public DataTable Table = new DataTable();
		private DataRow _Row;

		public void XDeclareStart()
		{
			Table = new DataTable();
		}

		public void XDeclare(AttributeMapping mapping)
		{
			Table.Columns.Add(mapping.Name, typeof(object));
		}

		public void XDeclareFinal()
		{
			Table.Columns.Add("PK_DATA", typeof(string));
		}

		public void AddNew()
		{
			_Row = Table.NewRow();
		}

		public object this[string name]
		{
			get { return _Row[name]; }
			set { _Row[name] = value ?? DBNull.Value; }
		}

		public string PK_DATA
		{
			get { return (string)_Row["PK_DATA"]; }
			set { _Row["PK_DATA"] = value; }
		}

		public void Update()
		{
			// The row joins the table only here; a row from AddNew that never reaches Update is
			// dropped.
			Table.Rows.Add(_Row);
		}
	}
}
