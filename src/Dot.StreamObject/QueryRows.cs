/*
 * A forward-only cursor over a result read in full. Open runs CommandText through the context,
 * keeps each row's values as an array in the order the row yields them, and cuts the list to Top
 * rows when Top is positive; callers then test EOF, read by index and call MoveNext.
 */
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
	public class QueryRows
	{
		public string CommandText = "";
		public int Top = 0;
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Position = 0;

		public QueryRows(StreamContext trans)
		{
			_Trans = trans;
		}

		public void Open()
		{
			_Rows = _Trans.Select(CommandText).ConvertAll(row => new List<object>(row.Values).ToArray());
			if (Top > 0 && _Rows.Count > Top)
				_Rows.RemoveRange(Top, _Rows.Count - Top);
			_Position = 0;
		}

		public bool EOF
		{
			get { return _Position >= _Rows.Count; }
		}

		public void MoveNext()
		{
			_Position++;
		}

		public object this[int index]
		{
			get { return _Rows[_Position][index]; }
		}

		public void Close()
		{
			_Rows.Clear();
		}
	}
}
