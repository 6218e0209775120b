using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common
{
	/// <summary>
	/// Saves an object graph to a file and loads it back (BinaryFormatter).
	/// </summary>
	public class BinarySerializer
	{
		public static void Serialize(string fileName, object obj)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create))
			{
				new BinaryFormatter().Serialize(stream, obj);
			}
		}

		/// <summary>
		/// Returns null when the file does not exist yet.
		/// </summary>
		public static object Deserialize(string fileName)
		{
			if (!File.Exists(fileName)) return null;
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return new BinaryFormatter().Deserialize(stream);
			}
		}
	}
}
