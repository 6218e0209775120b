// Stands in for ADO's Command coclass (COM): runs its SQL text on its connection, filling the "?" marks in order.
using System;

namespace ADODB
{
	public class CommandClass : Command
	{
		readonly Parameters parameters = new Parameters();

		public virtual Parameters Parameters { get { return parameters; } }
		public virtual string CommandText { get; set; }
		public virtual Connection ActiveConnection { get; set; }

		public virtual Parameter CreateParameter(string Name, DataTypeEnum Type, ParameterDirectionEnum Direction, int Size = 0, object Value = null)
		{
			return new Parameter(Name, Value);
		}

		/// <summary>
		/// Parameters holds the values for this run, or Missing to run with the values set on the Parameters collection.
		/// </summary>
		public virtual Recordset Execute(out object RecordsAffected, ref object Parameters, int Options)
		{
			RecordsAffected = ((ConnectionClass)ActiveConnection).Run(CommandText, Parameters as object[] ?? parameters.Values());
			return null;
		}
	}
}
