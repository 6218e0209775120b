/*
 * Declares a callback type taking one string and returning nothing.
 */
namespace Common
{
	public delegate void VoidStringDelegate(string value);
}
