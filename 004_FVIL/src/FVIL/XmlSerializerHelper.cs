/*
 * Adds reader and writer extensions that only forward to Module1. Readers go to ReadXmlElement and
 * named writers to WriteXmlElement. The overloads that take an XmlSerializer go to Serialize
 * instead. Several methods differ only in name and behave the same, and the typed readers cast
 * whatever comes back.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace FVIL
{
    /// <summary>
    /// XmlReader/XmlWriter extensions the library calls; all go through Module1.ReadXmlElement,
    /// WriteXmlElement or Serialize, so every value is written and read back in the same element
    /// format.
    /// </summary>
    internal static partial class XmlSerializerHelper
    {
        public static object ReadElementValue(this XmlReader reader, string name, Type type)
        {
            return Module1.ReadXmlElement(reader, name, type);
        }

        public static object ReadElement(this XmlReader reader, string name, Type type)
        {
            return Module1.ReadXmlElement(reader, name, type);
        }

        /// <summary>
        /// A null result stays null, but a non-string value throws at the cast.
        /// </summary>
        public static string ReadElement(this XmlReader reader, string name)
        {
            return (string)Module1.ReadXmlElement(reader, name, typeof(string));
        }

        public static object ReadObject(this XmlReader reader, string name, Type type)
        {
            return Module1.ReadXmlElement(reader, name, type);
        }

        /// <summary>
        /// This is an unboxing cast, so a null or a value of another type from ReadXmlElement
        /// throws here instead of returning a default Size.
        /// </summary>
        public static Size ReadSize(this XmlReader reader, string name)
        {
            return (Size)Module1.ReadXmlElement(reader, name, typeof(Size));
        }

        public static Rectangle ReadRectangle(this XmlReader reader, string name)
        {
            // ReadElementRectangle below does exactly the same read and cast.
            return (Rectangle)Module1.ReadXmlElement(reader, name, typeof(Rectangle));
        }

        public static Rectangle ReadElementRectangle(this XmlReader reader, string name)
        {
            return (Rectangle)Module1.ReadXmlElement(reader, name, typeof(Rectangle));
        }

        public static void WriteElementValue(this XmlWriter writer, string name, object value)
        {
            Module1.WriteXmlElement(writer, name, value);
        }

        public static void WriteElement(this XmlWriter writer, string name, object value)
        {
            Module1.WriteXmlElement(writer, name, value);
        }

        /// <summary>
        /// This overload takes no element name, and xs and ns may be left null; both are passed to
        /// Serialize as given.
        /// </summary>
        public static void WriteElement(this XmlWriter writer, object value, XmlSerializer xs = null, XmlSerializerNamespaces ns = null)
        {
            Module1.Serialize(writer, value, xs, ns);
        }

        public static void WriteObject(this XmlWriter writer, string name, object value)
        {
            Module1.WriteXmlElement(writer, name, value);
        }

        /// <summary>
        /// Same as the WriteElement serializer overload, except xs and ns must be supplied.
        /// </summary>
        public static void WriteObject(this XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns)
        {
            Module1.Serialize(writer, value, xs, ns);
        }
    }
}
