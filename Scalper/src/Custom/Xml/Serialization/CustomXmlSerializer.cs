using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Custom.Xml.Serialization
{
	/// <summary>
	/// XmlSerializer that, after reading, calls OnXmlDeserialized on the result and on each item of
	/// an array or collection result that implements IXmlDeserializationCallback.
	/// </summary>
	public class CustomXmlSerializer
	{
		private readonly XmlSerializer serializer;

		public CustomXmlSerializer(Type type)
		{
			serializer = new XmlSerializer(type);
		}

		public void Serialize(Stream stream, object o)
		{
			serializer.Serialize(stream, o);
		}

		public object Deserialize(Stream stream)
		{
			var o = serializer.Deserialize(stream);
			OnDeserialized(o);
			return o;
		}

		private static void OnDeserialized(object o)
		{
			(o as IXmlDeserializationCallback)?.OnXmlDeserialized();
			if (o is IEnumerable items && !(o is string)) {
				foreach (var item in items)
					OnDeserialized(item);
			}
		}
	}
}
