using System;

namespace Common
{
	/// <summary>
	/// One named value of a MemFields row; Type is the type of the value it was made with.
	/// </summary>
	[Serializable]
	public class MemField : Interfaces.iField
	{
		public object Value { get; set; }
		public string Name;
		public Type Type;

		public MemField(string name, object value)
		{
			Name = name;
			Value = value;
			Type = value == null ? typeof(object) : value.GetType();
		}
	}
}
