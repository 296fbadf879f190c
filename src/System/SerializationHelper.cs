using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace System
{
    public class SerializationHelper
    {
        /// <summary>
        /// The serializer writes UTF-8 with no byte-order mark, and the text is read back as UTF-8;
        /// Deserialize must use the same encoding.
        /// </summary>
        public static string Serialize(object o)
        {
            var serializer = new XmlSerializer(o.GetType());
            var ms = new MemoryStream();
            serializer.Serialize(ms, o);

            ms.Position = 0;

            var result = new byte[ms.Length];
            ms.Read(result, 0, result.Length);
            ms.Close();
            return Encoding.UTF8.GetString(result);
        }

        /// <summary>
        /// Throws if the XML does not match the given type.
        /// </summary>
        public static object Deserialize(Type type, string xml)
        {
            var ms = new MemoryStream();
            var xmlbyte = Encoding.UTF8.GetBytes(xml);
            ms.Write(xmlbyte, 0, xmlbyte.Length);
            ms.Position = 0;
            var serializer = new XmlSerializer(type);
            object o = serializer.Deserialize(ms);
            ms.Close();
            return o;
        }
    }
}
