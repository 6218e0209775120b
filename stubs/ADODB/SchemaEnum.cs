// Stands in for ADO's SchemaEnum (COM): the schema OpenSchema lists.

namespace ADODB
{
	public enum SchemaEnum
	{
		adSchemaTables = 20
	}
}
