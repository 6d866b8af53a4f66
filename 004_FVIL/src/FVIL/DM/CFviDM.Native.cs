/*
 * Exposes engine-side records for a two-dimensional code reader through wrappers whose properties
 * read and write native fields directly. CFviDMParam setters range-check each value before writing
 * it through. CFviDM._Constructor creates the result and parameter wrappers and stores their
 * native pointers in the reader's own record, so the reader and the wrappers work on the same
 * memory. CFviDMResult and CFviDMData read their native bodies through the QR result and data
 * record types. The per-code size, corner and cell values are all derived from the corners that
 * CodeGeometry returns for a handle and index.
 */
using System;
using braderio;
using FVIL.Data;

namespace FVIL.DM
{
	public partial class CFviDMParam
	{
		public CFviDMParam() : this(FVCL.DM.CFvDMParam.New()) { }

		/// <summary>
		/// A rejected value throws INVALID_PARAMETER naming the property, and the native field is
		/// written only after the check passes, so a failed set leaves the old value in place.
		/// </summary>
		static void Check(bool ok, string name) { if (!ok) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DM::CFviDMParam::" + name + "::set"); }

		/// <summary>
		/// The accepted range is inclusive, so 0 and 45 pass while -1 or 46 throws.
		/// </summary>
		public virtual unsafe int SlantAllowance { get { return _fvcl()->SlantAllowance; } set { Check(value >= 0 && value <= 45, "SlantAllowance"); _fvcl()->SlantAllowance = value; } }
		/// <summary>
		/// SizeMin and SizeMax are each checked on their own against zero, as are the two cell
		/// widths.
		/// </summary>
		public virtual unsafe int SizeMin { get { return _fvcl()->SizeMin; } set { Check(value > 0, "SizeMin"); _fvcl()->SizeMin = value; } }
		public virtual unsafe int SizeMax { get { return _fvcl()->SizeMax; } set { Check(value > 0, "SizeMax"); _fvcl()->SizeMax = value; } }
		public virtual unsafe int CellWidthMin { get { return _fvcl()->CellWidthMin; } set { Check(value > 0, "CellWidthMin"); _fvcl()->CellWidthMin = value; } }
		public virtual unsafe int CellWidthMax { get { return _fvcl()->CellWidthMax; } set { Check(value > 0, "CellWidthMax"); _fvcl()->CellWidthMax = value; } }
		public virtual unsafe int MinVar { get { return _fvcl()->MinVar; } set { Check(value >= 0, "MinVar"); _fvcl()->MinVar = value; } }
		/// <summary>
		/// Only the two named colour types are accepted; any other cast integer throws.
		/// </summary>
		public virtual unsafe f_dm_color_type ColorType { get { return (f_dm_color_type)_fvcl()->ColorType; } set { Check(value == f_dm_color_type.F_DM_DARK_ON_LIGHT || value == f_dm_color_type.F_DM_LIGHT_ON_DARK, "ColorType"); _fvcl()->ColorType = (int)value; } }
		/// <summary>
		/// Accepts the integer codes 1 to 3; for example 0 or 4 throws.
		/// </summary>
		public virtual unsafe f_dm_symbol_type SymbolType { get { return (f_dm_symbol_type)_fvcl()->SymbolType; } set { Check((int)value >= 1 && (int)value <= 3, "SymbolType"); _fvcl()->SymbolType = (int)value; } }
	}

	public partial class CFviDM
	{
		public CFviDM() : this(FVCL.DM.CFvDM.New()) { }

		/// <summary>
		/// Order matters: the wrappers must exist before their native pointers are copied into this
		/// record, which is why both pointers are assigned last.
		/// </summary>
		internal unsafe void _Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			m_Result = new CFviDMResult();
			m_Param = new CFviDMParam();
			_fvcl()->Result = m_Result._fvcl();
			_fvcl()->Param = m_Param._fvcl();
		}

		/// <summary>
		/// A null source gives null, a null destination gives a fresh clone, and otherwise the
		/// source is copied into the existing destination, which keeps the caller's reference.
		/// </summary>
		static CFviDMResult CFviDMResult___CopyHelper(CFviDMResult src, CFviDMResult dst)
		{
			if (src == null) return null;
			if (dst == null) return (CFviDMResult)src.Clone();
			return (CFviDMResult)dst.CopyFrom(src);
		}
	}

