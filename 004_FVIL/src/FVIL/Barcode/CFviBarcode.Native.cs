/*
 * Wraps native barcode records for .NET callers. BarcodeType mirrors the engine's barcode-type
 * bits. CFviBarcode and CFviBarcodeResult create their native records when constructed, and the
 * result exposes its items through index-checked views into its native item array. CopyFrom
 * rebuilds that native item list from any sequence of barcode data, and Equals compares two
 * results item by item.
 */
using System;
using System.Collections.Generic;
using braderio;
using FVIL.Data;

namespace FVIL.Barcode
{
	/// <summary>Kinds of 1-D barcodes (the engine's f_barcode_type bits).</summary>
	[Flags]
	public enum BarcodeType
	{
		/// <summary>
		/// Each kind is one bit so kinds can be combined; ALL is the OR of the six bits 0x01
		/// through 0x20.
		/// </summary>
		EAN13 = 0x0001,
		CODE39 = 0x0002,
		CODE128 = 0x0004,
		ITF = 0x0008,
		NW7 = 0x0010,
		EAN8 = 0x0020,
		ALL = 0x003F,
	}

	public partial class CFviBarcode
	{
		public CFviBarcode() : this(FVCL.Barcode.CFvBarcode.New()) { }
	}

	public partial class CFviBarcodeResult
	{
		public CFviBarcodeResult() : base(FVCL.Barcode.CFvBarcodeResult.New()) { }

		internal unsafe int _fviGetCount() { return _fvcl()->Count; }

		/// <summary>The code at index (a view on the result's record).</summary>
		public virtual unsafe CFviBarcodeData GetData(int index)
		{
			// Valid indices run from 0 to Count - 1; with Count 3, index 3 throws.
			if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_INDEX, "FVIL::Barcode::CFviBarcodeResult::GetData");
			// Items + index is pointer arithmetic over the native item type, so the view addresses
			// the index-th record inside the result, not a copy of it.
			var data = new CFviBarcodeData(new IntPtr(_fvcl()->Items + index));
			data.DenyDisposeBody = true;
			return data;
		}

		public virtual CFviBarcodeData this[int index] { get { return GetData(index); } }

		public virtual unsafe void Clear() { FVCL.Barcode.CFvBarcodeResult.Clear(_fvcl()); }

		public override unsafe object CopyFrom(object @object)
		{
			// A self-copy returns unchanged, without clearing and re-adding its own items.
			if (ReferenceEquals(@object, this)) return this;
			IEnumerable<CFviBarcodeData> items = @object as IEnumerable<CFviBarcodeData>;
			// Any enumerable of barcode data is accepted, not only a result; anything else, null
			// included, throws.
			if (items == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcodeResult::CopyFrom");
			// The items are snapshotted before Clear, so reading them does not depend on this
			// result's records.
			var list = new List<CFviBarcodeData>(items);
			// Base state is taken only from another result; a plain sequence supplies only items.
			if (@object is CFviBarcodeResult) base.CopyFrom(@object);
			Clear();
			// Add receives only each item's type and start/stop coordinates; text and raw bytes
			// are not passed to it.
			foreach (var d in list)
				FVCL.Barcode.CFvBarcodeResult.Add(_fvcl(), (int)d.Type, d.StartPos.X, d.StartPos.Y, d.StopPos.X, d.StopPos.Y);
			return this;
		}

		public override bool Equals(object @object)
		{
			var other = @object as CFviBarcodeResult;
			// The count check comes first so GetData(i) on the other result stays in range.
			if (ReferenceEquals(other, null) || other.Count != Count) return false;
			for (int i = 0; i < Count; i++)
				if (GetData(i) != other.GetData(i)) return false;
			return true;
		}
	}
}
