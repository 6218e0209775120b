using System;

namespace Interfaces
{
	/// <summary>
	/// One value of a row read from a data source.
	/// </summary>
	public interface iField
	{
		object Value { get; }
	}
}
