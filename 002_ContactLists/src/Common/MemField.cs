using System;

namespace Common
{
	/// <summary>
	/// One named value of a MemFields row; Type is the type of the value it was made with.
	/// </summary>
	[Serializable]
	public class MemField : Interfaces.iField
	{
		public string Name;
		public Type Type;
		private object value;

		public MemField(string name, object value)
		{
			Name = name;
			this.value = value;
			Type = value == null ? typeof(object) : value.GetType();
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
