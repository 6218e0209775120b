/*
 * Three choices, Exist, New and Recycle, numbered 0 to 2.
 */
namespace ContactLists
{
	public enum ToListChoiceEnum { Exist, New, Recycle }
}
