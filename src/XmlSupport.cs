using System.IO;
using System.Xml.Serialization;

/// <summary>
/// XML text of an object, in the form that ShipHandler.NetworkReceiveShip reads back.
/// </summary>
public class XmlSupport {

	public static string SerializeXml(object obj) {
		StringWriter writer = new StringWriter();
		new XmlSerializer(obj.GetType()).Serialize(writer, obj);
		return writer.ToString();
	}
}
