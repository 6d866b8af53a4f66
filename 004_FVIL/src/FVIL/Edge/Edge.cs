/*
 * Three wrapper classes expose native edge-detection objects to managed code, and each one holds a
 * pointer (Body) to its native counterpart. CFviBoxEdge and CFviLineEdge read and write every
 * parameter straight through that pointer via Module1 calls, so no managed field holds a parameter
 * value. CFviLineEdge owns a CFviEdgeFilter that wraps memory inside its own native object rather
 * than a separate allocation. Clone, CopyFrom, Equals and GetObjectData all walk the same list of
 * properties, so adding a parameter means touching each of them. Execute and Validate delegate to
 * the base class and rethrow failures under a location string for this class.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using FVIL.Data;

namespace FVIL.Edge
{
	[Serializable]
	public partial class CFviBoxEdge : CFviEdge
	{
		/// <summary>
		/// Matches the ResizeSrcImages(1) call in the constructors: a box edge takes one source
		/// image.
		/// </summary>
		public const int SrcImageCount = 1;

		/// <summary>
		/// Matches ResizeDstImages(0): the box edge writes no output image.
		/// </summary>
		public const int DstImageCount = 0;

		/// <summary>
		/// Sets the image slot counts to the SrcImageCount and DstImageCount values; the IntPtr
		/// constructor repeats these two calls inline instead of calling this method.
		/// </summary>
		internal void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(0);
		}

		public static int Revision()
		{
			// Returns whatever revision number the native module reports; no instance or Body is
			// needed.
			return Module1.GetBoxEdgeRevision();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviBoxEdge(IntPtr body)
			: base(body)
		{
			// The flag is set only after both resize calls return, so the finally block can tell
			// whether construction failed part-way.
			bool flag = default(bool);
			try
			{
				ResizeSrcImages(1);
				ResizeDstImages(0);
				flag = true;
			}
			finally
			{
				// If a resize threw, the caller never receives the object, so the base
				// Dispose(true) is run here to release the wrapped body before the exception
				// propagates.
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base class writes its own entries first, then the ten parameters follow, each
			// read live from the native object through its property getter.
			base.GetObjectData(info, context);
			// The two int locals are reused for every int parameter; only their current value
			// matters at each AddValue call.
			int value = default(int);
			int value2 = default(int);
			CFviRectangle value3 = this.Box;
			info.AddValue("Box", value3);
			value2 = this.Number;
			info.AddValue("Number", (object)value2);
			ScanDirection value4 = this.ScanDirection;
			info.AddValue("ScanDirection", value4);
			value = this.Threshold;
			info.AddValue("Threshold", (object)value);
			value = this.LineWidth;
			info.AddValue("LineWidth", (object)value);
			Direction value5 = this.EdgeDirection;
			info.AddValue("EdgeDirection", value5);
			value = this.Len;
			info.AddValue("Len", (object)value);
			value = this.Foot;
			info.AddValue("Foot", (object)value);
			value = this.Around;
			info.AddValue("Around", (object)value);
			value = this.MaxThreshold;
			info.AddValue("MaxThreshold", (object)value);
		}

		/// <summary>
		/// Called only from Dispose(true). It skips the Clear when Body is IntPtr.Zero or there is
		/// no Result object, so disposing a wrapper without a native body does not fail here.
		/// </summary>
		private void ClearResult()
		{
			if (base.Body != IntPtr.Zero && base.Result != null)
			{
				base.Result.Clear();
			}
		}

		public override object Clone()
		{
			// The new instance gets its own body from the parameterless constructor, and CopyFrom
			// then pushes each parameter into it, so the clone shares no native memory with the
			// source.
			CFviBoxEdge cFviBoxEdge = new CFviBoxEdge();
			cFviBoxEdge.CopyFrom(this);
			return cFviBoxEdge;
		}

		public override object CopyFrom(object @object)
		{
			// Copying onto itself is a no-op; this also avoids reading and writing the same native
			// fields in one pass.
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			// The cast throws InvalidCastException when @object is not a CFviBoxEdge; this happens
			// after base.CopyFrom has already run.
			CFviBoxEdge cFviBoxEdge = (CFviBoxEdge)@object;
			// Each assignment goes through a property setter, so an out-of-range value from the
			// source raises INVALID_PARAMETER and leaves the later parameters uncopied.
			this.Box = cFviBoxEdge.Box;
			this.Number = cFviBoxEdge.Number;
			this.ScanDirection = cFviBoxEdge.ScanDirection;
			this.Threshold = cFviBoxEdge.Threshold;
			this.LineWidth = cFviBoxEdge.LineWidth;
			this.EdgeDirection = cFviBoxEdge.EdgeDirection;
			this.Len = cFviBoxEdge.Len;
			this.Foot = cFviBoxEdge.Foot;
			this.Around = cFviBoxEdge.Around;
			this.MaxThreshold = cFviBoxEdge.MaxThreshold;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Uses the runtime type of this, so null and objects of unrelated types return false,
			// while an instance of a derived type passes.
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviBoxEdge cFviBoxEdge = (CFviBoxEdge)@object;
				CFviRectangle box = cFviBoxEdge.Box;
				// Compares rectangles with the != operator of CFviRectangle; the comparisons stop
				// at the first parameter that differs.
				if (this.Box != box)
				{
					return false;
				}
				if (this.Number != cFviBoxEdge.Number)
				{
					return false;
				}
				if (this.ScanDirection != cFviBoxEdge.ScanDirection)
				{
					return false;
				}
				if (this.Threshold != cFviBoxEdge.Threshold)
				{
					return false;
				}
				if (this.LineWidth != cFviBoxEdge.LineWidth)
				{
					return false;
				}
				if (this.EdgeDirection != cFviBoxEdge.EdgeDirection)
				{
					return false;
				}
				if (this.Len != cFviBoxEdge.Len)
				{
					return false;
				}
				if (this.Foot != cFviBoxEdge.Foot)
				{
					return false;
				}
				if (this.Around != cFviBoxEdge.Around)
				{
					return false;
				}
				if (this.MaxThreshold != cFviBoxEdge.MaxThreshold)
				{
					return false;
				}
				// Only once every parameter matches are the base-class fields compared.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Every instance returns 0, so hash codes agree for any pair Equals calls equal, even
		/// though the parameters can change; hashed collections place all instances in one bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviBoxEdge ope1, CFviBoxEdge ope2)
		{
			// A null left operand equals only a null right operand; otherwise the comparison goes
			// to Equals, which returns false for a null right operand.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviBoxEdge ope1, CFviBoxEdge ope2)
		{
			// Plain negation of ==, with the same null handling.
			return (byte)((!(ope1 == ope2)) ? 1u : 0u) != 0;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			// Parameters already live in the native object, so there is nothing extra to write
			// back here beyond the base class's work.
			base.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		/// <summary>
		/// Runs the base-class Execute. A CFviException keeps its ErrorCode but is rethrown with
		/// this class's location string; other exception types pass through unchanged.
		/// </summary>
		public override void Execute()
		{
			try
			{
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Edge::CFviBoxEdge::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// Any CFviException from the base check is replaced by NOT_SUPPORTED, so the original
		/// error code is not kept, unlike Execute.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviBoxEdge::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviBoxEdge::Validate");
			}
		}

		/// <summary>
		/// Passes the native image pointer to a native source check and returns its integer result
		/// unchanged; a null src throws NullReferenceException when _fvcl is called.
		/// </summary>
		public unsafe static int CheckValidity(CFviImage src)
		{
			return Module1.CheckBoxEdgeSource(src._fvcl());
		}

		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Box")]
		[Category("Parameter")]
		public virtual unsafe CFviRectangle Box
		{
			get
			{
				// The getter builds a managed rectangle from the native one, so changing the
				// returned value does not touch the edge until it is assigned back.
				return Module1.EdgeToFviRectangle(Module1.GetBox((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer()));
			}
			set
			{
				// The setter writes start, end, angle and center field by field into the native
				// rectangle without any range check, so unlike the int parameters it never throws
				// INVALID_PARAMETER.
				FVCL.Data.CFvRectangle* box = Module1.GetBox((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
				box->St.X = value.St.X; box->St.Y = value.St.Y;
				box->Ed.X = value.Ed.X; box->Ed.Y = value.Ed.Y;
				box->Angle.Radian = value.Angle.Radian;
				box->Center.X = value.Center.X; box->Center.Y = value.Center.Y;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Number")]
		public virtual unsafe int Number
		{
			get
			{
				return Module1.GetNumber((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				// The native setter returns false for a value it rejects; the native value then
				// keeps its previous setting and this exception is raised.
				if (!Module1.SetNumber((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::Number::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.ScanDirection")]
		public virtual unsafe ScanDirection ScanDirection
		{
			get
			{
				// The native int is cast to the enum as it is, so a value with no named
				// ScanDirection member is still returned.
				return (ScanDirection)Module1.GetScanDirection((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				// The enum is passed as its int value, and the native side decides whether it is
				// accepted.
				if (!Module1.SetScanDirection((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::ScanDirection::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Threshold")]
		[Category("Parameter")]
		public virtual unsafe int Threshold
		{
			get
			{
				return Module1.GetThreshold((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetThreshold((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::Threshold::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.LineWidth")]
		[Category("Parameter")]
		public virtual unsafe int LineWidth
		{
			get
			{
				return Module1.GetLineWidth((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetLineWidth((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::LineWidth::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.EdgeDirection")]
		[Category("Parameter")]
		public virtual unsafe Direction EdgeDirection
		{
			get
			{
				// As with ScanDirection, the native int is cast straight to Direction.
				return (Direction)Module1.GetEdgeDirection((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetEdgeDirection((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::EdgeDirection::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Len")]
		public virtual unsafe int Len
		{
			get
			{
				return Module1.GetLen((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetLen((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::Len::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Foot")]
		public virtual unsafe int Foot
		{
			get
			{
				return Module1.GetFoot((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetFoot((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::Foot::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.Around")]
		public virtual unsafe int Around
		{
			get
			{
				return Module1.GetAround((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetAround((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::Around::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviBoxEdge.MaxThreshold")]
		public virtual unsafe int MaxThreshold
		{
			get
			{
				return Module1.GetMaxThreshold((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetMaxThreshold((FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviBoxEdge::MaxThreshold::set");
				}
			}
		}

		/// <summary>
		/// Returns the native pointer for callers inside this assembly; it is only as valid as
		/// Body, and IntPtr.Zero yields a null pointer.
		/// </summary>
		internal unsafe FVCL.Edge.CFvBoxEdge* _fvcl()
		{
			return (FVCL.Edge.CFvBoxEdge*)base.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On the explicit path the result is cleared first, and the finally block makes sure
			// the base release runs even if Clear throws.
			if (disposing)
			{
				try
				{
					ClearResult();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// The finalizer path skips ClearResult and so does not touch the managed Result
				// object.
				base.Dispose(false);
			}
		}
	}
	[Serializable]
	public partial class CFviEdgeFilter : CFviDataObject
	{
		/// <summary>
		/// Returned by GetDataID; it is a fixed identifier for this data type.
		/// </summary>
		public const int DataID = 1022;

		/// <summary>
		/// Empty: a filter needs no extra setup beyond wrapping the body pointer.
		/// </summary>
		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviEdgeFilter(IntPtr body)
			: base(body)
		{
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Stores the four filter values under their property names after the base-class
			// entries, all read directly from the native memory.
			base.GetObjectData(info, context);
			int value = default(int);
			value = this.minus_foot;
			info.AddValue("minus_foot", (object)value);
			value = this.minus_len;
			info.AddValue("minus_len", (object)value);
			value = this.plus_foot;
			info.AddValue("plus_foot", (object)value);
			value = this.plus_len;
			info.AddValue("plus_len", (object)value);
		}

		/// <summary>
		/// Empty; Dispose(true) still calls it before the base release.
		/// </summary>
		private void Cleanup()
		{
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			// The clone receives a body from the parameterless constructor and then copies the
			// four values, so it does not share memory with the source.
			CFviEdgeFilter cFviEdgeFilter = new CFviEdgeFilter();
			cFviEdgeFilter.CopyFrom(this);
			return cFviEdgeFilter;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// The cast follows base.CopyFrom, so a wrong type throws after the base fields are
			// already copied.
			base.CopyFrom(@object);
			CFviEdgeFilter cFviEdgeFilter = (CFviEdgeFilter)@object;
			// These setters write raw memory without any check, so any int value is copied,
			// including negative ones.
			this.minus_foot = cFviEdgeFilter.minus_foot;
			this.minus_len = cFviEdgeFilter.minus_len;
			this.plus_foot = cFviEdgeFilter.plus_foot;
			this.plus_len = cFviEdgeFilter.plus_len;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviEdgeFilter ope1, CFviEdgeFilter ope2)
		{
			// Same null rules as the edge operators: null equals only null.
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviEdgeFilter ope1, CFviEdgeFilter ope2)
		{
			return (byte)((!(ope1 == ope2)) ? 1u : 0u) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Null or an object of an unrelated type gives false before any memory is read.
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviEdgeFilter cFviEdgeFilter = (CFviEdgeFilter)@object;
				if (this.minus_foot != cFviEdgeFilter.minus_foot)
				{
					return false;
				}
				if (this.minus_len != cFviEdgeFilter.minus_len)
				{
					return false;
				}
				if (this.plus_foot != cFviEdgeFilter.plus_foot)
				{
					return false;
				}
				if (this.plus_len != cFviEdgeFilter.plus_len)
				{
					return false;
				}
				// The four values are checked before the base-class comparison.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// A constant hash for every instance, which agrees with Equals for any pair of filters
			// it calls equal.
			return 0;
		}

		/// <summary>
		/// No managed copy of the values exists, as each property reads and writes Body directly,
		/// so there is nothing to save.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviEdgeFilter.minus_foot")]
		public virtual unsafe int minus_foot
		{
			get
			{
				// Reads a 32-bit int at byte offset 12 of the native object; the four filter
				// values sit in consecutive 4-byte slots at offsets 12, 16, 20 and 24.
				return *(int*)((byte*)base.Body.ToPointer() + 12);
			}
			set
			{
				*(int*)((byte*)base.Body.ToPointer() + 12) = value;
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviEdgeFilter.minus_len")]
		[Category("Parameter")]
		public virtual unsafe int minus_len
		{
			get
			{
				// Offset 16 is 12 plus the 4 bytes of minus_foot.
				return *(int*)((byte*)base.Body.ToPointer() + 16);
			}
			set
			{
				*(int*)((byte*)base.Body.ToPointer() + 16) = value;
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviEdgeFilter.plus_foot")]
		[Category("Parameter")]
		public virtual unsafe int plus_foot
		{
			get
			{
				// Offset 20, the third slot after minus_foot and minus_len.
				return *(int*)((byte*)base.Body.ToPointer() + 20);
			}
			set
			{
				*(int*)((byte*)base.Body.ToPointer() + 20) = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviEdgeFilter.plus_len")]
		public virtual unsafe int plus_len
		{
			get
			{
				// Offset 24, the last of the four slots; the write is not checked by any native
				// setter.
				return *(int*)((byte*)base.Body.ToPointer() + 24);
			}
			set
			{
				*(int*)((byte*)base.Body.ToPointer() + 24) = value;
			}
		}

		internal unsafe FVCL.Edge.CFvEdgeFilter* _fvcl()
		{
			// Reinterprets the same Body pointer as the native filter type, for use inside this
			// assembly.
			return (FVCL.Edge.CFvEdgeFilter*)base.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Explicit disposal runs Cleanup and then always the base release; the finalizer path
			// goes straight to the base.
			if (disposing)
			{
				try
				{
					Cleanup();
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
	[Serializable]
	public partial class CFviLineEdge : CFviEdge
	{
		public const int SrcImageCount = 1;

		public const int DstImageCount = 0;

		/// <summary>
		/// Wraps the filter stored inside this edge's own native object; it is created once in
		/// _Constructor and kept for the wrapper's lifetime.
		/// </summary>
		protected CFviEdgeFilter m_Filter;

		internal unsafe void _Constructor()
		{
			ResizeSrcImages(1);
			ResizeDstImages(0);
			// The filter pointer comes from the line edge's body, so the filter wrapper points
			// into memory owned by the line edge.
			IntPtr body = new IntPtr(Module1.GetFilter((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer()));
			CFviEdgeFilter cFviEdgeFilter = new CFviEdgeFilter(body);
			this.m_Filter = cFviEdgeFilter;
			// The wrapper is flagged with DenyDisposeBody because its body is part of the line
			// edge's native object rather than a separate allocation.
			cFviEdgeFilter.DenyDisposeBody = true;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviLineEdge(IntPtr body)
			: base(body)
		{
			// As in the box edge constructor, the flag stays false if _Constructor throws, and
			// then the body is released before the exception leaves.
			bool flag = default(bool);
			try
			{
				_Constructor();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the six line-edge parameters after the base entries; Filter is stored as the
			// CFviEdgeFilter object itself.
			base.GetObjectData(info, context);
			int value = default(int);
			CFviLineSegment value2 = this.ScanLine;
			info.AddValue("ScanLine", value2);
			value = this.Threshold;
			info.AddValue("Threshold", (object)value);
			value = this.LineWidth;
			info.AddValue("LineWidth", (object)value);
			CFviEdgeFilter value3 = this.Filter;
			info.AddValue("Filter", value3);
			value = this.Around;
			info.AddValue("Around", (object)value);
			value = this.Step;
			info.AddValue("Step", (object)value);
		}

		private void ClearResult()
		{
			// Skips the Clear when there is no native body or no result object.
			if (base.Body != IntPtr.Zero && base.Result != null)
			{
				base.Result.Clear();
			}
		}

		public override object Clone()
		{
			// The new instance builds its own filter wrapper, and CopyFrom fills it by value
			// through the Filter setter.
			CFviLineEdge cFviLineEdge = new CFviLineEdge();
			cFviLineEdge.CopyFrom(this);
			return cFviLineEdge;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			base.CopyFrom(@object);
			CFviLineEdge cFviLineEdge = (CFviLineEdge)@object;
			// The ScanLine and Filter setters copy values into this edge's native memory; no
			// reference to the source's objects is kept.
			this.ScanLine = cFviLineEdge.ScanLine;
			this.Threshold = cFviLineEdge.Threshold;
			this.LineWidth = cFviLineEdge.LineWidth;
			// Assigning Filter copies the four values into m_Filter rather than replacing the
			// wrapper.
			this.Filter = cFviLineEdge.Filter;
			this.Around = cFviLineEdge.Around;
			this.Step = cFviLineEdge.Step;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if (!this.GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				CFviLineEdge cFviLineEdge = (CFviLineEdge)@object;
				CFviLineSegment scanLine = cFviLineEdge.ScanLine;
				// Segments are compared with CFviLineSegment's != operator; the first mismatch
				// ends the comparison.
				if (this.ScanLine != scanLine)
				{
					return false;
				}
				if (this.Threshold != cFviLineEdge.Threshold)
				{
					return false;
				}
				if (this.LineWidth != cFviLineEdge.LineWidth)
				{
					return false;
				}
				// Uses CFviEdgeFilter's operator, which compares the four filter values and then
				// the base fields.
				if (this.Filter != cFviLineEdge.Filter)
				{
					return false;
				}
				if (this.Around != cFviLineEdge.Around)
				{
					return false;
				}
				if (this.Step != cFviLineEdge.Step)
				{
					return false;
				}
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Constant hash, shared by every line edge.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviLineEdge ope1, CFviLineEdge ope2)
		{
			if (object.ReferenceEquals(ope1, null))
			{
				return object.ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviLineEdge ope1, CFviLineEdge ope2)
		{
			return (byte)((!(ope1 == ope2)) ? 1u : 0u) != 0;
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

		public override void Execute()
		{
			try
			{
				// A CFviException keeps its error code and gets this class's location string;
				// other exception types pass through.
				base.Execute();
			}
			catch (CFviException ex)
			{
				throw new CFviException(ex.ErrorCode, "FVIL::Edge::CFviLineEdge::Execute");
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// Any CFviException becomes NOT_SUPPORTED, so the original code is lost.
		/// </summary>
		public override void Validate(int option)
		{
			try
			{
				base.Validate(option);
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviLineEdge::Validate");
			}
		}

		public override void Validate()
		{
			try
			{
				base.Validate();
			}
			catch (CFviException)
			{
				throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviLineEdge::Validate");
			}
		}

		public unsafe static int CheckValidity(CFviImage src)
		{
			// Returns the native check result for the source image unchanged.
			return Module1.CheckLineEdgeSource(src._fvcl());
		}

		[CFviDescription("P:FVIL.Edge.CFviLineEdge.ScanLine")]
		[Category("Parameter")]
		public virtual unsafe CFviLineSegment ScanLine
		{
			get
			{
				// Returns a managed segment built from the native one; changing it has no effect
				// until it is assigned back.
				return Module1.EdgeToFviLineSegment(Module1.GetScanLine((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer()));
			}
			set
			{
				// Only the start and end points are written, with no range check, so this setter
				// never raises INVALID_PARAMETER.
				FVCL.Data.CFvLineSegment* seg = Module1.GetScanLine((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer());
				seg->St.X = value.St.X; seg->St.Y = value.St.Y;
				seg->Ed.X = value.Ed.X; seg->Ed.Y = value.Ed.Y;
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviLineEdge.Threshold")]
		[Category("Parameter")]
		public virtual unsafe int Threshold
		{
			get
			{
				return Module1.GetThreshold((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetThreshold((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviLineEdge::Threshold::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviLineEdge.LineWidth")]
		public virtual unsafe int LineWidth
		{
			get
			{
				return Module1.GetLineWidth((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetLineWidth((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviLineEdge::LineWidth::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviLineEdge.Filter")]
		public virtual CFviEdgeFilter Filter
		{
			get
			{
				// Returns the live wrapper, so changing its properties changes this edge's native
				// filter directly.
				return this.m_Filter;
			}
			set
			{
				// Copies the values in place; a null value reaches CopyFrom, where the cast
				// accepts it and reading its properties throws NullReferenceException.
				this.m_Filter.CopyFrom(value);
			}
		}

		[CFviDescription("P:FVIL.Edge.CFviLineEdge.Around")]
		[Category("Parameter")]
		public virtual unsafe int Around
		{
			get
			{
				return Module1.GetAround((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer());
			}
			set
			{
				if (!Module1.SetAround((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviLineEdge::Around::set");
				}
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Edge.CFviLineEdge.Step")]
		public virtual unsafe int Step
		{
			get
			{
				return Module1.GetStep((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer());
			}
			set
			{
				// The native setter decides which step values are valid; a rejected value leaves
				// the old one and throws.
				if (!Module1.SetStep((FVCL.Edge.CFvLineEdge*)base.Body.ToPointer(), value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviLineEdge::Step::set");
				}
			}
		}

		internal unsafe FVCL.Edge.CFvLineEdge* _fvcl()
		{
			// Exposes the body as the native line-edge type for callers inside this assembly.
			return (FVCL.Edge.CFvLineEdge*)base.Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Clears the result before the base release; m_Filter's body is not freed
					// separately because it lives in this edge's native object.
					ClearResult();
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
