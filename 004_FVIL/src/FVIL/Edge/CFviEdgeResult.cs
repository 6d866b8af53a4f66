/*
 * Wraps a native list of edge results and exposes it as an enumerable collection of CFviEdgeData.
 * Count and the entries are read from the native object through Body at each access, and
 * enumeration, ToArray and ToList all walk indexes 0 to Count-1. The XML form is an AllocateOption
 * element followed by an Item element that holds every entry, and reading an Item hands its
 * entries to CopyFrom or calls Clear. Equality compares the count, then each entry in order, then
 * the base data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVCL.Edge;
using FVIL.Data;
namespace FVIL.Edge;

[Serializable]
public partial class CFviEdgeResult : CFviDataObject, IEnumerable<CFviEdgeData>, IXmlSerializable
{
	public const int DataID = 1021;

	internal unsafe CFvEdgeResult* _fvcl()
	{
		return (CFvEdgeResult*)base.Body.ToPointer();
	}

	internal void _Constructor()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviEdgeResult(IntPtr body)
		: base(body)
	{
	}

	/// <summary>
	/// AllocateOption is read unconditionally and must come first; an empty Item element clears the
	/// current contents.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	protected virtual bool _ReadElement(XmlReader reader)
	{
		string name = "AllocateOption";
		AllocateOption = (int)reader.ReadElement(name, typeof(int));
		if (reader.Name == "Item")
		{
			if (reader.IsEmptyElement)
			{
				reader.ReadStartElement(reader.Name);
				Clear();
			}
			else
			{
				reader.ReadStartElement(reader.Name);
				// Entries are collected up to the closing Item tag and passed to CopyFrom in one
				// call; for example, two edge entries inside Item produce a two-element list.
				List<CFviEdgeData> list = new List<CFviEdgeData>();
				// An Item written as a start tag and an end tag with nothing between arrives here
				// on its end tag and yields an empty list.
				if (reader.NodeType != XmlNodeType.EndElement)
				{
					do
					{
						list.Add(reader.ReadEdgeDataElement());
					}
					while (reader.NodeType != XmlNodeType.EndElement);
				}
				CopyFrom(list);
				list.Clear();
				reader.ReadEndElement();
			}
		}
		return true;
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		CFviEdgeData[] array = ToArray();
		// Stores the entries as one array under the name Data, after whatever the base class adds.
		info.AddValue("Data", array);
	}

	public virtual void ReadXml(XmlReader reader)
	{
		// Consumes the wrapping start and end tags around the elements that _ReadElement reads.
		reader.ReadStartElement();
		_ReadElement(reader);
		reader.ReadEndElement();
	}

	public virtual void WriteXml(XmlWriter writer)
	{
		writer.WriteElement("AllocateOption", AllocateOption);
		// An empty result still writes the Item element, which reads back as an empty element and
		// clears the target.
		writer.WriteStartElement("Item");
		using IEnumerator<CFviEdgeData> enumerator = ((IEnumerable<CFviEdgeData>)this).GetEnumerator();
		while (enumerator.MoveNext())
		{
			CFviEdgeData current = enumerator.Current;
			writer.WriteElement(current, null, null);
		}
		writer.WriteEndElement();
	}

	public virtual XmlSchema GetSchema()
	{
		return null;
	}

	private void OnDispose()
	{
		// Clears the native entries only while a native body still exists.
		if (!(Body == IntPtr.Zero))
		{
			Clear();
		}
	}

	public override int GetDataID()
	{
		return DataID;
	}

	public override object Clone()
	{
		CFviEdgeResult cFviEdgeResult = new CFviEdgeResult();
		cFviEdgeResult.CopyFrom(this);
		return cFviEdgeResult;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator ==(CFviEdgeResult ope1, CFviEdgeResult ope2)
	{
		if (object.ReferenceEquals(ope1, null))
		{
			return object.ReferenceEquals(ope2, null);
		}
		return ope1.Equals(ope2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool operator !=(CFviEdgeResult ope1, CFviEdgeResult ope2)
	{
		if (!(ope1 == ope2))
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object @object)
	{
		// The argument must be an instance of this object's runtime type. Any exception during the
		// comparison makes the result false instead of propagating.
		if (!GetType().IsInstanceOfType(@object))
		{
			return false;
		}
		try
		{
			CFviEdgeResult cFviEdgeResult = (CFviEdgeResult)@object;
			if (Count != cFviEdgeResult.Count)
			{
				return false;
			}
			for (int i = 0; i < cFviEdgeResult.Count; i++)
			{
				// Compares the entries at the same index with CFviEdgeData's inequality operator,
				// so order matters.
				if (this[i] != cFviEdgeResult[i])
				{
					return false;
				}
			}
			return base.Equals(@object);
		}
		catch (Exception)
		{
			return false;
		}
	}

	public override int GetHashCode()
	{
		// Returns the same value for every instance, which stays consistent with the content-based
		// Equals.
		return 0;
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void SaveToBody()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void LoadFromBody()
	{
	}

	[Category("Parameter")]
	[XmlIgnore]
	[CFviDescription("P:FVIL.Edge.CFviEdgeResult.Count")]
	public virtual unsafe int Count
	{
		get
		{
			// Counted on the native object at each read, and ToArray and ToList evaluate it again
			// on every loop pass.
			return CFviEdgeResult._fvcl_get_Count((CFvEdgeResult*)base.Body.ToPointer());
		}
	}

	public virtual IEnumerator GetEnumerator()
	{
		// The enumerator captures Count at this point, so entries added later are not visited.
		return new EdgeResultEnumerator(this, Count);
	}

	public virtual IEnumerator<CFviEdgeData> GetEnumeratorExplicit()
	{
		return new EdgeResultEnumerator(this, Count);
	}

	/// <summary>
	/// The generic interface goes to GetEnumeratorExplicit, which builds the same enumerator type.
	/// </summary>
	IEnumerator<CFviEdgeData> IEnumerable<CFviEdgeData>.GetEnumerator()
	{
		return GetEnumeratorExplicit();
	}

	public virtual CFviEdgeData[] ToArray()
	{
		CFviEdgeData[] array = new CFviEdgeData[Count];
		for (int i = 0; i < Count; i++)
		{
			array[i] = GetData(i);
		}
		return array;
	}

	public virtual List<CFviEdgeData> ToList()
	{
		List<CFviEdgeData> list = new List<CFviEdgeData>(Count);
		for (int i = 0; i < Count; i++)
		{
			list.Add(GetData(i));
		}
		return list;
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// OnDispose clears the entries first, and base.Dispose(true) runs even if that throws. The
		// finalizer path only calls the base.
		if (disposing)
		{
			try
			{
				OnDispose();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
}
