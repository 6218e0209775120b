/*
 * Serialization formats; binary is the only one defined.
 */
namespace Common
{
	public enum SerializationType { Binary }
}
