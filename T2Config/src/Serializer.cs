using System;
using System.IO;
using System.Xml.Serialization;

namespace T2Config
{
    /// <summary>
    /// Turns the generated XML classes into XML text and back; the callers read and write the
    /// files themselves.
    /// </summary>
    public static class Serializer
    {
        public static string ToXml(object obj, Type type)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static object FromXml(string xml, Type type)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
