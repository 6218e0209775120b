namespace Responder {
	/// <summary>
	/// A table class for generating HTML.
	/// </summary>
	public class HTMLTable {
		/// <summary>
		/// Plain fields with no defaults; NumCols and NumRows start at zero.
		/// </summary>
		public string Caption;
		public string CellAttrs;
		public int NumCols;
		public int NumRows;
		public string TableAttrs;

	} // HTMLTable
}
