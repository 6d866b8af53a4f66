using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using braderio;

namespace FVIL.Edge
{
	// Constructors and the record thunks of the two edge arrays (array record layout).
	public unsafe partial class CFviEdgeResultI32
	{
		public CFviEdgeResultI32() : base(ArrayBody.New<FVCL.Edge.CFvEdgeResultI32>()) { }

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public CFviEdgeResultI32(F_EDGE_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(F_EDGE), attach);
		}

		public virtual int Count { get { return ArrayBody.Count(Body); } }
		public virtual F_EDGE_PTR Address { get { return new F_EDGE_PTR(ArrayBody.Address(Body)); } }

		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(F_EDGE))) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultI32::Resize");
		}

		public virtual void Clear() { ArrayBody.Clear(Body); }
	}

	public unsafe partial class CFviEdgeResultD64
	{
		public CFviEdgeResultD64() : base(ArrayBody.New<FVCL.Edge.CFvEdgeResultD64>()) { }

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public CFviEdgeResultD64(F_DEDGE_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(F_DEDGE), attach);
		}

		public virtual int Count { get { return ArrayBody.Count(Body); } }
		public virtual F_DEDGE_PTR Address { get { return new F_DEDGE_PTR(ArrayBody.Address(Body)); } }

		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(F_DEDGE))) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeResultD64::Resize");
		}

		public virtual void Clear() { ArrayBody.Clear(Body); }
	}
}

namespace FVIL
{
	/// <summary>Error code the edge arrays give for a bad argument.</summary>
	internal static class ResultCode
	{
		public const int ERR_PARAMETER = ErrorCode.INVALID_PARAMETER;
	}

	/// <summary>Number of items of a sequence (its Int32 value).</summary>
	internal struct ItemCount
	{
		public int Int32;
	}

	/// <summary>XML and sequence helpers of the edge arrays.</summary>
	internal static class XmlExtension
	{
		/// <summary>The value of element name.</summary>
		public static object Read(XmlReader reader, string name, Type type) { return reader.ReadElement(name, type); }

		/// <summary>One serialized item.</summary>
		public static object Read(XmlReader reader, Type type) { return new XmlSerializer(type).Deserialize(reader); }

		/// <summary>Element name holding value.</summary>
		public static void Write(this XmlWriter writer, string name, object value) { Module1.WriteXmlElement(writer, name, value); }

		/// <summary>One serialized item.</summary>
		public static void Write(this XmlWriter writer, object item) { Module1.Serialize(writer, item, null, null); }

		public static ItemCount GetSize<T>(this IEnumerable<T> items)
		{
			ItemCount n = default(ItemCount);
			foreach (T item in items) n.Int32++;
			return n;
		}
	}
}
