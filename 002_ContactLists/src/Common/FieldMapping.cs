using System;

namespace Common
{
	/// <summary>
	/// A named field and the table column that holds it ("" while none is chosen).
	/// </summary>
	[Serializable]
	public class FieldMapping
	{
		public string Name;
		public string TableField;
		public bool Required;

		public FieldMapping(string name, string tableField)
		{
			Name = name;
			TableField = tableField;
		}
	}
}
