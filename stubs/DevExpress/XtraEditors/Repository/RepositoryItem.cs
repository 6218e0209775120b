// Stands in for DevExpress RepositoryItem (not served): the settings of an editor, shared by an editor control or a grid column.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
