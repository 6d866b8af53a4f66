/*
 * Wraps a native buffer of 32-byte circle records, reached through Body and Address, as a managed
 * collection with bounds-checked indexing, enumeration, XML and binary serialization, filtering,
 * ordering and per-field statistics. Most queries walk Address for Count items and write into a
 * new array sized with Resize, so the source keeps its contents. Sorting by key runs in two steps:
 * Ordering gives each element its target position, and Sort(ordinal) scatters the elements to
 * those positions. Disposing with disposing true clears the contents before the base class
 * releases the body.
 */
using FVCL;
using FVIL.Data;
using FVIL;
using FVIL.Data;
using braderio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL
{
	[Serializable]
	public partial class HCD_CIRCLE_T_ARRAY : CFviObject, ICloneable, ISerializable, IXmlSerializable, IEnumerable<HCD_CIRCLE_T>, IFviCopyable, IHcdCircleArray
	{
		/// <summary>
		/// Reinterprets the Body handle as a typed native pointer; it gives no ownership and is
		/// only meaningful while Body is non-zero.
		/// </summary>
		internal unsafe CFvHCD_CIRCLE_T_ARRAY* _fvcl()
		{
			IntPtr intPtr = this.Body;
			return (CFvHCD_CIRCLE_T_ARRAY*)((void*)intPtr);
		}

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public HCD_CIRCLE_T_ARRAY(IntPtr body) : base(body)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			// AllocateOption must come before the Item element, matching the order WriteXml writes
			// them in.
			int num = (int)Module1.ReadXmlElement(reader, "AllocateOption", typeof(int));
			this.AllocateOption = num;
			// If the next element is not Item, the current contents are left as they are and only
			// AllocateOption changes.
			if (reader.Name == "Item")
			{
				// A self-closing Item element means the stored array had no elements, so reading
				// it empties this array.
				if (reader.IsEmptyElement)
				{
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					List<HCD_CIRCLE_T> list = new List<HCD_CIRCLE_T>();
					// Elements are read until the closing Item tag; each DeserializeHcdCircleT
					// call is expected to consume one element and move the reader forward.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						do
						{
							HCD_CIRCLE_T value = Module1.DeserializeHcdCircleT(reader);
							list.Add(value);
						}
						while (reader.NodeType != XmlNodeType.EndElement);
					}
					// Contents are replaced only after every element has been read, so a failure
					// partway through leaves them as they were.
					this.CopyFrom(list);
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
			// The elements are stored as a managed array snapshot under the key "Data", next to
			// whatever the base class stores.
			HCD_CIRCLE_T[] value = this.ToArray();
			info.AddValue("Data", value);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper element's start and end tags around the body that _ReadElement
			// parses.
			reader.ReadStartElement();
			this._ReadElement(reader);
			reader.ReadEndElement();
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// Writes AllocateOption first and then one Item element holding each element in index
			// order; _ReadElement expects this order.
			Module1.WriteXmlElement(writer, "AllocateOption", this.AllocateOption);
			writer.WriteStartElement("Item");
			IEnumerator<HCD_CIRCLE_T> enumerator = ((IEnumerable<HCD_CIRCLE_T>)this).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					HCD_CIRCLE_T current = enumerator.Current;
					Module1.Serialize(writer, current, null, null);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			writer.WriteEndElement();
		}

		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		private void ReleaseBody()
		{
			// Clear runs only when a native body exists; with Body zero there is nothing to empty.
			if (!(this.Body == IntPtr.Zero))
			{
				this.Clear();
			}
		}

		public virtual object Clone()
		{
			HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY();
			// The clone is a new array filled with CopyFrom from this one.
			hCD_CIRCLE_T_ARRAY.CopyFrom(this);
			return hCD_CIRCLE_T_ARRAY;
		}

		public override int GetHashCode()
		{
			// Every instance hashes to 0, so hash-based collections put all instances in one
			// bucket and tell them apart with Equals.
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
		public static bool operator ==(HCD_CIRCLE_T_ARRAY ope1, HCD_CIRCLE_T_ARRAY ope2)
		{
			// Null cases: both null gives true, and null on only one side gives false. Otherwise
			// the left operand's Equals decides.
			if (!object.ReferenceEquals(ope1, null))
			{
				return ope1.Equals(ope2);
			}
			return object.ReferenceEquals(ope2, null);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(HCD_CIRCLE_T_ARRAY ope1, HCD_CIRCLE_T_ARRAY ope2)
		{
			return !(ope1 == ope2);
		}

		[Browsable(false), XmlIgnore, ReadOnly(true)]
		public virtual HCD_CIRCLE_T this[int index]
		{
			get
			{
				int count = this.Count;
				// Valid indexes run from 0 to Count - 1; any other index, negative included,
				// throws INVALID_PARAMETER.
				if (0 <= index && index < count)
				{
					HCD_CIRCLE_T_PTR address = this.Address;
					return address[index];
				}
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::default::get");
			}
			set
			{
				int count = this.Count;
				if (0 <= index && index < count)
				{
					HCD_CIRCLE_T_PTR address = this.Address;
					address[index] = value;
					return;
				}
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::default::set");
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator captures Address and Count at this moment, so it keeps walking the
			// old buffer and length even if the array is resized afterwards.
			return new HCD_CIRCLE_T_ENUMERATOR(this.Address, this.Count);
		}

		public virtual IEnumerator<HCD_CIRCLE_T> GetEnumeratorExplicit()
		{
			return new HCD_CIRCLE_T_ENUMERATOR(this.Address, this.Count);
		}

		IEnumerator<HCD_CIRCLE_T> IEnumerable<HCD_CIRCLE_T>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}

		[XmlIgnore, ReadOnly(true), CFviDescription("P:FVIL.HCD_CIRCLE_T_ARRAY.Size")]
		public virtual SIZE_T Size
		{
			get
			{
				SIZE_T sizeOfItem = this.SizeOfItem;
				// Byte size is Count times the item size, computed in uint; for example 10 items
				// give 320.
				return (SIZE_T)((uint)this.Count * (uint)sizeOfItem);
			}
		}

		[CFviDescription("P:FVIL.HCD_CIRCLE_T_ARRAY.SizeOfItem"), XmlIgnore, ReadOnly(true)]
		public virtual SIZE_T SizeOfItem
		{
			get
			{
				// Each record takes 32 bytes, the same stride GetStatistics uses to step through
				// the buffer.
				return (SIZE_T)32u;
			}
		}

		public virtual List<HCD_CIRCLE_T> ToList()
		{
			checked
			{
				int num;
				int count = this.Count;
				List<HCD_CIRCLE_T> list = new List<HCD_CIRCLE_T>(count);
				num = 0;
				if (0 < count)
				{
					do
					{
						// Every element goes through the bounds-checked indexer; an empty array
						// gives an empty list.
						HCD_CIRCLE_T value = this[num];
						list.Add(value);
						num++;
					}
					while (num < count);
				}
				return list;
			}
		}

		public virtual HCD_CIRCLE_T[] ToArray()
		{
			checked
			{
				int num;
				int count = this.Count;
				HCD_CIRCLE_T[] array = new HCD_CIRCLE_T[count];
				num = 0;
				if (0 < count)
				{
					do
					{
						HCD_CIRCLE_T hCD_CIRCLE_T = this[num];
						ref HCD_CIRCLE_T ptr = ref array[num];
						ptr = hCD_CIRCLE_T;
						num++;
					}
					while (num < count);
				}
				return array;
			}
		}

		public virtual object ConvertFrom(object src)
		{
			return this.CopyFrom(src);
		}

		public virtual void AddRange(IEnumerable<HCD_CIRCLE_T> src)
		{
			// When appending the array to itself, it is snapshotted first, so the items to add are
			// fixed before Resize changes this array's count and storage.
			if (ReferenceEquals(src, this)) src = this.ToArray();
			int count = this.Count;
			// Enumerates src once to count it and again to copy it, so src must give the same
			// items both times.
			int num = Module1.CountItems(src);
			this.Resize(num + count);
			// Writing starts just past the old last element; for example Count 3 plus 2 items
			// resizes to 5 and fills slots 3 and 4.
			HCD_CIRCLE_T_PTR address = this.Address + count;
			IEnumerator<HCD_CIRCLE_T> enumerator = src.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					HCD_CIRCLE_T current = enumerator.Current;
					address[0] = current;
					HCD_CIRCLE_T_PTR ptr = address + 1;
					address = ptr;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		public virtual List<int> FindIndex(Predicate<HCD_CIRCLE_T> match)
		{
			int num;
			int count = this.Count;
			// Returns the positions of matching elements in ascending order; the list is empty
			// when there is no buffer or no match.
			List<int> list = new List<int>(count);
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR = this.Address;
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_PTR;
			if (hCD_CIRCLE_T_PTR != IntPtr.Zero)
			{
				num = 0;
				if (0 < count)
				{
					do
					{
						HCD_CIRCLE_T hCD_CIRCLE_T = hCD_CIRCLE_T_PTR2[0];
						if (match(hCD_CIRCLE_T))
						{
							list.Add(num);
						}
						num = num + 1;
						hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_PTR2 + 1;
					}
					while (num < count);
				}
			}
			return list;
		}

		public virtual HCD_CIRCLE_T_ARRAY Find(Predicate<HCD_CIRCLE_T> match)
		{
			int num2 = this.Count;
			int num = 0;
			HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY();
			// The result starts at full size, so matches can be written without growing it, and is
			// cut down to the match count at the end; with no buffer it ends up empty.
			hCD_CIRCLE_T_ARRAY.Resize(num2);
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR = this.Address;
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_ARRAY.Address;
			if (hCD_CIRCLE_T_PTR != IntPtr.Zero && 0 < num2)
			{
				int num3 = num2;
				do
				{
					HCD_CIRCLE_T hCD_CIRCLE_T = hCD_CIRCLE_T_PTR[0];
					if (match(hCD_CIRCLE_T))
					{
						HCD_CIRCLE_T hCD_CIRCLE_T2 = hCD_CIRCLE_T_PTR[0];
						hCD_CIRCLE_T_PTR2[0] = hCD_CIRCLE_T2;
						hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_PTR2 + 1;
						num++;
					}
					hCD_CIRCLE_T_PTR = hCD_CIRCLE_T_PTR + 1;
					num3--;
				}
				while (num3 != 0);
			}
			hCD_CIRCLE_T_ARRAY.Resize(num);
			return hCD_CIRCLE_T_ARRAY;
		}

		public virtual HCD_CIRCLE_T_ARRAY GetRange(IEnumerable<int> indexes)
		{
			// Indexes are counted first to size the result; each index is then read through the
			// bounds-checked indexer, so one out of range throws. Repeats are allowed and copy the
			// same element again.
			int num = Module1.CountItems(indexes);
			HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY();
			hCD_CIRCLE_T_ARRAY.Resize(num);
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR = hCD_CIRCLE_T_ARRAY.Address;
			IEnumerator<int> enumerator = indexes.GetEnumerator();
			try
			{
				HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR2;
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					int index = current;
					HCD_CIRCLE_T value = this[index];
					hCD_CIRCLE_T_PTR[0] = value;
					hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_PTR + 1;
					hCD_CIRCLE_T_PTR = hCD_CIRCLE_T_PTR2;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return hCD_CIRCLE_T_ARRAY;
		}

		public virtual HCD_CIRCLE_T_ARRAY GetRange(int index, int count)
		{
			if (0 > count)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::GetRange");
			}
			// num is Count - count + 1, so index + count must not exceed Count. For example, Count
			// 5 and count 2 allow index 0 to 3, and index 3 returns elements 3 and 4. With count
			// 0, index may equal Count, and the result is empty.
			int num = this.Count + (1 - count);
			HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY;
			if (0 <= index && index < num)
			{
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY2 = new HCD_CIRCLE_T_ARRAY();
				if (0 < count)
				{
					HCD_CIRCLE_T_PTR address = this.Address;
					// The source span is wrapped in a temporary array built over the same native
					// address. CopyFrom fills the result from it, and the temporary is disposed
					// before returning.
					hCD_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY(address.at(index), count, true);
					hCD_CIRCLE_T_ARRAY2.CopyFrom(hCD_CIRCLE_T_ARRAY);
					if ((object)hCD_CIRCLE_T_ARRAY != null)
					{
						((IDisposable)hCD_CIRCLE_T_ARRAY).Dispose();
					}
				}
				return hCD_CIRCLE_T_ARRAY2;
			}
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::GetRange");
		}

		public virtual HCD_CIRCLE_T_ARRAY GetRegion(object region)
		{
			// For a rectangle, a circle is kept when its center lies inside St to Ed with both
			// edges included; radius is ignored.
			if (typeof(CFviRectangle).IsInstanceOfType(region))
			{
				CFviRectangle cFviRectangle = (CFviRectangle)region;
				List<HCD_CIRCLE_T> list = new List<HCD_CIRCLE_T>(this.Count);
				IEnumerator<HCD_CIRCLE_T> enumerator = ((IEnumerable<HCD_CIRCLE_T>)this).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						HCD_CIRCLE_T current = enumerator.Current;
						HCD_CIRCLE_T hCD_CIRCLE_T = current;
						CFviPoint st = cFviRectangle.St;
						double xc = hCD_CIRCLE_T.xc;
						if (st.X <= xc)
						{
							CFviPoint ed = cFviRectangle.Ed;
							if (xc <= ed.X)
							{
								CFviPoint st2 = cFviRectangle.St;
								double yc = hCD_CIRCLE_T.yc;
								if (st2.Y <= yc)
								{
									CFviPoint ed2 = cFviRectangle.Ed;
									if (yc <= ed2.Y)
									{
										list.Add(current);
									}
								}
							}
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
				return new HCD_CIRCLE_T_ARRAY((IEnumerable)list);
			}
			// For a general region, the center is rounded with Math.Round before the Contains
			// test; the default Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes
			// 4.
			if (typeof(CFviRegion).IsInstanceOfType(region))
			{
				CFviRegion cFviRegion = (CFviRegion)region;
				List<HCD_CIRCLE_T> list2 = new List<HCD_CIRCLE_T>(this.Count);
				IEnumerator<HCD_CIRCLE_T> enumerator2 = ((IEnumerable<HCD_CIRCLE_T>)this).GetEnumerator();
				try
				{
					while (enumerator2.MoveNext())
					{
						HCD_CIRCLE_T current2 = enumerator2.Current;
						HCD_CIRCLE_T hCD_CIRCLE_T2 = current2;
						if (cFviRegion.Contains(Math.Round(hCD_CIRCLE_T2.xc), Math.Round(hCD_CIRCLE_T2.yc)))
						{
							list2.Add(current2);
						}
					}
				}
				finally
				{
					if (enumerator2 != null)
					{
						enumerator2.Dispose();
					}
				}
				return new HCD_CIRCLE_T_ARRAY((IEnumerable)list2);
			}
			// Any other region type, or null, throws NOT_SUPPORTED.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::HCD_CIRCLE_T_ARRAY::GetRegion");
		}

		public virtual List<int> Ordering(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			List<int> result;
			// Key must be exactly "xc", "yc", "r" or "score", matched case-sensitively; any other
			// key throws INVALID_PARAMETER.
			if (key == "xc")
			{
				List<int> list;
				if (ascending)
				{
					list = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleXcAscending));
				}
				else
				{
					list = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleXcDescending));
				}
				result = list;
			}
			else if (key == "yc")
			{
				List<int> list2;
				if (ascending)
				{
					list2 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleYcAscending));
				}
				else
				{
					list2 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleYcDescending));
				}
				result = list2;
			}
			else if (key == "r")
			{
				List<int> list3;
				if (ascending)
				{
					list3 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleRadiusAscending));
				}
				else
				{
					list3 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleRadiusDescending));
				}
				result = list3;
			}
			else
			{
				if (key != "score")
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::Ordering");
				}
				List<int> list4;
				if (ascending)
				{
					list4 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleScoreAscending));
				}
				else
				{
					list4 = this.Ordering(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleScoreDescending));
				}
				result = list4;
			}
			return result;
		}

		public virtual List<int> Ordering(Comparison<HCD_CIRCLE_T> compare)
		{
			int num;
			int count = this.Count;
			int num2;
			List<int> list = new List<int>(count);
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR = this.Address;
			HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_PTR;
			// Without a buffer, an empty list is returned even when Count is non-zero.
			if (hCD_CIRCLE_T_PTR != IntPtr.Zero)
			{
				if (0 < count)
				{
					num2 = count;
					do
					{
						list.Add(0);
						num2--;
					}
					while (num2 != 0);
				}
				num = 0;
				// Each pair i < j is compared once, and the element that must come later gets one
				// more count, so each final count is that element's target position. Example,
				// ascending xc [5, 2, 8]: pair (0,1) gives [1,0,0], pair (0,2) gives [1,0,1], pair
				// (1,2) gives [1,0,2]. The work grows with the square of Count.
				if (0 < count - 1)
				{
					do
					{
						int num3 = num + 1;
						if (num3 < count)
						{
							do
							{
								HCD_CIRCLE_T hCD_CIRCLE_T = hCD_CIRCLE_T_PTR2[num3];
								HCD_CIRCLE_T value = hCD_CIRCLE_T_PTR2[num];
								// When compare returns 0 or less, the later element is counted, so
								// equal elements keep their original relative order.
								if (compare(value, hCD_CIRCLE_T) > 0)
								{
									int value2 = list[num] + 1;
									list[num] = value2;
								}
								else
								{
									int value3 = list[num3] + 1;
									list[num3] = value3;
								}
								num3++;
							}
							while (num3 < count);
						}
						num++;
					}
					while (num < count - 1);
				}
			}
			return list;
		}

		public virtual HCD_CIRCLE_T_ARRAY Sort(IEnumerable<int> ordinal)
		{
			int num = Module1.CountItems(ordinal);
			// The number of ordinals must equal Count; otherwise INVALID_PARAMETER is thrown
			// before any copying.
			if (this.Count == num)
			{
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY = new HCD_CIRCLE_T_ARRAY();
				hCD_CIRCLE_T_ARRAY.Resize(num);
				HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR = this.Address;
				HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR2 = hCD_CIRCLE_T_ARRAY.Address;
				IEnumerator<int> enumerator = ordinal.GetEnumerator();
				try
				{
					HCD_CIRCLE_T_PTR hCD_CIRCLE_T_PTR3;
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						int start = current;
						// The unsigned cast rejects negative positions and those at or past Count
						// in a single test.
						if ((uint)start >= (uint)num) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::Sort");
						HCD_CIRCLE_T value = hCD_CIRCLE_T_PTR[0];
						// Source element k goes to position ordinal[k]. With ordinal [1,0,2] and
						// source [5,2,8], the result is [2,5,8]. If an ordinal repeats, one slot
						// is written twice and another keeps what Resize left there.
						hCD_CIRCLE_T_PTR2[start] = value;
						hCD_CIRCLE_T_PTR3 = hCD_CIRCLE_T_PTR + 1;
						hCD_CIRCLE_T_PTR = hCD_CIRCLE_T_PTR3;
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
				return hCD_CIRCLE_T_ARRAY;
			}
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::Sort");
		}

		public virtual HCD_CIRCLE_T_ARRAY Sort(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			HCD_CIRCLE_T_ARRAY result;
			if (key == "xc")
			{
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY;
				if (ascending)
				{
					hCD_CIRCLE_T_ARRAY = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleXcAscending));
				}
				else
				{
					hCD_CIRCLE_T_ARRAY = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleXcDescending));
				}
				result = hCD_CIRCLE_T_ARRAY;
			}
			else if (key == "yc")
			{
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY2;
				if (ascending)
				{
					hCD_CIRCLE_T_ARRAY2 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleYcAscending));
				}
				else
				{
					hCD_CIRCLE_T_ARRAY2 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleYcDescending));
				}
				result = hCD_CIRCLE_T_ARRAY2;
			}
			else if (key == "r")
			{
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY3;
				if (ascending)
				{
					hCD_CIRCLE_T_ARRAY3 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleRadiusAscending));
				}
				else
				{
					hCD_CIRCLE_T_ARRAY3 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleRadiusDescending));
				}
				result = hCD_CIRCLE_T_ARRAY3;
			}
			else
			{
				if (key != "score")
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::Sort");
				}
				HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY4;
				if (ascending)
				{
					hCD_CIRCLE_T_ARRAY4 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleScoreAscending));
				}
				else
				{
					hCD_CIRCLE_T_ARRAY4 = this.Sort(new Comparison<HCD_CIRCLE_T>(Module1.CompareCircleScoreDescending));
				}
				result = hCD_CIRCLE_T_ARRAY4;
			}
			return result;
		}

		public virtual HCD_CIRCLE_T_ARRAY Sort(Comparison<HCD_CIRCLE_T> compare)
		{
			// Ordering gives each element's destination, and Sort(ordinal) builds a new array from
			// it; this array is not reordered.
			List<int> ordinal = this.Ordering(compare);
			return this.Sort(ordinal);
		}

		public virtual List<HCD_CIRCLE_T_ARRAY> Split(IEnumerable<int> indexes)
		{
			List<HCD_CIRCLE_T_ARRAY> list = new List<HCD_CIRCLE_T_ARRAY>();
			// Each index is a separator that is left out of every piece. Count is added as the
			// final bound, and sorting lets the indexes be given in any order.
			List<int> list2 = new List<int>(indexes);
			list2.Add(this.Count);
			list2.Sort();
			int num = 0;
			List<int>.Enumerator enumerator = list2.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					int current = enumerator.Current;
					// Example: Count 6 and indexes {2} give bounds {2,6}, so the pieces are
					// elements 0 to 1 and elements 3 to 5. Repeated or adjacent separators give a
					// length of 0 or less and produce no piece.
					int num2 = current - num;
					if (num2 > 0)
					{
						HCD_CIRCLE_T_ARRAY hCD_CIRCLE_T_ARRAY = this.GetRange(num, num2);
						list.Add(hCD_CIRCLE_T_ARRAY);
					}
					num = current + 1;
				}
				while (enumerator.MoveNext());
			}
			return list;
		}

		public virtual unsafe Statistics GetStatistics(string name)
		{
			int num;
			List<double> list = new List<double>();
			Statistics statistics = new Statistics();
			// Fields are read straight from the buffer by byte offset, stepping 32 bytes per
			// record: xc at 0, yc at 8 and r at 16 as doubles, and score at 24 as an int.
			HCD_CIRCLE_T* ptr2 = (HCD_CIRCLE_T*)this.Address.ToPointer();
			num = this.Count;
			if (name == "xc")
			{
				// Without a buffer, Update is never called and the statistics are returned as they
				// were constructed.
				if (ptr2 != (HCD_CIRCLE_T*)null)
				{
					if (0 < num)
					{
						int num2 = num;
						do
						{
							list.Add(*(double*)ptr2);
							ptr2 = (HCD_CIRCLE_T*)((byte*)ptr2 + 32);
							num2--;
						}
						while (num2 != 0);
					}
					statistics.Update(list);
				}
			}
			else if (name == "yc")
			{
				if (ptr2 != (HCD_CIRCLE_T*)null)
				{
					if (0 < num)
					{
						HCD_CIRCLE_T* ptr3 = (HCD_CIRCLE_T*)((byte*)ptr2 + 8);
						int num3 = num;
						do
						{
							list.Add(*(double*)ptr3);
							ptr3 = (HCD_CIRCLE_T*)((byte*)ptr3 + 32);
							num3--;
						}
						while (num3 != 0);
					}
					statistics.Update(list);
				}
			}
			else if (name == "score")
			{
				if (ptr2 != (HCD_CIRCLE_T*)null)
				{
					if (0 < num)
					{
						HCD_CIRCLE_T* ptr4 = (HCD_CIRCLE_T*)((byte*)ptr2 + 24);
						int num4 = num;
						do
						{
							// Score is stored as an int and widened to double for the statistics.
							list.Add(*(int*)ptr4);
							ptr4 = (HCD_CIRCLE_T*)((byte*)ptr4 + 32);
							num4--;
						}
						while (num4 != 0);
					}
					statistics.Update(list);
				}
			}
			else if (name == "r")
			{
				if (ptr2 != (HCD_CIRCLE_T*)null)
				{
					if (0 < num)
					{
						HCD_CIRCLE_T* ptr5 = (HCD_CIRCLE_T*)((byte*)ptr2 + 16);
						int num5 = num;
						do
						{
							list.Add(*(double*)ptr5);
							ptr5 = (HCD_CIRCLE_T*)((byte*)ptr5 + 32);
							num5--;
						}
						while (num5 != 0);
					}
					statistics.Update(list);
				}
			}
			else
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::GetStatistics");
			}
			return statistics;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// ReleaseBody runs only on explicit disposal. The finally block makes sure the base
			// class still disposes when Clear throws, and the return inside the try still passes
			// through it.
			if (disposing)
			{
				try
				{
					this.ReleaseBody();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