	public partial class CFviDMResult
	{
		public CFviDMResult() : base(FVCL.DM.CFvDMResult.New()) { _Constructor(); }

		static object _ReadValue(System.Xml.XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }

		/// <summary>
		/// The result's native body is read through the QR result layout; every member below goes
		/// through this pointer.
		/// </summary>
		internal unsafe FVCL.QR.CFvQRResult* _qr() { return (FVCL.QR.CFvQRResult*)_fvcl(); }

		/// <summary>The engine's result object of the last run.</summary>
		public virtual unsafe FHANDLE Handle { get { return new FHANDLE(_qr()->Handle); } }

		public virtual INT_ARRAY DecodedIndexes
		{
			get
			{
				// The index list is rebuilt on every read from the current Count; for example
				// Count 3 gives 0, 1, 2.
				if (m_DecodedIndexes == null) _Constructor();
				m_DecodedIndexes.Clear();
				for (int i = 0; i < Count; i++) m_DecodedIndexes.Add(i);
				return m_DecodedIndexes;
			}
		}

		public virtual unsafe int Count { get { return _qr()->Count; } }

		public virtual unsafe void Clear() { FVCL.QR.CFvQRResult.Clear(_qr()); }

		public override unsafe object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			var src = (CFviDMResult)@object;
			base.CopyFrom(src);
			// The data matrix object id is passed so the native copy knows which kind of result it
			// handles.
			FVCL.QR.CFvQRResult.CopyFrom(_qr(), src._qr(), (int)f_objtag.F_OBJID_DATAMATRIX);
			return this;
		}

		public override unsafe bool Equals(object @object)
		{
			var other = @object as CFviDMResult;
			// Equality depends only on the decoded texts; null or any other type gives false.
			return !ReferenceEquals(other, null) && FVCL.QR.CFvQRResult.SameTexts(_qr(), other._qr());
		}
	}

	public partial class CFviDMData
	{
		public CFviDMData() : base(FVCL.Record.New<FVCL.DM.CFvDMData>()) { }

		internal unsafe FVCL.QR.CFvQRData* _qr() { return (FVCL.QR.CFvQRData*)Body.ToPointer(); }

		public virtual unsafe FHANDLE Handle { get { return new FHANDLE(_qr()->Handle); } set { _qr()->Handle = (IntPtr)value; } }
		public virtual unsafe int Index { get { return _qr()->Index; } set { _qr()->Index = value; } }
		public virtual CFviPoint Center { get { return CodeGeometry.Center(Handle, Index); } }
		/// <summary>Extent of the code's corners along x and y.</summary>
		public virtual System.Drawing.SizeF Size
		{
			get
			{
				// Size is the bounding box of the corners; corners (10,20), (50,22), (48,60),
				// (8,58) give 42 by 40, and no corners gives SizeF.Empty.
				var c = CodeGeometry.Corners(Handle, Index, out _, out _, out _);
				double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
				foreach (var p in c) { x0 = System.Math.Min(x0, p.x); y0 = System.Math.Min(y0, p.y); x1 = System.Math.Max(x1, p.x); y1 = System.Math.Max(y1, p.y); }
				return c.Length == 0 ? System.Drawing.SizeF.Empty : new System.Drawing.SizeF((float)(x1 - x0), (float)(y1 - y0));
			}
		}
		public virtual int CornerCount { get { return CodeGeometry.Corners(Handle, Index, out _, out _, out _).Length; } }
		public virtual int CellOnesCount { get { int o; CodeGeometry.Corners(Handle, Index, out _, out _, out o); return o; } }
		/// <summary>
		/// Width per cell is the box width divided by the column count, for example 42 over 21
		/// columns gives 2; zero columns gives 0 and no division takes place.
		/// </summary>
		public virtual double CellWidth { get { int cols, rows; CodeGeometry.Corners(Handle, Index, out cols, out rows, out _); return cols == 0 ? 0 : Size.Width / cols; } }
		public virtual double CellHeight { get { int cols, rows; CodeGeometry.Corners(Handle, Index, out cols, out rows, out _); return rows == 0 ? 0 : Size.Height / rows; } }
	}
}
