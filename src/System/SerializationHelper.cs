using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace System
{
    public class SerializationHelper
    {
        /// <summary>
        /// Round-trips through the machine's ANSI code page (Encoding.Default), so text outside
        /// that code page can be lost; Deserialize must use the same encoding.
        /// </summary>
        public static string Serialize(object o)
        {
            var xz = new XmlSerializer(o.GetType());
            var ms = new MemoryStream();
            xz.Serialize(ms, o);

            ms.Position = 0;

            var result = new byte[ms.Length];
            ms.Read(result, 0, result.Length);
            ms.Close();
            return Encoding.Default.GetString(result);
        }

        /// <summary>
        /// Throws if the XML does not match the given type.
        /// </summary>
        public static object Deserialize(Type type, string xml)
        {
            var ms = new MemoryStream();
            var xmlbyte = Encoding.Default.GetBytes(xml);
            ms.Write(xmlbyte, 0, xmlbyte.Length);
            ms.Position = 0;
            var x = new XmlSerializer(type);
            object o = x.Deserialize(ms);
            ms.Close();
            return o;
        }
    }
}
