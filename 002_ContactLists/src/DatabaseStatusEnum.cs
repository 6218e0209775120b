/*
 * Four states of a database: absent, closed, or opened with or without errors.
 */
namespace ContactLists
{
	public enum DatabaseStatusEnum { DoesntExist, Closed, ConnectionOpenedWithErrors, ConnectionOpenedSucessfucly }
}
