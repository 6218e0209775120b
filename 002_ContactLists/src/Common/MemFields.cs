using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// A row's fields held in memory, found by position or by name (any case); a name not held gives null.
	/// </summary>
	[Serializable]
	public class MemFields : Interfaces.iFields
	{
		ArrayList fields = new ArrayList();

		public MemFields()
		{
		}

		/// <summary>
		/// A copy of the current row of a recordset.
		/// </summary>
		public MemFields(ADODB.Fields fields)
		{
			foreach (ADODB.Field field in fields) Add(field.Name, field.Value);
		}

		public void Add(string name, object value)
		{
			Add(new MemField(name, value));
		}

		public void Add(MemField field)
		{
			fields.Add(field);
		}

		public MemField this[string name]
		{
			get
			{
				foreach (MemField field in fields)
					if (string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase)) return field;
				return null;
			}
		}

		Interfaces.iField Interfaces.iFields.this[string name]
		{
			get { return this[name]; }
		}

		public MemField this[int index]
		{
			get { return (MemField)fields[index]; }
		}

		public int Count
		{
			get { return fields.Count; }
		}
	}
}
