using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// The columns of a grid in their order. One loaded by Deserialize saves back to its file.
	/// </summary>
	[Serializable]
	public class TableViewInfo
	{
		private ArrayList columns = new ArrayList();
		private string fileName;

		/// <summary>
		/// An empty view when the file does not exist yet.
		/// </summary>
		public static TableViewInfo Deserialize(string fileName)
		{
			TableViewInfo result = (TableViewInfo) BinarySerializer.Deserialize(fileName);
			if (result == null) result = new TableViewInfo();
			result.fileName = fileName;
			return result;
		}

		/// <summary>
		/// A view built in code has no file; its changes last for the session.
		/// </summary>
		public void Serialize()
		{
			if (fileName != null) BinarySerializer.Serialize(fileName, this);
		}

		public void Add(string name, bool visible)
		{
			columns.Add(new ColumnViewInfo(name, visible));
		}

		public TableViewInfo Clone()
		{
			TableViewInfo result = new TableViewInfo();
			foreach (ColumnViewInfo column in columns)
			{
				result.Add(column.Name, column.Visible);
			}
			return result;
		}

		public int Count
		{
			get { return columns.Count; }
		}

		public int VisibleCount
		{
			get
			{
				int count = 0;
				foreach (ColumnViewInfo column in columns)
				{
					if (column.Visible) count++;
				}
				return count;
			}
		}

		public ColumnViewInfo this[int index]
		{
			get { return (ColumnViewInfo) columns[index]; }
			set { columns[index] = value; }
		}
	}
}
