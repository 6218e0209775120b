// Stands in for ADO's Parameters collection (COM): a Command's parameters in the order of its "?" marks.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ADODB
{
	public class Parameters : IEnumerable
	{
		readonly List<Parameter> list = new List<Parameter>();

		public void Append(object Object)
		{
			list.Add((Parameter)Object);
		}

		public Parameter this[object Index]
		{
			get { return Index is string ? list.Find(p => string.Equals(p.Name, (string)Index, StringComparison.OrdinalIgnoreCase)) : list[Convert.ToInt32(Index)]; }
		}

		internal object[] Values()
		{
			return list.ConvertAll(p => p.Value).ToArray();
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
