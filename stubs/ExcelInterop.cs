// Stand-in for Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel): Excel
// is a host program that is not here, and no job reaches it. Only the members that
// src/Form1.PreviewExcel.cs calls; opening a workbook fails as it does where Excel is missing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
	public class Application
	{
		public Workbooks Workbooks { get; } = new Workbooks();

		public void Quit() { }
	}

	public class Workbooks
	{
		public Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
			object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
			object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			throw new NotSupportedException("Excel がありません。");
		}
	}

	public class Workbook
	{
		public Sheets Sheets { get; } = new Sheets();

		public void Close() { }
	}

	public class Sheets : IEnumerable
	{
		private List<Worksheet> sheets = new List<Worksheet>();

		public object this[object index] { get { return sheets[Convert.ToInt32(index) - 1]; } }

		public IEnumerator GetEnumerator() { return sheets.GetEnumerator(); }
	}

	public class Worksheet
	{
		public string Name { get; set; }

		public Range get_Range(object Cell1, object Cell2) { return new Range(); }
	}

	public class Range
	{
		public object Copy() { return true; }
	}
}
