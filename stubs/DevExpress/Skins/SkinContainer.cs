// Stands in for DevExpress SkinContainer (not served): one registered skin, known by its name.
namespace DevExpress.Skins
{
	public class SkinContainer
	{
		private string skinName;

		internal SkinContainer(string skinName)
		{
			this.skinName = skinName;
		}

		public string SkinName
		{
			get { return skinName; }
		}
	}
}
