/*
 * Wraps an engine's 2D-code reading in managed types. CodeGeometry asks the engine for the corner
 * points, column and row counts and the count of ones of one code in a result handle. It throws
 * when that call returns non-zero. The QR parameter setters check ranges before writing into the
 * native parameter record. A reader's constructor links its new result and parameter records into
 * its own record. Each geometry property of CFviQRData queries the engine afresh on every get, so
 * the values follow the current Handle and Index.
 */
using System;
using System.Collections.Generic;
using braderio;
using FVIL.Data;
using FVIL.QR;

namespace FVIL
{
	/// <summary>Code page of a code's text.</summary>
	public enum TextCodePage
	{
		Default = 0,
		ShiftJIS = 932,
		UTF8 = 65001,
	}

	/// <summary>How multi-byte text of a code is handled.</summary>
	[Flags]
	public enum TextFlagMB
	{
		None = 0,
		MultiByte = 1,
	}

	/// <summary>List of integers (indexes of codes in a reader's result).</summary>
	public class INT_ARRAY : List<int>
	{
	}

	/// <summary>Geometry of a code of a reader's result, as the engine gives it.</summary>
	internal static class CodeGeometry
	{
		/// <summary>
		/// A non-zero engine return, such as an index beyond the result, becomes INVALID_INDEX;
		/// cols, rows and ones come straight from the engine.
		/// </summary>
		internal static DPNT_T[] Corners(FHANDLE h, int index, out int cols, out int rows, out int ones)
		{
			DPNT_T[] c;
			if (api.fnFIE_code_result_geometry(h, index, out c, out cols, out rows, out ones) != 0)
				throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, "FVIL::CodeGeometry::Corners");
			return c;
		}

		internal static CFviPoint Center(FHANDLE h, int index)
		{
			var c = Corners(h, index, out _, out _, out _);
			// Averages every corner, so corners (0,0), (4,0), (4,2) and (0,2) give (2,1); an empty
			// corner array returns (0,0) rather than dividing by zero.
			double x = 0, y = 0;
			foreach (var p in c) { x += p.x; y += p.y; }
			return c.Length == 0 ? new CFviPoint(0, 0) : new CFviPoint(x / c.Length, y / c.Length);
		}

		/// <summary>Longest distance between two found corners.</summary>
		internal static double Size(FHANDLE h, int index)
		{
			var c = Corners(h, index, out _, out _, out _);
			double d = 0;
			// Checks every pair of corners and keeps the largest distance; corners (0,0) and (3,4)
			// give 5, and fewer than two corners give 0.
			for (int i = 0; i < c.Length; i++)
				for (int j = i + 1; j < c.Length; j++)
					d = System.Math.Max(d, System.Math.Sqrt((c[i].x - c[j].x) * (c[i].x - c[j].x) + (c[i].y - c[j].y) * (c[i].y - c[j].y)));
			return d;
		}
	}
}

