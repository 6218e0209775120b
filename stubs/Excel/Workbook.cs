// Stands in for Excel's Workbook (COM): the sheets of a workbook file and their cell values, read with ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Excel
{
	public class Workbook
	{
		readonly Sheets worksheets = new Sheets();

		internal Workbook(string fileName)
		{
			using (FileStream stream = File.OpenRead(fileName))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						for (int i = 0; i < row.Length; i++) row[i] = reader.GetValue(i);
						rows.Add(row);
					}
					worksheets.Add(new Worksheet(reader.Name, rows));
				}
				while (reader.NextResult());
			}
		}

		public Sheets Worksheets { get { return worksheets; } }

		/// <summary>
		/// The file was read whole and is not held open, so there is nothing to save or release.
		/// </summary>
		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
		}
	}
}
