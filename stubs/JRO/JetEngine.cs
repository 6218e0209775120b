// Stands in for JRO's JetEngine interface (COM, as tlbimp shapes it): `new JetEngine()` makes a JetEngineClass.
using System.Runtime.InteropServices;

namespace JRO
{
	[ComImport, Guid("bc998e71-5468-60c8-c7f7-0c45a6c18972"), CoClass(typeof(JetEngineClass))]
	public interface JetEngine
	{
		void CompactDatabase(string SourceConnection, string Destconnection);
	}
}
