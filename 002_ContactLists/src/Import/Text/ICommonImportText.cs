/*
 * Declares an empty interface in the text import namespace.
 */
namespace ContactLists.Import.Text
{
	public interface ICommonImportText
	{
	}
}
