/*
 * Declares a callback type with no parameters and no result.
 */
namespace Common
{
	public delegate void VoidDelegate();
}
