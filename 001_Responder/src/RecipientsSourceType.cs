/*
 * Names the kinds a recipients source can have; the values carry no behaviour.
 */
namespace Responder
{
	public enum RecipientsSourceType { Group, Query, Collection, TextFile, WAB, Outlook }
}
