using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// Which table column stands for each named field, in the order added; a field named as required (true) or not
	/// (false) has no column until one is chosen for it.
	/// </summary>
	[Serializable]
	public class FieldMappings : IEnumerable
	{
		ArrayList mappings = new ArrayList();

		public void Add(FieldMapping mapping)
		{
			mappings.Add(mapping);
		}

		public void Add(string name, string tableField)
		{
			Add(new FieldMapping(name, tableField));
		}

		public void Add(string name, bool required)
		{
			FieldMapping mapping = new FieldMapping(name, "");
			mapping.Required = required;
			Add(mapping);
		}

		public IEnumerator GetEnumerator()
		{
			return mappings.GetEnumerator();
		}

		/// <summary>
		/// A copy whose mappings can be changed without changing these.
		/// </summary>
		public FieldMappings Clone()
		{
			FieldMappings clone = new FieldMappings();
			foreach (FieldMapping mapping in mappings)
			{
				FieldMapping copy = new FieldMapping(mapping.Name, mapping.TableField);
				copy.Required = mapping.Required;
				clone.Add(copy);
			}
			return clone;
		}

		/// <summary>
		/// The mapping of the field of this name, or null.
		/// </summary>
		public FieldMapping this[string name]
		{
			get
			{
				foreach (FieldMapping mapping in mappings)
					if (mapping.Name == name) return mapping;
				return null;
			}
		}
	}
}
