/*
 * Declares a callback type that takes a single int and returns nothing.
 */
namespace Common
{
	public delegate void IntDelegate(int value);
}
