/*
 * Wraps a natively held array of F_SEARCH_RESULT records, each 40 bytes long, reached through the
 * base Body handle and the Address and Count members, and gives list-like access to it. Reads and
 * writes go straight to native memory, either through the bounds-checked indexer or by walking a
 * typed pointer. Find, GetRange, GetRegion, Sort and Split build new result objects and leave this
 * one unchanged. Sorting happens in two steps: Ordering turns a comparison into a destination rank
 * for each element, and Sort(IEnumerable<int>) scatters the elements to those ranks. Serialization
 * writes AllocateOption and then the items, and disposing clears the native items before the base
 * releases the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using braderio;
using FVIL.Data;

namespace FVIL.FPM2
{
	[Serializable]
	public partial class CFviFPM2Result : CFviDataObject, IEnumerable<F_SEARCH_RESULT>, IXmlSerializable
	{
		/// <summary>
		/// Reinterprets the base Body handle as a pointer to the native result object, with no null
		/// check.
		/// </summary>
		internal unsafe FVCL.FPM2.CFvFPM2Result* _fvcl()
		{
			return (FVCL.FPM2.CFvFPM2Result*)base.Body.ToPointer();
		}

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviFPM2Result(IntPtr body)
			: base(body)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			string text = "AllocateOption";
			// AllocateOption must come first, which matches the order in which WriteXml emits the
			// elements.
			int allocateOption = (int)Module1.ReadXmlElement(reader, text, typeof(int));
			this.AllocateOption = allocateOption;
			// When the next element is not Item, the existing items stay as they are and only
			// AllocateOption changes.
			if (reader.Name == "Item")
			{
				// An empty Item element means zero hits, so the current contents are cleared.
				if (reader.IsEmptyElement)
				{
					reader.ReadStartElement(reader.Name);
					Clear();
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					List<F_SEARCH_RESULT> list = new List<F_SEARCH_RESULT>();
					// An Item that closes at once leaves the list empty, and CopyFrom then applies
					// that empty list.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						// Each call reads one record, and the loop stops at Item's end tag, so
						// once a child is present at least one record is read.
						for (;;)
						{
							F_SEARCH_RESULT item = Module1.DeserializeSearchResult(reader);
							list.Add(item);
							if (reader.NodeType == XmlNodeType.EndElement)
							{
								break;
							}
						}
					}
					// Records are gathered in a managed list first and then copied into native
					// storage in a single CopyFrom call.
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
			// The items are stored as a managed array under the name Data, next to whatever the
			// base class adds.
			base.GetObjectData(info, context);
			F_SEARCH_RESULT[] array = this.ToArray();
			info.AddValue("Data", array);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper start tag around the content that WriteXml produced, and
			// afterwards the matching end tag.
			reader.ReadStartElement();
			this._ReadElement(reader);
			reader.ReadEndElement();
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			string text = "AllocateOption";
			Module1.WriteXmlElement(writer, text, this.AllocateOption);
			// Item is always written, even when there are no records, and an empty Item reads back
			// as a Clear.
			writer.WriteStartElement("Item");
			using (IEnumerator<F_SEARCH_RESULT> enumerator = ((IEnumerable<F_SEARCH_RESULT>)this).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					F_SEARCH_RESULT value = enumerator.Current;
					Module1.Serialize(writer, value, null, null);
				}
			}
			writer.WriteEndElement();
		}

		public virtual XmlSchema GetSchema()
		{
			// Null is the usual IXmlSerializable return when no schema is offered.
			return null;
		}

		private void ClearBody()
		{
			// Clear is called only when a native body exists, so disposing an object without one
			// does nothing here.
			if (base.Body != IntPtr.Zero)
			{
				this.Clear();
			}
		}

		public override object Clone()
		{
			// The clone is filled by CopyFrom from this object.
			CFviFPM2Result clone = new CFviFPM2Result();
			clone.CopyFrom(this);
			return clone;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviFPM2Result ope1, CFviFPM2Result ope2)
		{
			// Two nulls are equal and a single null is unequal; otherwise Equals decides.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}

			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviFPM2Result ope1, CFviFPM2Result ope2)
		{
			return !(ope1 == ope2);
		}

		public override int GetHashCode()
		{
			// A constant hash keeps equal objects hashing alike, whatever they contain.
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

		public override int GetDataID()
		{
			return DataID;
		}

		[Category("Parameter")]
		[XmlIgnore]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Result.Size")]
		public virtual SIZE_T Size
		{
			get
			{
				SIZE_T sizeOfItem = this.SizeOfItem;
				// Gives the total bytes of item data, computed in unsigned 32-bit arithmetic; for
				// example, 3 items of 40 bytes give 120.
				return (SIZE_T)((uint)this.Count * (uint)sizeOfItem);
			}
		}

		[XmlIgnore]
		[Category("Parameter")]
		[CFviDescription("P:FVIL.FPM2.CFviFPM2Result.SizeOfItem")]
		public virtual SIZE_T SizeOfItem
		{
			get
			{
				// Bytes per F_SEARCH_RESULT record; GetStatistics steps through memory with this
				// same stride.
				return (SIZE_T)40u;
			}
		}

		[Browsable(false)]
		[ReadOnly(true)]
		[XmlIgnore]
		public virtual F_SEARCH_RESULT this[int index]
		{
			get
			{
				int count = this.Count;
				// Valid indexes run from 0 to Count-1. Any other index, including every index on
				// an empty result, throws E_InvalidParam.
				if (0 <= index && index < count)
				{
					F_SEARCH_RESULT_PTR address = this.Address;
					return address[index];
				}
				throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::default::get");
			}
			set
			{
				int count = this.Count;
				if (0 <= index && index < count)
				{
					F_SEARCH_RESULT_PTR address = this.Address;
					// Writes straight into the native buffer, so this object changes in place.
					address[index] = value;
					return;
				}
				throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::default::set");
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator captures Address and Count at this moment, so a later change in size
			// does not change how many items it yields.
			return new SearchResultEnumerator(this.Address, this.Count);
		}

		public virtual IEnumerator<F_SEARCH_RESULT> GetEnumeratorExplicit()
		{
			return new SearchResultEnumerator(this.Address, this.Count);
		}

		IEnumerator<F_SEARCH_RESULT> IEnumerable<F_SEARCH_RESULT>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}

		public virtual List<F_SEARCH_RESULT> ToList()
		{
			int count = this.Count;
			List<F_SEARCH_RESULT> list = new List<F_SEARCH_RESULT>(count);
			int index = 0;
			if (0 < count)
			{
				do
				{
					F_SEARCH_RESULT value = this[index];
					list.Add(value);
					index++;
				}
				while (index < count);
			}
			return list;
		}

		public virtual F_SEARCH_RESULT[] ToArray()
		{
			int count = this.Count;
			F_SEARCH_RESULT[] array = new F_SEARCH_RESULT[count];
			int index = 0;
			if (0 < count)
			{
				do
				{
					F_SEARCH_RESULT item = this[index];
					array[index] = item;
					index++;
				}
				while (index < count);
			}
			return array;
		}

		public virtual void AddRange(IEnumerable<F_SEARCH_RESULT> src)
		{
			// When src is this object, its items are copied to an array first, because enumerating
			// it after Resize would see the enlarged Count.
			if (ReferenceEquals(src, this)) src = this.ToArray();
			int count = this.Count;
			int addCount = Module1.CountItems(src);
			this.Resize(addCount + count);
			// The write pointer is taken after Resize, so it points into the resized buffer just
			// past the old items; for example, 4 existing items plus 3 new ones fill slots 4 to 6.
			F_SEARCH_RESULT_PTR dst = this.Address + count;
			using (IEnumerator<F_SEARCH_RESULT> enumerator = src.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					F_SEARCH_RESULT item = enumerator.Current;
					dst[0] = item;
					dst = dst + 1;
				}
			}
		}

		public virtual List<int> FindIndex(Predicate<F_SEARCH_RESULT> match)
		{
			int count = this.Count;
			List<int> list = new List<int>(count);
			F_SEARCH_RESULT_PTR address = this.Address;
			F_SEARCH_RESULT_PTR ptr = address;
			// With no buffer the result is an empty list; otherwise the indexes of matching items
			// come back in ascending order.
			if (address != IntPtr.Zero)
			{
				int index = 0;
				if (0 < count)
				{
					do
					{
						F_SEARCH_RESULT item = ptr[0];
						if (match(item))
						{
							list.Add(index);
						}
						index++;
						ptr = ptr + 1;
					}
					while (index < count);
				}
			}
			return list;
		}

		public virtual CFviFPM2Result Find(Predicate<F_SEARCH_RESULT> match)
		{
			int count = this.Count;
			int found = 0;
			CFviFPM2Result result = new CFviFPM2Result();
			// The result is sized for the case where every item matches, then trimmed to the
			// number of matches; for example, 5 items with 2 matches go through Resize(5) and then
			// Resize(2).
			result.Resize(count);
			F_SEARCH_RESULT_PTR src = this.Address;
			F_SEARCH_RESULT_PTR dst = result.Address;
			if (src != IntPtr.Zero && 0 < count)
			{
				int rest = count;
				do
				{
					F_SEARCH_RESULT item = src[0];
					if (match(item))
					{
						F_SEARCH_RESULT value = src[0];
						dst[0] = value;
						dst = dst + 1;
						found++;
					}
					src = src + 1;
					rest--;
				}
				while (rest > 0);
			}
			result.Resize(found);
			return result;
		}

		public virtual CFviFPM2Result GetRange(IEnumerable<int> indexes)
		{
			// Indexes are copied in the order given and may repeat. The indexer checks each one
			// and throws on any index out of range.
			int count = Module1.CountItems(indexes);
			CFviFPM2Result result = new CFviFPM2Result();
			result.Resize(count);
			F_SEARCH_RESULT_PTR dst = result.Address;
			using (IEnumerator<int> enumerator = indexes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int index = enumerator.Current;
					F_SEARCH_RESULT item = this[index];
					dst[0] = item;
					dst = dst + 1;
				}
			}
			return result;
		}

		public virtual CFviFPM2Result GetRange(int index, int count)
		{
			if (0 > count)
			{
				throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::GetRange");
			}
			int total = this.Count;
			// This test is the same as index + count <= Count; for example, with 5 items and count
			// 2, index may be 0 to 3. A count of 0 returns an empty result for any index from 0 to
			// Count.
			if (0 <= index && index < total + 1 - count)
			{
				CFviFPM2Result result = new CFviFPM2Result();
				if (0 < count)
				{
					F_SEARCH_RESULT_PTR address = this.Address;
					// A temporary result covering count items from index onward is copied into
					// result and then disposed.
					CFviFPM2Result view = new CFviFPM2Result(address.at(index), count, true);
					result.CopyFrom(view);
					if (view != null)
					{
						((IDisposable)view).Dispose();
					}
				}
				return result;
			}
			throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::GetRange");
		}

		public virtual CFviFPM2Result GetRegion(object region)
		{
			if (region is CFviRectangle)
			{
				CFviRectangle rectangle = (CFviRectangle)region;
				List<F_SEARCH_RESULT> list = new List<F_SEARCH_RESULT>(this.Count);
				using (IEnumerator<F_SEARCH_RESULT> enumerator = ((IEnumerable<F_SEARCH_RESULT>)this).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						F_SEARCH_RESULT item = enumerator.Current;
						CFviPoint st = rectangle.St;
						// Bounds are inclusive on both sides, with St taken as the lower corner
						// and Ed as the upper one, so a rectangle whose St exceeds its Ed matches
						// nothing.
						if (st.X <= item.x)
						{
							CFviPoint ed = rectangle.Ed;
							if (item.x <= ed.X)
							{
								CFviPoint st2 = rectangle.St;
								if (st2.Y <= item.y)
								{
									CFviPoint ed2 = rectangle.Ed;
									if (item.y <= ed2.Y)
									{
										list.Add(item);
									}
								}
							}
						}
					}
				}
				return new CFviFPM2Result(list);
			}
			if (region is CFviRegion)
			{
				CFviRegion area = (CFviRegion)region;
				List<F_SEARCH_RESULT> list2 = new List<F_SEARCH_RESULT>(this.Count);
				using (IEnumerator<F_SEARCH_RESULT> enumerator = ((IEnumerable<F_SEARCH_RESULT>)this).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						F_SEARCH_RESULT item = enumerator.Current;
						// Subpixel positions are rounded to the nearest pixel before the region
						// test. Math.Round sends halves to the even neighbour, so 2.5 tests pixel
						// 2 and 3.5 tests pixel 4.
						double x = Math.Round(item.x);
						double y = Math.Round(item.y);
						if (area.Contains((int)x, (int)y))
						{
							list2.Add(item);
						}
					}
				}
				return new CFviFPM2Result(list2);
			}
			// Any region type other than CFviRectangle or CFviRegion, including null, ends here.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::FPM2::CFviFPM2Result::GetRegion");
		}

		public virtual List<int> Ordering(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// Keys are matched case-sensitively, and only x, y, score, s and q are accepted.
			if (key == "x")
			{
				List<int> result;
				if (ascending)
				{
					result = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByXAscending));
				}
				else
				{
					result = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByXDescending));
				}
				return result;
			}
			if (key == "y")
			{
				List<int> result2;
				if (ascending)
				{
					result2 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByYAscending));
				}
				else
				{
					result2 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByYDescending));
				}
				return result2;
			}
			if (key == "score")
			{
				List<int> result3;
				if (ascending)
				{
					result3 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByScoreAscending));
				}
				else
				{
					result3 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByScoreDescending));
				}
				return result3;
			}
			if (key == "s")
			{
				List<int> result4;
				if (ascending)
				{
					result4 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchBySAscending));
				}
				else
				{
					result4 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchBySDescending));
				}
				return result4;
			}
			if (key == "q")
			{
				List<int> result5;
				if (ascending)
				{
					result5 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByQAscending));
				}
				else
				{
					result5 = this.Ordering(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByQDescending));
				}
				return result5;
			}
			throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::Ordering");
		}

		/// <summary>
		/// Returns, for each element, the position it should take after sorting, found by counting
		/// pairwise wins over O(n²) comparisons. For each pair i&lt;j, the element that compares
		/// greater gains one rank; on a tie j gains it, so equal items keep their relative order.
		/// For example, x values 3,1,2 sorted ascending give ranks 2,0,1.
		/// </summary>
		public virtual List<int> Ordering(Comparison<F_SEARCH_RESULT> compare)
		{
			int count = this.Count;
			List<int> list = new List<int>(count);
			F_SEARCH_RESULT_PTR address = this.Address;
			F_SEARCH_RESULT_PTR ptr = address;
			// Without a buffer an empty list is returned.
			if (address != IntPtr.Zero)
			{
				if (0 < count)
				{
					int rest = count;
					do
					{
						// Every element starts at rank 0 and is raised once for each element it
						// must follow.
						list.Add(0);
						rest--;
					}
					while (rest > 0);
				}
				int i = 0;
				if (0 < count - 1)
				{
					do
					{
						int j = i + 1;
						if (i + 1 < count)
						{
							do
							{
								F_SEARCH_RESULT right = ptr[j];
								F_SEARCH_RESULT left = ptr[i];
								if (compare(left, right) > 0)
								{
									list[i] = list[i] + 1;
								}
								else
								{
									list[j] = list[j] + 1;
								}
								j++;
							}
							while (j < count);
						}
						i++;
					}
					while (i < count - 1);
				}
			}
			return list;
		}

		/// <summary>
		/// Scatters rather than gathers: the k-th element is written to position ordinal[k], so
		/// ranks from Ordering produce the sorted order. For example, ranks 2,0,1 place items 0,1,2
		/// in slots 2,0,1.
		/// </summary>
		public virtual CFviFPM2Result Sort(IEnumerable<int> ordinal)
		{
			int count = Module1.CountItems(ordinal);
			if (this.Count != count)
			{
				throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::Sort");
			}
			CFviFPM2Result result = new CFviFPM2Result();
			result.Resize(count);
			F_SEARCH_RESULT_PTR src = this.Address;
			F_SEARCH_RESULT_PTR dst = result.Address;
			using (IEnumerator<int> enumerator = ordinal.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int index = enumerator.Current;
					// The unsigned cast rejects negative indexes as well as indexes at or above
					// Count.
					if ((uint)index >= (uint)count)
					{
						throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::Sort");
					}
					F_SEARCH_RESULT value = src[0];
					dst[index] = value;
					src = src + 1;
				}
			}
			return result;
		}

		public virtual CFviFPM2Result Sort(string key, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			if (key == "x")
			{
				CFviFPM2Result result;
				if (ascending)
				{
					result = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByXAscending));
				}
				else
				{
					result = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByXDescending));
				}
				return result;
			}
			if (key == "y")
			{
				CFviFPM2Result result2;
				if (ascending)
				{
					result2 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByYAscending));
				}
				else
				{
					result2 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByYDescending));
				}
				return result2;
			}
			if (key == "score")
			{
				CFviFPM2Result result3;
				if (ascending)
				{
					result3 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByScoreAscending));
				}
				else
				{
					result3 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByScoreDescending));
				}
				return result3;
			}
			if (key == "s")
			{
				CFviFPM2Result result4;
				if (ascending)
				{
					result4 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchBySAscending));
				}
				else
				{
					result4 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchBySDescending));
				}
				return result4;
			}
			if (key == "q")
			{
				CFviFPM2Result result5;
				if (ascending)
				{
					result5 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByQAscending));
				}
				else
				{
					result5 = this.Sort(new Comparison<F_SEARCH_RESULT>(Module1.CompareSearchByQDescending));
				}
				return result5;
			}
			throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::Sort");
		}

		public virtual CFviFPM2Result Sort(Comparison<F_SEARCH_RESULT> compare)
		{
			// Ordering gives each element its destination, and Sort(IEnumerable<int>) moves each
			// element there.
			List<int> list = this.Ordering(compare);
			return this.Sort(list);
		}

		public virtual List<CFviFPM2Result> Split(IEnumerable<int> indexes)
		{
			List<CFviFPM2Result> list = new List<CFviFPM2Result>();
			List<int> list2 = new List<int>(indexes);
			// Count is added as a final boundary so the tail after the last index is kept, while
			// the items at the boundaries themselves are dropped. For example, 6 items split at
			// {2} give items 0-1 and 3-5.
			list2.Add(this.Count);
			list2.Sort();
			int start = 0;
			List<int>.Enumerator enumerator = list2.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					int current = enumerator.Current;
					int count = current - start;
					// Empty stretches, such as those between adjacent or duplicate boundaries,
					// produce no part.
					if (count > 0)
					{
						CFviFPM2Result item = this.GetRange(start, count);
						list.Add(item);
					}
					start = current + 1;
				}
				while (enumerator.MoveNext());
			}
			return list;
		}

		public virtual unsafe Statistics GetStatistics(string name)
		{
			Statistics statistics = new Statistics();
			List<double> list = new List<double>();
			F_SEARCH_RESULT_PTR address = this.Address;
			// Fields are read at fixed byte offsets within each 40-byte record: x at 0, y at 8, q
			// at 16, s at 24, and score, an int, at 32.
			byte* top = (byte*)address.ToPointer();
			int count = this.Count;
			if (name == "x")
			{
				// Without a buffer the returned Statistics is left as constructed and never
				// updated.
				if (top != null)
				{
					if (0 < count)
					{
						byte* ptr = top;
						int rest = count;
						do
						{
							list.Add(*(double*)ptr);
							ptr += 40;
							rest--;
						}
						while (rest > 0);
					}
					statistics.Update(list);
				}
				return statistics;
			}
			if (name == "y")
			{
				if (top != null)
				{
					if (0 < count)
					{
						byte* ptr2 = top + 8;
						int rest = count;
						do
						{
							list.Add(*(double*)ptr2);
							ptr2 += 40;
							rest--;
						}
						while (rest > 0);
					}
					statistics.Update(list);
				}
				return statistics;
			}
			if (name == "score")
			{
				if (top != null)
				{
					if (0 < count)
					{
						byte* ptr3 = top + 32;
						int rest = count;
						do
						{
							// Score is stored as an int and widened to double for the statistics.
							list.Add(*(int*)ptr3);
							ptr3 += 40;
							rest--;
						}
						while (rest > 0);
					}
					statistics.Update(list);
				}
				return statistics;
			}
			if (name == "s")
			{
				if (top != null)
				{
					if (0 < count)
					{
						byte* ptr4 = top + 24;
						int rest = count;
						do
						{
							list.Add(*(double*)ptr4);
							ptr4 += 40;
							rest--;
						}
						while (rest > 0);
					}
					statistics.Update(list);
				}
				return statistics;
			}
			if (name == "q")
			{
				if (top != null)
				{
					if (0 < count)
					{
						byte* ptr5 = top + 16;
						int rest = count;
						do
						{
							list.Add(*(double*)ptr5);
							ptr5 += 40;
							rest--;
						}
						while (rest > 0);
					}
					statistics.Update(list);
				}
				return statistics;
			}
			throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Result::GetStatistics");
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// ClearBody runs inside try, so the base release in finally still happens if
				// clearing throws.
				try
				{
					this.ClearBody();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			// On the non-disposing path only the base release runs, and the native items are not
			// cleared first.
			base.Dispose(false);
		}

		/// <summary>
		/// This is the identifier that GetDataID returns for this data type.
		/// </summary>
		public const int DataID = 1806;
	}
}
