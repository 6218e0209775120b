using System.Reflection;
using System.Runtime.Serialization;

namespace Common
{
	/// <summary>
	/// ISerializable by reflection: every instance field not marked NonSerialized is stored under
	/// its name. On loading, a field the stream does not hold (a file saved by an older version)
	/// keeps the value the constructor gave it.
	/// </summary>
	public class SerialHelper
	{
		private const BindingFlags Fields = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;

		public static void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			foreach (FieldInfo fi in obj.GetType().GetFields(Fields))
			{
				if (!fi.IsNotSerialized) info.AddValue(fi.Name, fi.GetValue(obj));
			}
		}

		public static void SetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				FieldInfo fi = obj.GetType().GetField(entry.Name, Fields);
				if (fi != null && !fi.IsNotSerialized) fi.SetValue(obj, info.GetValue(entry.Name, fi.FieldType));
			}
		}
	}
}
