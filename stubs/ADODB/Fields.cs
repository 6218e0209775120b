// Stands in for ADO's Fields collection (COM): the columns of a Recordset, by position or by name.
using System;
using System.Collections;

namespace ADODB
{
	public class Fields : IEnumerable
	{
		readonly RecordsetClass rs;

		internal Fields(RecordsetClass rs)
		{
			this.rs = rs;
		}

		public int Count { get { return rs.names.Length - rs.first; } }

		public Field this[object Index]
		{
			get
			{
				if (Index is string)
				{
					for (int i = rs.first; i < rs.names.Length; i++)
						if (string.Equals(rs.names[i], (string)Index, StringComparison.OrdinalIgnoreCase)) return new Field(rs, i);
				}
				else if (Convert.ToInt32(Index) >= 0 && Convert.ToInt32(Index) < Count) return new Field(rs, rs.first + Convert.ToInt32(Index));
				// A missing name or ordinal throws IndexOutOfRangeException here, where ADO
				// through COM interop raises a COMException.
				throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
			}
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++) yield return this[i];
		}
	}
}
