using System;

namespace Interfaces
{
	/// <summary>
	/// A row read from a data source: its values by column name.
	/// </summary>
	public interface iFields
	{
		iField this[string name] { get; }
	}
}
