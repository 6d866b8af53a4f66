/*
 * Wraps unmanaged region, blob and barcode objects, reached through each instance's Body pointer,
 * in managed data classes that the rest of the library passes around. A region holds run lengths,
 * which it can serialize as XML or binary, enumerate by position and combine with &, | and ^ into
 * new regions. Blob data exposes a handle and blob number and can hand back its pixels as a
 * region. Barcode data exposes its type, start and stop points, text and raw data. Each class's
 * Dispose(true) runs its own _Finalizer cleanup before the base disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using FVCL;
using FVCL.Barcode;
using FVCL.Blob;
using FVCL.Data;
using FVIL;
using FVIL.Data;
using braderio;

namespace FVIL.Data
{
	[Serializable]
	public partial class CFviRegion : CFviDataObject, IFviFileAccess, IEnumerable<CFviRunLength>, ISerializable, IXmlSerializable
	{
		public const int DataID = 22;

		/// <summary>
		/// Reinterprets Body as the unmanaged region pointer so native calls, such as
		/// BlobDataGetRegion filling a new region, can work on it directly.
		/// </summary>
		internal unsafe CFvRegion* _fvcl()
		{
			return (CFvRegion*)Body.ToPointer();
		}

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviRegion(IntPtr body) : base(body)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement(XmlReader reader)
		{
			// AllocateOption is taken from an attribute of the current element before the Item
			// child is checked, so it is set even when no Item follows.
			AllocateOption = (int)ModuleFunctions.ReadXmlAttribute(reader, "AllocateOption", typeof(int));
			if (reader.Name == "Item")
			{
				// An empty Item element is consumed and the region is emptied of its run lengths.
				if (reader.IsEmptyElement)
				{
					reader.ReadStartElement(reader.Name);
					CopyFrom(new List<CFviRunLength>());
				}
				else
				{
					reader.ReadStartElement(reader.Name);
					List<CFviRunLength> list = new List<CFviRunLength>();
					// The guard keeps an Item with no run-length children from calling
					// ReadRunLength on its end tag; such an Item yields an empty list.
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						do
						{
							list.Add(ModuleFunctions.ReadRunLength(reader));
						}
						while (reader.NodeType != XmlNodeType.EndElement);
					}
					// CopyFrom replaces the region's contents with the list read here, so run
					// lengths already in the region are not kept.
					CopyFrom(list);
					list.Clear();
					reader.ReadEndElement();
				}
			}
			// The result is true on every path; a reader not positioned on Item leaves the run
			// lengths unchanged.
			return true;
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Run lengths are stored as one array under "Data", next to whatever the base class
			// writes.
			CFviRunLength[] array = ToArray();
			info.AddValue("Data", array);
		}

		public virtual void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper start tag that the serializer leaves the reader on, so
			// _ReadElement sees the AllocateOption and Item content; the end tag is consumed
			// afterwards.
			reader.ReadStartElement();
			_ReadElement(reader);
			reader.ReadEndElement();
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// Output is AllocateOption, then an Item element with one entry per run length, in the
			// same order the enumerator yields them.
			ModuleFunctions.WriteXmlValue(writer, "AllocateOption", AllocateOption);
			writer.WriteStartElement("Item");
			IEnumerator<CFviRunLength> enumerator = ((IEnumerable<CFviRunLength>)this).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					CFviRunLength current = enumerator.Current;
					ModuleFunctions.WriteXmlValue(writer, current, null, null);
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

		private void _Finalizer()
		{
			// Destroy runs only while a body is attached, so a region whose Body is already zero
			// skips it.
			if (Body != IntPtr.Zero)
			{
				Destroy();
			}
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			// The copy is a separate region filled through CopyFrom, so changes to it do not alter
			// this one.
			CFviRegion cFviRegion = new CFviRegion();
			cFviRegion.CopyFrom(this);
			return cFviRegion;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviRegion ope1, CFviRegion ope2)
		{
			bool result;
			// A null left operand is equal only to null; otherwise Equals decides, and a null
			// right operand reaches Equals.
			if (object.ReferenceEquals(ope1, null))
			{
				result = object.ReferenceEquals(ope2, null);
			}
			else
			{
				result = ope1.Equals(ope2);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviRegion ope1, CFviRegion ope2)
		{
			return (ope1 == ope2 ? 0 : 1) != 0;
		}

		public override int GetHashCode()
		{
			// Every instance hashes to 0, which stays consistent with Equals whatever Equals
			// compares, but puts all regions in one hash bucket.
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

		public static unsafe int CheckValidity(CFviImage image)
		{
			// Returns the native integer result unchanged, without turning it into an exception.
			return ModuleFunctions.RegionCheckValidity(image._fvcl());
		}

		public virtual unsafe void Draw(CFviImage image, double density)
		{
			CFvImage* ptr = null;
			// A null image is rejected before any pointer is taken, with INVALID_PARAMETER.
			if (image == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviRegion::Draw");
			}
			ptr = image._fvcl();
			// On native failure the error code is read from this region's object, not from the
			// image.
			if (!ModuleFunctions.RegionDraw((CFvRegion*)Body.ToPointer(), ptr, density))
			{
				throw new CFviException(ModuleFunctions.GetLastErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviRegion::Draw");
			}
		}

		public virtual unsafe void Fill()
		{
			if (!ModuleFunctions.RegionFill((CFvRegion*)Body.ToPointer()))
			{
				throw new CFviException(ModuleFunctions.GetLastErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Data::CFviRegion::Fill");
			}
		}

		public virtual PNT_T_ARRAY GetBoundary()
		{
			// Delegates to the overload with the flag set to true; GetBoundaryEx below does the
			// same.
			return GetBoundary(true);
		}

		public virtual void GetBoundaryEx(PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int)
		{
			GetBoundaryEx(points_ext, points_int, true);
		}

		[Category("Parameter")]
		[XmlIgnore]
		[CFviDescription("P:FVIL.Data.CFviRegion.Width")]
		public virtual unsafe int Width
		{
			get
			{
				return ModuleFunctions.RegionGetWidth((CFvRegion*)Body.ToPointer());
			}
		}

		[CFviDescription("P:FVIL.Data.CFviRegion.Height")]
		[XmlIgnore]
		[Category("Parameter")]
		public virtual unsafe int Height
		{
			get
			{
				return ModuleFunctions.RegionGetHeight((CFvRegion*)Body.ToPointer());
			}
		}

		[CFviDescription("P:FVIL.Data.CFviRegion.Count")]
		[XmlIgnore]
		[Category("Parameter")]
		public virtual unsafe int Count
		{
			get
			{
				// Count is queried from the unmanaged object on each access, so it follows changes
				// made through CopyFrom or the compound operators.
				return (int)ModuleFunctions.RegionGetCount((CFvRegion*)Body.ToPointer());
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			// Each enumerator takes Count once, when it is created; its MoveNext compares against
			// that snapshot, not the live count.
			return new RegionEnumerator(this, Count);
		}

		public virtual IEnumerator<CFviRunLength> GetEnumeratorExplicit()
		{
			return new RegionEnumerator(this, Count);
		}

		IEnumerator<CFviRunLength> IEnumerable<CFviRunLength>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}

		public static unsafe CFviRegion operator &(CFviRegion ope1, CFviRegion ope2)
		{
			// The result goes into a new region, and both operands are left as they were; a
			// nonzero native return is thrown as that error code.
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionAnd((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator &");
			}
			return cFviRegion;
		}

		[SpecialName]
		public static unsafe CFviRegion op_BitwiseAndAssignment(CFviRegion ope1, CFviRegion ope2)
		{
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionAnd((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator &=");
			}
			// Unlike operator &, this form writes the intersection back into ope1 and returns that
			// same instance, so other references to ope1 see the change.
			ope1.CopyFrom(cFviRegion);
			return ope1;
		}

		public static unsafe CFviRegion operator |(CFviRegion ope1, CFviRegion ope2)
		{
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionOr((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator |");
			}
			return cFviRegion;
		}

		[SpecialName]
		public static unsafe CFviRegion op_BitwiseOrAssignment(CFviRegion ope1, CFviRegion ope2)
		{
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionOr((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator |=");
			}
			// ope1 is overwritten with the union and returned, as in the & form.
			ope1.CopyFrom(cFviRegion);
			return ope1;
		}

		public static unsafe CFviRegion operator ^(CFviRegion ope1, CFviRegion ope2)
		{
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionXor((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator ^");
			}
			return cFviRegion;
		}

		[SpecialName]
		public static unsafe CFviRegion op_ExclusiveOrAssignment(CFviRegion ope1, CFviRegion ope2)
		{
			CFviRegion cFviRegion = new CFviRegion();
			CFvRegion* pFunc = (CFvRegion*)cFviRegion.Body.ToPointer();
			CFvRegion* ptr = (CFvRegion*)ope2.Body.ToPointer();
			int num = ModuleFunctions.RegionXor((CFvRegion*)ope1.Body.ToPointer(), ptr, pFunc);
			if (num != 0)
			{
				throw new CFviException(num, "FVIL::Data::CFviRegion::operator ^=");
			}
			// ope1 is overwritten with the exclusive-or result and returned, as in the & form.
			ope1.CopyFrom(cFviRegion);
			return ope1;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The finally block makes base disposal run even if Destroy throws.
				try
				{
					_Finalizer();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				// On the finalizer path _Finalizer is skipped and only the base disposal runs.
				base.Dispose(false);
			}
		}
	}
}

namespace FVIL
{
	/// <summary>
	/// Yields the region's run lengths by position, reading each one through the region's indexer
	/// only when Current is accessed.
	/// </summary>
	internal class RegionEnumerator : IEnumerator<CFviRunLength>
	{
		public CFviRegion Body;

		/// <summary>
		/// Number of positions to visit, fixed at construction from the region's Count.
		/// </summary>
		public int Length;

		public int Index;

		public RegionEnumerator(CFviRegion body, int length)
		{
			Body = body;
			Length = length;
			// Starts before the first element, so the first MoveNext lands on position 0.
			Index = -1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			int index = Index + 1;
			Index = index;
			bool result;
			// With Length 3, successive calls move Index to 0, 1 and 2 and return true, then move
			// it to 3 and return false; with Length 0 the first call returns false.
			if (0 > index || index >= Length)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public virtual void Reset()
		{
			Index = -1;
		}

		[XmlIgnore]
		[ReadOnly(true)]
		CFviRunLength System.Collections.Generic.IEnumerator<CFviRunLength>.Current => Body[Index];

		[XmlIgnore]
		[ReadOnly(true)]
		public virtual object Current => Body[Index];

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

namespace FVIL.Blob
{
	[Serializable]
	public partial class CFviBlobData : CFviDataObject
	{
		public const int DataID = 1100;

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviBlobData(IntPtr body) : base(body)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		private void _Finalizer()
		{
			// The unmanaged object is not destroyed here; only its handle and blob number are
			// reset to zero and 0.
			if (Body != IntPtr.Zero)
			{
				Handle = (FHANDLE)IntPtr.Zero;
				BlobNo = 0u;
			}
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			CFviBlobData cFviBlobData = new CFviBlobData();
			cFviBlobData.CopyFrom(this);
			return cFviBlobData;
		}

		public override object CopyFrom(object @object)
		{
			// Copying an object onto itself returns at once, so a self-copy does not touch the
			// unmanaged fields.
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// A handle and blob-number pair sets just those two fields and does not call the base
			// copy.
			if (typeof(ValuePair<FHANDLE, uint>).IsInstanceOfType(@object))
			{
				ValuePair<FHANDLE, uint> valuePair = (ValuePair<FHANDLE, uint>)@object;
				Handle = valuePair.Value1;
				BlobNo = valuePair.Value2;
			}
			else
			{
				// Any other input goes through the base copy first; the cast after it accepts only
				// a CFviBlobData.
				base.CopyFrom(@object);
				CFviBlobData cFviBlobData = (CFviBlobData)@object;
				FHANDLE handle = cFviBlobData.Handle;
				Handle = handle;
				BlobNo = cFviBlobData.BlobNo;
			}
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviBlobData ope1, CFviBlobData ope2)
		{
			bool result;
			if (object.ReferenceEquals(ope1, null))
			{
				result = object.ReferenceEquals(ope2, null);
			}
			else
			{
				result = ope1.Equals(ope2);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviBlobData ope1, CFviBlobData ope2)
		{
			return (ope1 == ope2 ? 0 : 1) != 0;
		}

		public override int GetHashCode()
		{
			// Constant hash, as in CFviRegion: consistent with Equals, but every instance lands in
			// one bucket.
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

		[ReadOnly(true)]
		[XmlIgnore]
		[Browsable(false)]
		public unsafe virtual FHANDLE Handle
		{
			get
			{
				CFvBlobData* ptr = null;
				ptr = (CFvBlobData*)Body.ToPointer();
				// The raw handle from the unmanaged object is wrapped in a new FHANDLE on each
				// read; the setter passes the handle's pointer straight through.
				return new FHANDLE(ModuleFunctions.BlobDataGetHandle(ptr));
			}
			set
			{
				ModuleFunctions.BlobDataSetHandle((CFvBlobData*)Body.ToPointer(), value.ToPointer());
			}
		}

		[CFviDescription("P:FVIL.Blob.CFviBlobData.BlobNo")]
		[XmlIgnore]
		[Category("Parameter")]
		public virtual unsafe uint BlobNo
		{
			get
			{
				return ModuleFunctions.BlobDataGetBlobNo((CFvBlobData*)Body.ToPointer());
			}
			set
			{
				ModuleFunctions.BlobDataSetBlobNo((CFvBlobData*)Body.ToPointer(), value);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsValid()
		{
			return ModuleFunctions.BlobDataIsValid((CFvBlobData*)Body.ToPointer());
		}

		public virtual unsafe CFviRegion GetRegion()
		{
			// The new empty region is filled by the native call; on failure the error code is read
			// from this blob data's object.
			CFviRegion cFviRegion = new CFviRegion();
			if (!ModuleFunctions.BlobDataGetRegion((CFvBlobData*)Body.ToPointer(), cFviRegion._fvcl()))
			{
				throw new CFviException(ModuleFunctions.GetLastErrorCode((CFvObject*)Body.ToPointer()), "FVIL::Blob::CFviBlobData::GetRegion");
			}
			return cFviRegion;
		}

		public virtual void GetBoundaryEx(int connection, PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int)
		{
			// Delegates with the flag set to true, passing connection through.
			GetBoundaryEx(connection, points_ext, points_int, true);
		}

		internal unsafe CFvBlobData* _fvcl()
		{
			return (CFvBlobData*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					_Finalizer();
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

namespace FVIL.Barcode
{
	[Serializable]
	public partial class CFviBarcodeData : CFviDataObject
	{
		public const int DataID = 1600;

		internal void _Constructor()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviBarcodeData(IntPtr body) : base(body)
		{
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Type, StartPos, StopPos, Text and RawData are each stored under their own name,
			// after the base data.
			object value = Type;
			info.AddValue("Type", value);
			FVIL.Data.CFviPoint cFviPoint = StartPos;
			info.AddValue("StartPos", cFviPoint);
			cFviPoint = StopPos;
			info.AddValue("StopPos", cFviPoint);
			object value2 = Text;
			info.AddValue("Text", value2);
			value = RawData;
			info.AddValue("RawData", value);
		}

		private void _Finalizer()
		{
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			CFviBarcodeData cFviBarcodeData = new CFviBarcodeData();
			cFviBarcodeData.CopyFrom(this);
			return cFviBarcodeData;
		}

		public override object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this))
			{
				return this;
			}
			// The base copy runs before the cast, so an object of another type reaches the cast
			// only after the base class has handled it.
			base.CopyFrom(@object);
			CFviBarcodeData cFviBarcodeData = (CFviBarcodeData)@object;
			Type = cFviBarcodeData.Type;
			FVIL.Data.CFviPoint cFviPoint = cFviBarcodeData.StartPos;
			StartPos = cFviPoint;
			cFviPoint = cFviBarcodeData.StopPos;
			StopPos = cFviPoint;
			Text = cFviBarcodeData.Text;
			RawData = cFviBarcodeData.RawData;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviBarcodeData ope1, CFviBarcodeData ope2)
		{
			bool result;
			// Only two nulls compare equal on the first check; after it the base data-object
			// comparison must pass before the barcode fields are compared.
			if (object.ReferenceEquals(ope1, null) && object.ReferenceEquals(ope2, null))
			{
				result = true;
			}
			else if ((CFviDataObject)ope1 != (CFviDataObject)ope2)
			{
				result = false;
			}
			else if (ope1.Type != ope2.Type)
			{
				result = false;
			}
			else if (ope1.StartPos != ope2.StartPos)
			{
				result = false;
			}
			else if (ope1.StopPos != ope2.StopPos)
			{
				result = false;
			}
			else if (ope1.Text != ope2.Text)
			{
				// RawData is not compared, so two barcodes that differ only in raw data are equal.
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviBarcodeData ope1, CFviBarcodeData ope2)
		{
			return (ope1 == ope2 ? 0 : 1) != 0;
		}

		public override int GetHashCode()
		{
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
		[CFviDescription("P:FVIL.Barcode.CFviBarcodeData.Type")]
		public virtual unsafe BarcodeType Type
		{
			get
			{
				return (BarcodeType)ModuleFunctions.BarcodeDataGetType((CFvBarcodeData*)Body.ToPointer());
			}
			set
			{
				// The native setter reports an unaccepted type by returning false, which is thrown
				// as INVALID_PARAMETER.
				if (!ModuleFunctions.BarcodeDataSetType((CFvBarcodeData*)Body.ToPointer(), (int)value))
				{
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Barcode::CFviBarcodeData::Type::set");
				}
			}
		}

		[CFviDescription("P:FVIL.Barcode.CFviBarcodeData.StartPos")]
		[Category("Parameter")]
		public virtual unsafe FVIL.Data.CFviPoint StartPos
		{
			get
			{
				CFvPoint* ptr = ModuleFunctions.BarcodeDataGetStartPos((CFvBarcodeData*)Body.ToPointer());
				// X and Y are read as two doubles at byte offsets 16 and 24 of the native point;
				// StopPos reads the same offsets.
				return new FVIL.Data.CFviPoint(*(double*)((long)ptr + 16L), *(double*)((long)ptr + 24L));
			}
			set
			{
				// Written at the offsets the getter reads.
				CFvPoint* ptr = ModuleFunctions.BarcodeDataGetStartPos((CFvBarcodeData*)Body.ToPointer());
				*(double*)((long)ptr + 16L) = value.X;
				*(double*)((long)ptr + 24L) = value.Y;
			}
		}

		[CFviDescription("P:FVIL.Barcode.CFviBarcodeData.StopPos")]
		[Category("Parameter")]
		public virtual unsafe FVIL.Data.CFviPoint StopPos
		{
			get
			{
				CFvPoint* ptr = ModuleFunctions.BarcodeDataGetStopPos((CFvBarcodeData*)Body.ToPointer());
				return new FVIL.Data.CFviPoint(*(double*)((long)ptr + 16L), *(double*)((long)ptr + 24L));
			}
			set
			{
				// Written at the offsets the getter reads.
				CFvPoint* ptr = ModuleFunctions.BarcodeDataGetStopPos((CFvBarcodeData*)Body.ToPointer());
				*(double*)((long)ptr + 16L) = value.X;
				*(double*)((long)ptr + 24L) = value.Y;
			}
		}

		internal unsafe CFvBarcodeData* _fvcl()
		{
			return (CFvBarcodeData*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					_Finalizer();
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
