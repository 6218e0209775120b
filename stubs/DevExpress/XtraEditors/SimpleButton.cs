// Stands in for DevExpress SimpleButton (not served): a Button whose image can be placed by ImageLocation.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class SimpleButton : Button
	{
		private ImageLocation imageLocation;

		public ImageLocation ImageLocation
		{
			get { return imageLocation; }
			set
			{
				imageLocation = value;
				ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
			}
		}
	}
}
