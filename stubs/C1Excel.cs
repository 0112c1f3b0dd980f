// Stand-in for the ComponentOne Excel library (namespace C1.C1Excel), which no registry
// serves here and no job reaches: only the members that src/Form1.PreviewExcel.cs calls, over an
// in-memory workbook.
using System;
using System.Collections.Generic;

namespace C1.C1Excel
{
	public class C1XLBook : IDisposable
	{
		public XLSheetCollection Sheets { get; } = new XLSheetCollection();

		public void Dispose()
		{
			Sheets.sheets.Clear();
		}
	}

	public class XLSheetCollection
	{
		internal List<XLSheet> sheets = new List<XLSheet>();

		public XLSheet this[int index] { get { return sheets[index]; } }

		/// <summary>The index of the sheet of that name, -1 when there is none.</summary>
		public int IndexOf(string name)
		{
			return sheets.FindIndex(delegate(XLSheet s) { return s.Name == name; });
		}
	}

	public class XLSheet
	{
		private Dictionary<long, XLCell> cells = new Dictionary<long, XLCell>();

		public string Name { get; set; }
		public XLRowCollection Rows { get; } = new XLRowCollection();
		public XLColumnCollection Columns { get; } = new XLColumnCollection();

		public XLCell this[int row, int col]
		{
			get
			{
				long key = ((long)row << 32) | (uint)col;
				if (!cells.ContainsKey(key))
					cells[key] = new XLCell();
				return cells[key];
			}
		}
	}

	public class XLRowCollection
	{
		public XLRow this[int index] { get { return new XLRow(); } }
	}

	public class XLColumnCollection
	{
		public XLColumn this[int index] { get { return new XLColumn(); } }
	}

	public class XLRow { }

	public class XLColumn { }

	public class XLCell
	{
		public object Value { get; set; }
	}
}
