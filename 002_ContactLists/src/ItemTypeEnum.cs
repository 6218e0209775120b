/*
 * Declares six item kinds; All, the first, is the enum's default value.
 */
namespace ContactLists
{
	public enum ItemTypeEnum { All, Good, Bad, Unknown, Unverified, Broken }
}
