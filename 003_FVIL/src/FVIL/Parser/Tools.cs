using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace FVIL
{
	/// <summary>
	/// Array helpers used by the device configuration: copies with an element added or removed
	/// (as lists; callers take ToArray()), and lookup by Equals.
	/// </summary>
	public static class ArrayTool
	{
		public static List<T> Add<T>(T[] src, T item)
		{
			List<T> list = new List<T>(src ?? new T[0]);
			list.Add(item);
			return list;
		}

		public static List<T> RemoveAt<T>(T[] src, int index)
		{
			List<T> list = new List<T>(src ?? new T[0]);
			list.RemoveAt(index);
			return list;
		}

		/// <summary>
		/// Index of the first element equal to item, or -1.
		/// </summary>
		public static int Find<T>(T[] src, T item)
		{
			if (src == null) return -1;
			for (int i = 0; i < src.Length; i++)
			{
				if (object.Equals(src[i], item)) return i;
			}
			return -1;
		}
	}

	/// <summary>
	/// Screen helpers for placing dialogs.
	/// </summary>
	public static class ScreenTool
	{
		/// <summary>
		/// A location near the mouse cursor where a window of the given size fits on its screen.
		/// </summary>
		public static Point GetNeighborPosition(int width, int height)
		{
			Point pos = Cursor.Position;
			Rectangle area = Screen.FromPoint(pos).WorkingArea;
			int x = System.Math.Max(area.Left, System.Math.Min(pos.X, area.Right - width));
			int y = System.Math.Max(area.Top, System.Math.Min(pos.Y, area.Bottom - height));
			return new Point(x, y);
		}
	}
}

namespace FVIL.File
{
	/// <summary>
	/// Element-wise XML reading and writing for IXmlSerializable implementations.
	/// </summary>
	public static class XmlFile
	{
		private static readonly Dictionary<string, XmlSerializer> m_Serializers = new Dictionary<string, XmlSerializer>();
		private static readonly XmlSerializerNamespaces m_NoNamespaces = CreateNoNamespaces();

		private static XmlSerializerNamespaces CreateNoNamespaces()
		{
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", "");
			return ns;
		}

		private static XmlSerializer GetSerializer(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			lock (m_Serializers)
			{
				XmlSerializer serializer;
				if (!m_Serializers.TryGetValue(key, out serializer))
				{
					serializer = (name == null) ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(name));
					m_Serializers.Add(key, serializer);
				}
				return serializer;
			}
		}

		/// <summary>
		/// Reads the element named name at the reader's position as a T.
		/// When the reader is on another element, nothing is read and default(T) is returned.
		/// </summary>
		public static T get<T>(XmlReader reader, string name)
		{
			reader.MoveToContent();
			if (reader.NodeType != XmlNodeType.Element || reader.Name != name) return default(T);
			return (T)GetSerializer(typeof(T), name).Deserialize(reader);
		}

		/// <summary>
		/// Reads the element at the reader's position as a T (root name of T's serializer).
		/// </summary>
		public static T get<T>(XmlReader reader)
		{
			reader.MoveToContent();
			return (T)GetSerializer(typeof(T), null).Deserialize(reader);
		}

		/// <summary>
		/// Writes value as an element named name.
		/// </summary>
		public static void add(XmlWriter writer, string name, object value)
		{
			Type type = (value != null) ? value.GetType() : typeof(string);
			GetSerializer(type, name).Serialize(writer, value, m_NoNamespaces);
		}

		/// <summary>
		/// Writes obj as an element named by its serializer; ns null writes no namespace declarations.
		/// </summary>
		public static void add(XmlWriter writer, object obj, XmlSerializerNamespaces ns)
		{
			GetSerializer(obj.GetType(), null).Serialize(writer, obj, ns ?? m_NoNamespaces);
		}

		/// <summary>
		/// True when the file is XML whose top element is named name.
		/// </summary>
		public static bool CheckTopNode(string filename, string name)
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(filename))
				{
					reader.MoveToContent();
					return reader.NodeType == XmlNodeType.Element && reader.Name == name;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
