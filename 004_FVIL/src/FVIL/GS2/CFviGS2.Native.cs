/*
 * Wraps the native records of the GS2 search: its parameters, the search object, the pattern and
 * the result. Each property reads or writes one field of the record returned by _fvcl(). Setters
 * check the value's range before writing and throw CFviException with INVALID_PARAMETER on
 * failure, so a rejected value leaves the record unchanged. The search object creates its own
 * result and parameter objects and stores their record pointers in its record, so the native
 * search and the managed wrappers work on the same memory. Pattern and result item buffers are
 * unmanaged memory, and a result can also be attached to a buffer the caller owns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using braderio;
using FVIL.Data;

namespace FVIL.GS2
{
	/// <summary>XML reading of the search results.</summary>
	internal static class XmlFvRStream
	{
		internal static object FrReadElement(System.Xml.XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }
		/// <summary>
		/// Builds a new XmlSerializer on every call and reads one F_GS_RESULT from wherever the
		/// reader currently is.
		/// </summary>
		internal static F_GS_RESULT FrReadElement(System.Xml.XmlReader reader)
		{
			return (F_GS_RESULT)new System.Xml.Serialization.XmlSerializer(typeof(F_GS_RESULT)).Deserialize(reader);
		}
	}

	/// <summary>XML writing of the search results.</summary>
	internal static class XmlFvWStream
	{
		internal static void FrWriteElement(System.Xml.XmlWriter writer, string name, object value) { Module1.WriteXmlElement(writer, name, value); }
		internal static void FrWriteElement(System.Xml.XmlWriter writer, object value, System.Xml.Serialization.XmlSerializer xs, System.Xml.Serialization.XmlSerializerNamespaces ns) { Module1.Serialize(writer, value, xs, ns); }
	}


	public partial class CFviGS2Param
	{
		/// <summary>
		/// Shared by every checked setter; the exception text names the property, for example
		/// "FVIL::GS2::CFviGS2Param::Complexity::set".
		/// </summary>
		static void Check(bool ok, string name) { if (!ok) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Param::" + name + "::set"); }

		/// <summary>
		/// Only 1 to 9 is accepted, so 0 or 10 throws before the record is touched.
		/// </summary>
		public virtual unsafe int Complexity { get { return _fvcl()->Complexity; } set { Check(value >= 1 && value <= 9, "Complexity"); _fvcl()->Complexity = value; } }
		public virtual unsafe int Count { get { return _fvcl()->Count; } set { Check(value >= 1, "Count"); _fvcl()->Count = value; } }
		/// <summary>
		/// Flags are stored as int 1 or 0, and any non-zero field reads back as true.
		/// </summary>
		public virtual unsafe bool EdgeDetect { get { return _fvcl()->EdgeDetect != 0; } set { _fvcl()->EdgeDetect = value ? 1 : 0; } }
		/// <summary>
		/// FirstUnit and LastUnit are each limited to 0 to 9; nothing here ties one to the other.
		/// </summary>
		public virtual unsafe int FirstUnit { get { return _fvcl()->FirstUnit; } set { Check(value >= 0 && value <= 9, "FirstUnit"); _fvcl()->FirstUnit = value; } }
		public virtual unsafe int LastUnit { get { return _fvcl()->LastUnit; } set { Check(value >= 0 && value <= 9, "LastUnit"); _fvcl()->LastUnit = value; } }
		public virtual unsafe int PitchX { get { return _fvcl()->PitchX; } set { Check(value >= 1, "PitchX"); _fvcl()->PitchX = value; } }
		public virtual unsafe int PitchY { get { return _fvcl()->PitchY; } set { Check(value >= 1, "PitchY"); _fvcl()->PitchY = value; } }
		/// <summary>
		/// The range test compares enum values by number, so every value from Normal through
		/// UltraSuper inclusive passes.
		/// </summary>
		public virtual unsafe Precision Precision { get { return (Precision)_fvcl()->Precision; } set { Check(value >= Precision.Normal && value <= Precision.UltraSuper, "Precision"); _fvcl()->Precision = (int)value; } }
		public virtual unsafe bool ReverseMode { get { return _fvcl()->ReverseMode != 0; } set { _fvcl()->ReverseMode = value ? 1 : 0; } }
		/// <summary>
		/// Only the two neighbourhood values are allowed; any other Subpxl value throws.
		/// </summary>
		public virtual unsafe Subpxl Subpxl { get { return (Subpxl)_fvcl()->Subpxl; } set { Check(value == Subpxl.Neib4 || value == Subpxl.Neib8, "Subpxl"); _fvcl()->Subpxl = (int)value; } }
		/// <summary>
		/// Both thresholds share the range 0 to 10000.
		/// </summary>
		public virtual unsafe int ThresholdFinal { get { return _fvcl()->ThresholdFinal; } set { Check(value >= 0 && value <= 10000, "ThresholdFinal"); _fvcl()->ThresholdFinal = value; } }
		public virtual unsafe int ThresholdMid { get { return _fvcl()->ThresholdMid; } set { Check(value >= 0 && value <= 10000, "ThresholdMid"); _fvcl()->ThresholdMid = value; } }

		/// <summary>
		/// Copies the whole native record by value, then puts back this object's own Header, so
		/// only the parameter fields are taken from the source. A source of another type throws
		/// InvalidCastException at the cast.
		/// </summary>
		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			var src = (CFviGS2Param)@object;
			FVCL.CFvObject header = _fvcl()->Header;
			*_fvcl() = *src._fvcl();
			_fvcl()->Header = header;
			return this;
		}

		/// <summary>
		/// Compares the twelve parameter values through their getters; headers and references play
		/// no part.
		/// </summary>
		public override bool Equals(object @object)
		{
			var o = @object as CFviGS2Param;
			if (ReferenceEquals(o, null)) return false;
			return Complexity == o.Complexity && Count == o.Count && EdgeDetect == o.EdgeDetect && FirstUnit == o.FirstUnit
				&& LastUnit == o.LastUnit && PitchX == o.PitchX && PitchY == o.PitchY && Precision == o.Precision
				&& ReverseMode == o.ReverseMode && Subpxl == o.Subpxl && ThresholdFinal == o.ThresholdFinal && ThresholdMid == o.ThresholdMid;
		}
	}

	public partial class CFviGS2
	{
		/// <summary>
		/// Sizes the image lists, then creates the result and parameter wrappers before storing
		/// their record pointers. That order matters: the native search writes its results into
		/// m_Result's record and reads m_Param's record.
		/// </summary>
		internal unsafe void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			m_Result = new CFviGS2Result();
			m_Param = new CFviGS2Param();
			_fvcl()->Result = m_Result._fvcl();
			_fvcl()->Param = m_Param._fvcl();
		}

		/// <summary>Prepares the search buffers (sizes of the first and last search unit and the cache, 0: as needed).</summary>
		public virtual unsafe void Open(int firstBuffSize, int lastBuffSize, int cachePowNum)
		{
			// Zero is allowed for each size (as needed); only negative values are rejected. Opened
			// is set last, so a rejected call leaves the object as it was.
			if (firstBuffSize < 0 || lastBuffSize < 0 || cachePowNum < 0)
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2::Open");
			_fvcl()->FirstBuffSize = firstBuffSize;
			_fvcl()->LastBuffSize = lastBuffSize;
			_fvcl()->CachePowNum = cachePowNum;
			_fvcl()->Opened = 1;
		}

		/// <summary>
		/// Close only clears the Opened flag; the buffer sizes stay in the record and the getters
		/// below still return them.
		/// </summary>
		public virtual unsafe void Close() { _fvcl()->Opened = 0; }

		public virtual unsafe int FirstBuffSize { get { return _fvcl()->FirstBuffSize; } }
		public virtual unsafe int LastBuffSize { get { return _fvcl()->LastBuffSize; } }
		public virtual unsafe int CachePowNum { get { return _fvcl()->CachePowNum; } }

		public virtual unsafe ExecuteOption ExecuteOption
		{
			get { return (ExecuteOption)_fvcl()->ExecuteOption; }
			set
			{
				// Accepted values run from Default through Enforce2, compared by number.
				if (value < ExecuteOption.Default || value > ExecuteOption.Enforce2) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2::ExecuteOption::set");
				_fvcl()->ExecuteOption = (int)value;
			}
		}

		public virtual unsafe ContinueOption ContinueOption
		{
			get { return (ContinueOption)_fvcl()->ContinueOption; }
			set
			{
				// Only None and Continue are accepted.
				if (value != ContinueOption.None && value != ContinueOption.Continue) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2::ContinueOption::set");
				_fvcl()->ContinueOption = (int)value;
			}
		}
	}

	public partial class CFviGS2Pattern
	{
		public CFviGS2Pattern() : base(FVCL.GS2.CFvGS2Pattern.New()) { }

		/// <summary>Registers the pattern from an image.</summary>
		public virtual void Alloc(CFviImage image) { Alloc(image, null); }

		/// <summary>Registers the pattern from an image and a mask (non-zero mask pixels take part).</summary>
		public virtual unsafe void Alloc(CFviImage image, CFviImage mask)
		{
			// A null image throws HAVE_NOT_IMAGE. A null mask is passed to the native call as a
			// null pointer. Any non-zero native status becomes the exception's error code.
			if (ReferenceEquals(image, null)) throw new CFviException(FVIL.ErrorCode.HAVE_NOT_IMAGE, "FVIL::GS2::CFviGS2Pattern::Alloc");
			int st = FVCL.GS2.CFvGS2Pattern.Alloc(_fvcl(), image._fvcl(), ReferenceEquals(mask, null) ? null : mask._fvcl());
			if (st != 0) throw new CFviException(st, "FVIL::GS2::CFviGS2Pattern::Alloc");
		}

		public virtual unsafe void Free() { FVCL.GS2.CFvGS2Pattern.Free(_fvcl()); }

		/// <summary>
		/// True while the pixel buffer pointer is non-null; Free and a failed Alloc decide that
		/// pointer.
		/// </summary>
		public virtual unsafe bool IsAllocated { get { return _fvcl()->Pixels != null; } }

		/// <summary>
		/// Makes a deep copy. The current buffers are freed first. Then, if the source holds
		/// pixels, new unmanaged buffers of Width*Height floats and bytes are allocated and filled
		/// item by item. For example, a 4 x 3 pattern gives n = 12: 48 bytes of pixels and 12 bytes
		/// of mask. If the source is empty, this pattern is left freed.
		/// </summary>
		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			var src = (CFviGS2Pattern)@object;
			Free();
			FVCL.GS2.CFvGS2Pattern* s = src._fvcl(), d = _fvcl();
			if (s->Pixels != null)
			{
				int n = s->Width * s->Height;
				d->Pixels = (float*)System.Runtime.InteropServices.Marshal.AllocHGlobal(n * sizeof(float));
				d->Mask = (byte*)System.Runtime.InteropServices.Marshal.AllocHGlobal(n);
				for (int i = 0; i < n; i++) { d->Pixels[i] = s->Pixels[i]; d->Mask[i] = s->Mask[i]; }
				d->Width = s->Width; d->Height = s->Height;
			}
			return this;
		}
	}

	public partial class CFviGS2Result
	{
		public CFviGS2Result() : base(FVCL.GS2.CFvGS2Result.New()) { }

		public CFviGS2Result(IEnumerable items) : this() { CopyFrom(items); }

		/// <summary>A result over count items at adrs; attach: a view on that buffer, else a copy.</summary>
		public unsafe CFviGS2Result(F_GS_RESULT_PTR adrs, int count, bool attach) : this()
		{
			// With attach, the record points straight at the caller's buffer and is marked
			// Attached, so that buffer must outlive this result. Otherwise count items are copied
			// into the result's own buffer.
			if (attach)
			{
				_fvcl()->Items = (F_GS_RESULT*)adrs.ToPointer();
				_fvcl()->Count = count;
				_fvcl()->Attached = 1;
			}
			else
			{
				Resize(count);
				F_GS_RESULT_PTR a = Address;
				for (int i = 0; i < count; i++) a[i] = adrs[i];
			}
		}

		public virtual unsafe int Count { get { return _fvcl()->Count; } }

		public virtual unsafe F_GS_RESULT_PTR Address { get { return new F_GS_RESULT_PTR(_fvcl()->Items); } }

		/// <summary>
		/// A false return from the native resize becomes INVALID_PARAMETER.
		/// </summary>
		public virtual unsafe void Resize(int count)
		{
			if (!FVCL.GS2.CFvGS2Result.Resize(_fvcl(), count)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GS2::CFviGS2Result::Resize");
		}

		public virtual void Clear() { Resize(0); }

		/// <summary>
		/// Accepts a CFviGS2Result or any IEnumerable of F_GS_RESULT. The base copy runs only for a
		/// CFviGS2Result. Items are collected first so the buffer can be resized once to the final
		/// count. A source that is not IEnumerable, or an item that is not F_GS_RESULT, throws
		/// InvalidCastException.
		/// </summary>
		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			if (@object is CFviGS2Result) base.CopyFrom(@object);
			var items = new List<F_GS_RESULT>();
			foreach (object o in (IEnumerable)@object) items.Add((F_GS_RESULT)o);
			Resize(items.Count);
			F_GS_RESULT_PTR a = Address;
			for (int i = 0; i < items.Count; i++) a[i] = items[i];
			return this;
		}

		/// <summary>
		/// Equal when the counts match and every item has the same x, y and score.
		/// </summary>
		public override bool Equals(object @object)
		{
			var o = @object as CFviGS2Result;
			if (ReferenceEquals(o, null) || o.Count != Count) return false;
			for (int i = 0; i < Count; i++)
			{
				F_GS_RESULT a = this[i], b = o[i];
				if (a.x != b.x || a.y != b.y || a.score != b.score) return false;
			}
			return true;
		}

		/// <summary>Enumerator over the result buffer.</summary>
		internal class CEnumerator : IEnumerator<F_GS_RESULT>
		{
			/// <summary>
			/// m_Index starts at -1, so the first MoveNext moves to item 0. Current reads the live
			/// buffer, and the count is fixed when the enumerator is created.
			/// </summary>
			readonly F_GS_RESULT_PTR m_Address; readonly int m_Count; int m_Index = -1;
			public CEnumerator(F_GS_RESULT_PTR address, int count) { m_Address = address; m_Count = count; }
			public F_GS_RESULT Current { get { return m_Address[m_Index]; } }
			object IEnumerator.Current { get { return Current; } }
			public bool MoveNext() { return ++m_Index < m_Count; }
			public void Reset() { m_Index = -1; }
			public void Dispose() { }
		}
	}
}
