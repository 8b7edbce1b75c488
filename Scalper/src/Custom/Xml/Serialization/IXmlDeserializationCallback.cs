/*
 * Declares a callback that an object runs after XML deserialization has filled it.
 */
namespace Custom.Xml.Serialization
{
	public interface IXmlDeserializationCallback
	{
		void OnXmlDeserialized();
	}
}
