// Stands in for DevExpress ItemClickEventHandler (not served).
namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
}