namespace FVIL.QR
{
	public partial class CFviQRParam
	{
		public virtual unsafe int WindowSize
		{
			get { return _fvcl()->WindowSize; }
			set { if (value < 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::WindowSize::set"); _fvcl()->WindowSize = value; }
		}
		public virtual unsafe int MinVar
		{
			get { return _fvcl()->MinVar; }
			set { if (value < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::MinVar::set"); _fvcl()->MinVar = value; }
		}
		public virtual unsafe EffortLevel EffortLevel
		{
			get { return (EffortLevel)_fvcl()->EffortLevel; }
			set
			{
				// Only these two levels are accepted; any other value, even a defined one, throws.
				if (value != EffortLevel.Normal && value != EffortLevel.Maximum) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::EffortLevel::set");
				_fvcl()->EffortLevel = (int)value;
			}
		}
		public virtual unsafe BinMethod BinMethod
		{
			get { return (BinMethod)_fvcl()->BinMethod; }
			set
			{
				// The check is on the integer, so only 0 to 4 pass, whatever names the enum
				// defines.
				if ((int)value < 0 || (int)value > 4) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::BinMethod::set");
				_fvcl()->BinMethod = (int)value;
			}
		}
		public virtual unsafe int BinThreshold
		{
			get { return _fvcl()->BinThreshold; }
			set { if (value < 0 || value > 255) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::QR::CFviQRParam::BinThreshold::set"); _fvcl()->BinThreshold = value; }
		}
	}

	public partial class CFviQR
	{
		internal unsafe void _Constructor()
		{
			// The result and parameter objects must exist before their records are stored in this
			// reader's record, which then refers to them.
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);
			m_Result = new CFviQRResult();
			m_Param = new CFviQRParam();
			_fvcl()->Result = m_Result._fvcl();
			_fvcl()->Param = m_Param._fvcl();
		}
	}

	public partial class CFviQRResult
	{
		public CFviQRResult() : base(FVCL.QR.CFvQRResult.New()) { _Constructor(); }

		static object _ReadValue(System.Xml.XmlReader reader, string name, Type type) { return Module1.ReadXmlElement(reader, name, type); }

		/// <summary>The engine's result object of the last run.</summary>
		public virtual unsafe FHANDLE Handle { get { return new FHANDLE(_fvcl()->Handle); } }

		public virtual INT_ARRAY DecodedIndexes
		{
			get
			{
				// When the list has not been made yet, _Constructor runs first. The same list is
				// then cleared and refilled as 0 to Count-1 on every get, so Count 3 gives [0, 1,
				// 2], and a list kept from an earlier get changes too.
				if (m_DecodedIndexes == null) _Constructor();
				m_DecodedIndexes.Clear();
				for (int i = 0; i < Count; i++) m_DecodedIndexes.Add(i);
				return m_DecodedIndexes;
			}
		}

		public virtual unsafe int Count { get { return _fvcl()->Count; } }

		public virtual unsafe void Clear() { FVCL.QR.CFvQRResult.Clear(_fvcl()); }

		public override unsafe object CopyFrom(object @object)
		{
			// Copying onto itself returns at once; a source of another type fails at the cast.
			if (ReferenceEquals(@object, this)) return this;
			var src = (CFviQRResult)@object;
			base.CopyFrom(src);
			FVCL.QR.CFvQRResult.CopyFrom(_fvcl(), src._fvcl(), (int)f_objtag.F_OBJID_QR2D);
			return this;
		}

		public override unsafe bool Equals(object @object)
		{
			var other = @object as CFviQRResult;
			// Equality compares only the decoded texts through the engine; null or a non-result
			// object gives false.
			return !ReferenceEquals(other, null) && FVCL.QR.CFvQRResult.SameTexts(_fvcl(), other._fvcl());
		}
	}

	public partial class CFviQRData
	{
		public CFviQRData() : base(FVCL.Record.New<FVCL.QR.CFvQRData>()) { }

		public virtual unsafe FHANDLE Handle
		{
			get { return new FHANDLE(_fvcl()->Handle); }
			set { _fvcl()->Handle = (IntPtr)value; }
		}
		public virtual unsafe int Index
		{
			get { return _fvcl()->Index; }
			set { _fvcl()->Index = value; }
		}
		/// <summary>Midpoint of the finder points on the symbol's diagonal (the first and third: bottom left, top right).</summary>
		public virtual CFviPoint Center { get { var c = CodeGeometry.Corners(Handle, Index, out _, out _, out _); return c.Length < 3 ? CodeGeometry.Center(Handle, Index) : new CFviPoint((c[0].x + c[2].x) / 2, (c[0].y + c[2].y) / 2); } }
		public virtual double Size { get { return CodeGeometry.Size(Handle, Index); } }
		public virtual int CornerCount { get { return CodeGeometry.Corners(Handle, Index, out _, out _, out _).Length; } }
		/// <summary>
		/// Corners past the first three count here, so 5 corners give 2.
		/// </summary>
		public virtual int ApptsCount { get { return System.Math.Max(0, CornerCount - 3); } }
		public virtual int DelimitingPtsCount { get { return System.Math.Min(3, CornerCount); } }
		public virtual int CellOnesCount { get { int o; CodeGeometry.Corners(Handle, Index, out _, out _, out o); return o; } }
		/// <summary>
		/// Size is divided by the larger grid dimension; Size 100 with 21 columns and 21 rows gives
		/// about 4.76, and 0 columns gives 0.
		/// </summary>
		public virtual double MinCellWidth { get { int cols, rows; CodeGeometry.Corners(Handle, Index, out cols, out rows, out _); return cols == 0 ? 0 : Size / System.Math.Max(cols, rows); } }
	}
}
