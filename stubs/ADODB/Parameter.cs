// Stands in for ADO's Parameter (COM): a named value for one "?" of a Command.
using System;

namespace ADODB
{
	public class Parameter
	{
		public readonly string Name;
		public object Value { get; set; }

		internal Parameter(string name, object value)
		{
			Name = name;
			Value = value;
		}
	}
}
