/*
 * Manages a native array of DPNT_T points reached through Body and Address. It provides
 * bounds-checked indexing, enumeration, XML and binary serialization, and helpers to query, sort,
 * split and summarize the points. The helpers that build a result create a new DPNT_T_ARRAY, call
 * Resize on it, and only then read its Address and write points through it. Sorting has two
 * stages: Ordering computes a target position for each point, and Sort(ordinal) scatters the
 * points to those positions. Enumeration passes Address and Count to DPNT_T_ARRAY_EX, and disposal
 * clears the contents before the base releases the body.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using FVCL;

using braderio;

namespace FVIL
{
	[Serializable]
	public partial class DPNT_T_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<braderio.DPNT_T>
		, IFviCopyable, IFviArray
	{
		internal unsafe FVCL.CFvDPNT_T_ARRAY* _fvcl()
		{
			System.IntPtr body = Body;
			return (FVCL.CFvDPNT_T_ARRAY*)body.ToPointer();
		}
		internal void _Constructor()
		{
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public DPNT_T_ARRAY(System.IntPtr body) : base(body)
		{
		}
		/// <summary>
		/// Expects AllocateOption first, then an optional Item element whose children are points;
		/// an empty Item clears the current contents.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			braderio.DPNT_T item;
			Int32 num = (Int32)FVIL.XmlSerializerHelper.ReadElementValue(reader, "AllocateOption", typeof(Int32));
			AllocateOption = num;
			// If the next element is not Item, the current points stay untouched and only
			// AllocateOption is updated.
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
					List<braderio.DPNT_T> list = new List<braderio.DPNT_T>();
					// An Item that opens and closes with no children leaves the list empty, so
					// CopyFrom below empties the array.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						do
						{
							item = FVIL.XmlSerializerHelper.ReadElement(reader);
							list.Add(item);
						}
						while (reader.NodeType != XmlNodeType.EndElement);
					}
					// The whole array is replaced in one CopyFrom rather than point by point.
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
			// Stores a snapshot of the points as a managed array under "Data".
			braderio.DPNT_T[] value = ToArray();
			info.AddValue("Data", value);
		}
		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper element around the content that _ReadElement expects.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}
		public virtual void WriteXml(XmlWriter writer)
		{
			// Writes AllocateOption first and Item second, the order _ReadElement reads them back
			// in.
			FVIL.XmlSerializerHelper.WriteElement(writer, "AllocateOption", AllocateOption);
			writer.WriteStartElement("Item");
			using (IEnumerator<braderio.DPNT_T> enumerator = ((IEnumerable<braderio.DPNT_T>)this).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					braderio.DPNT_T item = enumerator.Current;
					FVIL.XmlSerializerHelper.WriteElement(writer, item, null, null);
				}
			}
			writer.WriteEndElement();
		}
		public virtual XmlSchema GetSchema()
		{
			// Returning null is the usual IXmlSerializable answer when no schema is provided.
			return null;
		}
		private void Finalize()
		{
			if (!(Body == System.IntPtr.Zero))
			{
				Clear();
			}
		}
		public virtual object Clone()
		{
			DPNT_T_ARRAY dPNT_T_ARRAY = new DPNT_T_ARRAY();
			dPNT_T_ARRAY.CopyFrom(this);
			return dPNT_T_ARRAY;
		}
		public override int GetHashCode()
		{
			return 0;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(DPNT_T_ARRAY ope1, DPNT_T_ARRAY ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(DPNT_T_ARRAY ope1, DPNT_T_ARRAY ope2)
		{
			return !(ope1 == ope2);
		}
		[ReadOnly(true)]
		[Browsable(false)]
		[XmlIgnore]
		public virtual braderio.DPNT_T this[System.Int32 index]
		{
			get
			{
				int num = Count;
				// Valid indices are 0 through Count-1. For example, with Count 3, index 3 or -1
				// throws CFviException.
				if (0 <= index && index < num)
				{
					return Address[index];
				}
				throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::default::get");
			}
			set
			{
				int num = Count;
				if (0 <= index && index < num)
				{
					braderio.DPNT_T_PTR address = Address;
					address[index] = value;
					return;
				}
				throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::default::set");
			}
		}
		public virtual IEnumerator GetEnumerator()
		{
			// Address and Count are read once here, so an enumerator made before a Resize keeps
			// the old length.
			return new DPNT_T_ARRAY_EX(Address, Count);
		}
		public virtual IEnumerator<braderio.DPNT_T> GetEnumeratorExplicit()
		{
			return new DPNT_T_ARRAY_EX(Address, Count);
		}
		IEnumerator<braderio.DPNT_T> IEnumerable<braderio.DPNT_T>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}
		[ReadOnly(true)]
		[CFviDescription("P:FVIL.DPNT_T_ARRAY.Size")]
		[XmlIgnore]
		public virtual braderio.SIZE_T Size
		{
			get
			{
				braderio.SIZE_T sizeOfItem = SizeOfItem;
				// Computes Count times the 16-byte item size in unsigned arithmetic. For example,
				// 5 points give 80.
				return (braderio.SIZE_T)((uint)Count * (uint)sizeOfItem);
			}
		}
		[XmlIgnore]
		[ReadOnly(true)]
		[CFviDescription("P:FVIL.DPNT_T_ARRAY.SizeOfItem")]
		public virtual braderio.SIZE_T SizeOfItem
		{
			get
			{
				// Each point takes 16 bytes. GetStatistics relies on this layout and reads a point
				// as two doubles, x then y.
				return (braderio.SIZE_T)0x10u;
			}
		}
		public virtual List<braderio.DPNT_T> ToList()
		{
			System.Int32 i;
			int num = Count;
			List<braderio.DPNT_T> list = new List<braderio.DPNT_T>(num);
			i = 0;
			if (0 < num)
			{
				do
				{
					// Each read goes through the indexer, so it is bounds-checked. An empty array
					// yields an empty list.
					braderio.DPNT_T item = this[i];
					list.Add(item);
					i = i + 1;
				}
				while (i < num);
			}
			return list;
		}
		public virtual braderio.DPNT_T[] ToArray()
		{
			System.Int32 i;
			int num = Count;
			braderio.DPNT_T[] array = new braderio.DPNT_T[num];
			i = 0;
			if (0 < num)
			{
				do
				{
					braderio.DPNT_T value = this[i];
					ref braderio.DPNT_T reference = ref array[i];
					reference = value;
					i = i + 1;
				}
				while (i < num);
			}
			return array;
		}
		public virtual object ConvertFrom(object src)
		{
			return CopyFrom(src);
		}
		public virtual void AddRange(IEnumerable<braderio.DPNT_T> src)
		{
			System.Collections.Generic.IEnumerator<braderio.DPNT_T> enumerator;
			braderio.DPNT_T item;
			braderio.DPNT_T_PTR pointer;
			// When the source is this array, a snapshot is taken first so that the items are not
			// read from the buffer that Resize is changing.
			if (ReferenceEquals(src, this)) src = ToArray();
			int count = Count;
			// The source is enumerated twice, once to count and once to copy, so it must yield the
			// same items both times.
			System.Int32 num = FVIL.EnumerableHelper.Count(src);
			Resize(num + count);
			// Address is read after Resize so the writes go into the resized buffer. For example,
			// Count 3 plus 2 new points gives Resize(5) and writes at indices 3 and 4.
			braderio.DPNT_T_PTR pointer2 = Address + count;
			using (enumerator = src.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					item = enumerator.Current;
					pointer2[0] = item;
					pointer = pointer2 + 1;
					pointer2 = pointer;
				}
			}
		}
		public virtual System.Collections.Generic.List<System.Int32> FindIndex(Predicate<braderio.DPNT_T> match)
		{
			System.Int32 i;
			int num = Count;
			braderio.DPNT_T_PTR pointer;
			braderio.DPNT_T_PTR pointer2;
			System.Collections.Generic.List<System.Int32> list = new System.Collections.Generic.List<System.Int32>(num);
			pointer = Address;
			pointer2 = pointer;
			// With a null Address the result is an empty list. Otherwise the matching indices are
			// returned in ascending order.
			if (pointer != System.IntPtr.Zero)
			{
				i = 0;
				if (0 < num)
				{
					do
					{
						braderio.DPNT_T value = pointer2[0];
						if (match(value))
						{
							list.Add(i);
						}
						i = i + 1;
						pointer2 = pointer2 + 1;
					}
					while (i < num);
				}
			}
			return list;
		}
		public virtual DPNT_T_ARRAY Find(Predicate<braderio.DPNT_T> match)
		{
			DPNT_T_ARRAY dPNT_T_ARRAY;
			System.Int32 remaining;
			braderio.DPNT_T_PTR pointer;
			System.Int32 num;
			System.Int32 count = Count;
			num = 0;
			dPNT_T_ARRAY = new DPNT_T_ARRAY();
			// Room is reserved for every point, then the array is shrunk to the number of matches.
			// For example, 5 points with 2 matches gives Resize(5) and then Resize(2).
			dPNT_T_ARRAY.Resize(count);
			pointer = Address;
			braderio.DPNT_T_PTR pointer2 = dPNT_T_ARRAY.Address;
			if (pointer != System.IntPtr.Zero)
			{
				if (0 < count)
				{
					remaining = count;
					do
					{
						braderio.DPNT_T value = pointer[0];
						if (match(value))
						{
							braderio.DPNT_T value2 = pointer[0];
							pointer2[0] = value2;
							pointer2 = pointer2 + 1;
							num = num + 1;
						}
						pointer = pointer + 1;
						remaining = remaining - 1;
					}
					while (remaining > 0);
				}
			}
			dPNT_T_ARRAY.Resize(num);
			return dPNT_T_ARRAY;
		}
		public virtual DPNT_T_ARRAY GetRange(System.Collections.Generic.IEnumerable<System.Int32> indexes)
		{
			System.Collections.Generic.IEnumerator<System.Int32> enumerator;
			DPNT_T_ARRAY dPNT_T_ARRAY;
			braderio.DPNT_T_PTR pointer;
			braderio.DPNT_T_PTR pointer2;
			braderio.DPNT_T item;
			System.Int32 index;
			// The result follows the order of the indexes and may repeat points. Each index is
			// checked by the indexer, so one out-of-range index throws.
			System.Int32 num = FVIL.EnumerableHelper.Count(indexes);
			dPNT_T_ARRAY = new DPNT_T_ARRAY();
			dPNT_T_ARRAY.Resize(num);
			pointer = dPNT_T_ARRAY.Address;
			using (enumerator = indexes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					index = enumerator.Current;
					item = this[index];
					pointer[0] = item;
					pointer2 = pointer + 1;
					pointer = pointer2;
				}
			}
			return dPNT_T_ARRAY;
		}
		public virtual DPNT_T_ARRAY GetRange(System.Int32 index, System.Int32 count)
		{
			if (0 > count)
			{
				throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"GetRange"}");
			}
			int num = Count;
			// This test means index + count <= Count. With Count 10 and index 7, count 3 passes (7
			// < 8) and count 4 fails (7 < 7). A count of 0 returns an empty array, even when index
			// equals Count.
			if (0 <= index && index < num + (1 - count))
			{
				DPNT_T_ARRAY dPNT_T_ARRAY;
				DPNT_T_ARRAY dPNT_T_ARRAY2 = new DPNT_T_ARRAY();
				if (0 < count)
				{
					braderio.DPNT_T_PTR pointer = Address;
					// A temporary array is built over the source memory starting at index, its
					// points are copied into a fresh array, and the temporary is disposed.
					dPNT_T_ARRAY = new DPNT_T_ARRAY(pointer.at(index), count, true);
					dPNT_T_ARRAY2.CopyFrom(dPNT_T_ARRAY);
					if (dPNT_T_ARRAY != null)
					{
						((IDisposable)dPNT_T_ARRAY).Dispose();
					}
				}
				return dPNT_T_ARRAY2;
			}
			throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"GetRange"}");
		}
		public virtual List<int> Ordering(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// Only the lowercase keys "x" and "y" are accepted. Any other key throws.
			if (key == "x")
			{
				System.Collections.Generic.List<System.Int32> list;
				if (ascending)
				{
					list = this.Ordering(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareXAscending));
				}
				else
				{
					list = this.Ordering(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareXDescending));
				}
				return list;
			}
			if (key == "y")
			{
				System.Collections.Generic.List<System.Int32> list;
				if (ascending)
				{
					list = this.Ordering(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareYAscending));
				}
				else
				{
					list = this.Ordering(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareYDescending));
				}
				return list;
			}
			throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"Ordering"}");
		}
		public virtual List<int> Ordering(Comparison<braderio.DPNT_T> compare)
		{
			braderio.DPNT_T_PTR pointer;
			System.Int32 i, j;
			braderio.DPNT_T second, first;
			int num = Count;
			List<int> list = new List<int>(num);
			int remaining;
			pointer = Address;
			braderio.DPNT_T_PTR pointer2 = pointer;
			if (pointer != System.IntPtr.Zero)
			{
				if (0 < num)
				{
					remaining = num;
					do
					{
						list.Add(0);
						remaining = remaining - 1;
					}
					while (remaining > 0);
				}
				i = 0;
				if (0 < num - 1)
				{
					do
					{
						// Each pair i < j is compared once, and the point that orders later gains
						// one, so list[k] becomes point k's position in the sorted order. For
						// example, x values [5,1,3] ascending give [2,0,1]. Ties go to the later
						// index, so equal points keep their relative order. The loop makes
						// n(n-1)/2 comparisons.
						j = i + 1;
						if (i + 1 < num)
						{
							do
							{
								second = pointer2[j];
								first = pointer2[i];
								if (compare(first, second) > 0)
								{
									System.Int32 num3 = list[i] + 1;
									list[i] = num3;
								}
								else
								{
									System.Int32 num3 = list[j] + 1;
									list[j] = num3;
								}
								j = j + 1;
							}
							while (j < num);
						}
						i = i + 1;
					}
					while (i < num - 1);
				}
			}
			return list;
		}
		public virtual DPNT_T_ARRAY Sort(System.Collections.Generic.IEnumerable<System.Int32> ordinal)
		{
			System.Collections.Generic.IEnumerator<System.Int32> enumerator;
			DPNT_T_ARRAY dPNT_T_ARRAY;
			braderio.DPNT_T_PTR pointer;
			braderio.DPNT_T_PTR pointer2;
			braderio.DPNT_T item;
			System.Int32 position;
			braderio.DPNT_T_PTR pointer3;
			System.Int32 count = FVIL.EnumerableHelper.Count(ordinal);
			// The ordinal must give exactly one target position per point.
			if (Count != count)
			{
				throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"Sort"}");
			}
			dPNT_T_ARRAY = new DPNT_T_ARRAY();
			dPNT_T_ARRAY.Resize(count);
			pointer = Address;
			pointer3 = dPNT_T_ARRAY.Address;
			using (enumerator = ordinal.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					position = enumerator.Current;
					// The unsigned cast also rejects negatives: -1 becomes a huge value that is at
					// least count.
					if ((uint)position >= (uint)count)
					{
						throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"Sort"}");
					}
					item = pointer[0];
					// The k-th source point is written to position ordinal[k]. A repeated position
					// overwrites the earlier write and leaves another slot unwritten by this loop.
					pointer3[position] = item;
					pointer2 = pointer + 1;
					pointer = pointer2;
				}
			}
			return dPNT_T_ARRAY;
		}
		public virtual DPNT_T_ARRAY Sort(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			if (key == "x")
			{
				DPNT_T_ARRAY dPNT_T_ARRAY;
				if (ascending)
				{
					dPNT_T_ARRAY = this.Sort(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareXAscending));
				}
				else
				{
					dPNT_T_ARRAY = this.Sort(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareXDescending));
				}
				return dPNT_T_ARRAY;
			}
			if (key == "y")
			{
				DPNT_T_ARRAY dPNT_T_ARRAY;
				if (ascending)
				{
					dPNT_T_ARRAY = this.Sort(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareYAscending));
				}
				else
				{
					dPNT_T_ARRAY = this.Sort(new System.Comparison<braderio.DPNT_T>(PointComparison.CompareYDescending));
				}
				return dPNT_T_ARRAY;
			}
			throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"Sort"}");
		}
		public virtual DPNT_T_ARRAY Sort(Comparison<braderio.DPNT_T> compare)
		{
			// Composes the two stages: the ranks from Ordering serve as target positions for
			// Sort(ordinal).
			System.Collections.Generic.List<System.Int32> list = Ordering(compare);
			return this.Sort(list);
		}
		public virtual List<DPNT_T_ARRAY> Split(System.Collections.Generic.IEnumerable<System.Int32> indexes)
		{
			System.Int32 start;
			List<System.Int32> bounds;
			System.Int32 length, bound;
			List<DPNT_T_ARRAY> result = new List<DPNT_T_ARRAY>();
			// Copying the indexes into a new list keeps the caller's collection unsorted. Adding
			// Count closes the last segment.
			bounds = new List<System.Int32>(indexes);
			bounds.Add(Count);
			bounds.Sort();
			start = 0;
			DPNT_T_ARRAY range;
			List<System.Int32>.Enumerator enumerator = bounds.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					bound = enumerator.Current;
					// Each separator index is dropped from the output. With Count 10 and indexes
					// {3,6}, the segments are [0,3), [4,6) and [7,10). Empty or negative-length
					// segments, for example from duplicate separators, are skipped.
					length = bound - start;
					if (length > 0)
					{
						range = GetRange(start, length);
						result.Add(range);
					}
					start = bound + 1;
				}
				while (enumerator.MoveNext());
			}
			return result;
		}
		public virtual unsafe Statistics GetStatistics(string name)
		{
			System.Collections.Generic.List<System.Double> values;
			System.Double* item, itemY;
			System.Int32 remaining;
			int num;
			Statistics statistics = new Statistics();
			values = new List<System.Double>();
			braderio.DPNT_T_PTR address = Address;
			// The points are read as raw doubles: x at each even slot and y at each odd slot, with
			// a stride of two doubles per point.
			item = (System.Double*)address.ToPointer();
			num = Count;
			if (name == "x")
			{
				// With a null Address, Update is never called and the statistics are returned as
				// first constructed.
				if (item != null)
				{
					if (0 < num)
					{
						remaining = num;
						do
						{
							values.Add(*item);
							item = item + 2;
							remaining = remaining - 1;
						}
						while (remaining > 0);
					}
					statistics.Update(values);
				}
			}
			else if (name == "y")
			{
				if (item != null)
				{
					if (0 < num)
					{
						itemY = item + 1;
						remaining = num;
						do
						{
							values.Add(*itemY);
							itemY = itemY + 2;
							remaining = remaining - 1;
						}
						while (remaining > 0);
					}
					statistics.Update(values);
				}
			}
			else
			{
				// Only "x" and "y" are accepted. Any other name throws, even for an empty array.
				throw new CFviException(FviError.Failed, $"{"FVIL"}::{"DPNT_T_ARRAY"}::{"GetStatistics"}");
			}
			return statistics;
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Clearing the points comes before base disposal. The finally guarantees base
					// cleanup runs even if Clear throws.
					Finalize();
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
}
