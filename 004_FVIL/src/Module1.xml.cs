// XML helpers of Module1 that the XmlSerializerHelper extensions call.
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using Object = System.Object;

internal partial class Module1
{
internal static void AddValue(System.Runtime.Serialization.SerializationInfo info, string name, object src)
{
// SerializationInfo.AddValue throws if name has already been added, so each name may be stored
// once per info.
info.AddValue(name, src);
}
internal static object ReadXmlElement(System.Xml.XmlReader reader, string name, Type type)
{
	int a;
	string b;
	int c;
	string d;
	int e;
	string i, k;
	// Enums are read as text and parsed by name, matching WriteXmlElement, which writes them
	// through "{0}" formatting. A flags value written as "A, B" parses back the same way.
	if (type.IsEnum)
		{
		reader.ReadStartElement(name);
		string q = (string)reader.ReadContentAs(typeof(string), null);
		Object r = System.Enum.Parse(type, q);
		reader.ReadEndElement();
		return r;
		}
	else
	{
		if (type.IsPrimitive)
			{
			reader.ReadStartElement(name);
			Object s = reader.ReadContentAs(type, null);
			reader.ReadEndElement();
			return s;
			}
		else
		{
			if (type == typeof(string))
				{
				// An empty element such as <name/> is consumed whole by ReadStartElement and has
				// no end tag, so ReadEndElement is skipped and "" is returned.
				if (reader.IsEmptyElement)
					{
					reader.ReadStartElement(name);
					return "";
					}
				reader.ReadStartElement(name);
				Object t = reader.ReadContentAs(type, null);
				reader.ReadEndElement();
				return t;
				}
			else
			{
				if (type == typeof(DateTime))
					{
					reader.ReadStartElement(name);
					Object u = reader.ReadContentAs(type, null);
					reader.ReadEndElement();
					return u;
					}
				else
				{
					// A Color is read as nested A, R, G and B elements in that fixed order, the
					// order WriteXmlElement writes them. Each byte component reads back as an int.
					if (type == typeof(Color))
						{
						reader.ReadStartElement(name);
						k = "A";
						int v = (int)ReadXmlElement(reader, k, typeof(int));
						i = "R";
						e = (int)ReadXmlElement(reader, i, typeof(int));
						d = "G";
						c = (int)ReadXmlElement(reader, d, typeof(int));
						b = "B";
						a = (int)ReadXmlElement(reader, b, typeof(int));
						Object x = Color.FromArgb(v, e, c, a);
						reader.ReadEndElement();
						return x;
						}
					else
					{
						// Any other type is unwrapped from the named element and then read by an
						// XmlSerializer built for that type.
						reader.ReadStartElement(name);
						Object y = new XmlSerializer(type).Deserialize(reader);
						reader.ReadEndElement();
						return y;
					}
				}
			}
		}
	}
}
internal static void Serialize(XmlWriter writer, Object src, XmlSerializer xs, XmlSerializerNamespaces ns)
{
// Mapping the empty prefix to the empty namespace keeps the serializer from adding xsi and xsd
// declarations to every nested element.
if (ns == null)
	{
	ns = new XmlSerializerNamespaces();
	string a = "";
	ns.Add(a, a);
	}
if (xs == null)
	{
	// The serializer is built from src's runtime type, so src must not be null.
	xs = new XmlSerializer(src.GetType());
	}
xs.Serialize(writer, src, ns);
}
internal static void WriteXmlElement(XmlWriter writer, string name, Object src)
{
if (src.GetType().IsEnum)
	{
	writer.WriteStartElement(name);
	writer.WriteValue(string.Format("{0}", src));
	writer.WriteEndElement();
	}
else
{
	if (src.GetType().IsPrimitive)
		{
		writer.WriteStartElement(name);
		writer.WriteValue(src);
		writer.WriteEndElement();
		}
	else
	{
		if (typeof(string).IsInstanceOfType(src))
			{
			writer.WriteStartElement(name);
			writer.WriteValue(src);
			writer.WriteEndElement();
			}
		else
		{
			if (typeof(DateTime).IsInstanceOfType(src))
				{
				writer.WriteStartElement(name);
				writer.WriteValue(src);
				writer.WriteEndElement();
				}
			else
			{
				// A Color is written as four child elements holding its byte components, which
				// ReadXmlElement reads back in the same order.
				if (typeof(Color).IsInstanceOfType(src))
					{
					Color o = (Color)src;
					writer.WriteStartElement(name);
					Module1.WriteXmlElement(writer, "A", o.A);
					Module1.WriteXmlElement(writer, "R", o.R);
					Module1.WriteXmlElement(writer, "G", o.G);
					Module1.WriteXmlElement(writer, "B", o.B);
					writer.WriteEndElement();
					}
				else
				{
					writer.WriteStartElement(name);
					Module1.Serialize(writer, src, null, null);
					writer.WriteEndElement();
				}
			}
		}
	}
}
}
}
