using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

// Constructors, the table record's members and the XML helpers of the LUT classes.

namespace FVIL.Enhance
{
	public partial class CFviLUT
	{
		/// <summary>An empty table with its own record.</summary>
		public CFviLUT() : this(ArrayBody.New<FVCL.Enhance.CFvLUT>()) { }

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public CFviLUT(IntPtr adrs, uint count, bool attach) : this()
		{
			ArrayBody.Attach(Body, adrs, (int)count, sizeof(int), attach);
		}

		/// <summary>Number of items.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual int Count
		{
			get { return ArrayBody.Count(Body); }
		}

		/// <summary>Address of the first item.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual braderio.INT_PTR Address
		{
			get { return new braderio.INT_PTR(ArrayBody.Address(Body)); }
		}

		/// <summary>Sets the number of items; kept items stay, new ones are zero.</summary>
		public virtual void Resize(uint count)
		{
			if (!ArrayBody.Resize(Body, (int)count, sizeof(int)))
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Enhance::CFviLUT::Resize");
		}

		/// <summary>Removes every item.</summary>
		public virtual void Clear()
		{
			ArrayBody.Clear(Body);
		}

		/// <summary>Takes the items of another table or of any sequence of ints.</summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			IEnumerable<int> items = @object as IEnumerable<int>;
			if (items == null) throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::Enhance::CFviLUT::CopyFrom");
			ArrayBody.CopyFrom(Body, items);
			if (@object is CFviObject) AllocateOption = ((CFviObject)@object).AllocateOption;
			return this;
		}

		/// <summary>Equal when the items are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			return System.Linq.Enumerable.SequenceEqual(this, (CFviLUT)@object);
		}

		/// <summary>Walks count items at an address.</summary>
		internal class CLUTEnumerator : IEnumerator<int>
		{
			braderio.INT_PTR m_Body;
			int m_Count;
			int m_Index = -1;

			public CLUTEnumerator(braderio.INT_PTR body, int count)
			{
				m_Body = body;
				m_Count = count;
			}

			public bool MoveNext() => ++m_Index < m_Count;
			public void Reset() => m_Index = -1;
			public int Current => m_Body[m_Index];
			object IEnumerator.Current => Current;
			public void Dispose() { }
		}

		static object _get_xmltext(XmlReader reader, string name, Type type) => global::Module1.ReadXmlElement(reader, name, type);
		static object _get_xmltext(XmlReader reader) => new XmlSerializer(typeof(int)).Deserialize(reader);
		static void _set_xmltext(XmlWriter writer, string name, object value) => global::Module1.WriteXmlElement(writer, name, value);
		static void _set_xmltext(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => global::Module1.Serialize(writer, value, xs, ns);
	}

	public partial class CFviLUTConvert
	{
		/// <summary>A new object with its own record (no table yet).</summary>
		public CFviLUTConvert() : this(FVCL.Enhance.LutRecords.Create<FVCL.Enhance.CFvLUTConvert>()) { }
	}

	public partial class CFviLUTConvertCH
	{
		/// <summary>A new object with its own record (no tables yet).</summary>
		public CFviLUTConvertCH() : this(FVCL.Enhance.LutRecords.Create<FVCL.Enhance.CFvLUTConvertCH>()) { }

		static object _get_xmltext(XmlReader reader, string name, Type type) => global::Module1.ReadXmlElement(reader, name, type);
		static object _get_xmlobject(XmlReader reader) => new XmlSerializer(typeof(CFviLUT)).Deserialize(reader);
		static void _set_xmltext(XmlWriter writer, string name, object value) => global::Module1.WriteXmlElement(writer, name, value);
		static void _set_xmltext(XmlWriter writer, object value, XmlSerializer xs, XmlSerializerNamespaces ns) => global::Module1.Serialize(writer, value, xs, ns);
	}
}

namespace FVIL
{
	// Sequence count the LUT calls as an extension method.
	internal static partial class EnumerableSequence
	{
		internal static int _count<T>(this IEnumerable<T> src) => EnumerableHelper.Count(src);
	}
}
