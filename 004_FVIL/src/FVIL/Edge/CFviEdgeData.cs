/*
 * Represents an edge point that keeps no edge values in managed fields. Position, Value, Angle,
 * Direction and Feature each read or write, through NativeMethods, the native CFvEdgeData that
 * Body points to. GetObjectData and CopyFrom handle the base class state first and then these five
 * properties, while Equals checks the properties first and the base last. Explicit operators build
 * edge data from the x and y of point and edge structs, and convert back out through Position.
 * Dispose runs a managed step and then passes to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.Data;
using braderio;
using FVCL.Edge;
using FVCL.Data;
namespace FVIL.Edge
{
    [Serializable]
    public partial class CFviEdgeData : CFviDataObject
	{
		//*****************************************************************************************
		//
		//		定数宣言
		//
		//*****************************************************************************************
		public const int DataID = 1020;

		//*****************************************************************************************
		//
		//		Constructor Methods
		//
		//*****************************************************************************************
		internal void _Constructor()
		{
		}

		//*****************************************************************************************
		//
		//		シリアル化
		//
		//*****************************************************************************************
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Base state goes in first, then each property under its own name, read live from the
			// native body at that moment.
			base.GetObjectData(info, context);
			object value = this.Angle;
			info.AddValue("Angle", value);
			value = this.Position;
			info.AddValue("Position", value);
			value = this.Value;
			info.AddValue("Value", value);
			value = this.Direction;
			info.AddValue("Direction", value);
			value = this.Feature;
			info.AddValue("Feature", value);
		}

		//*****************************************************************************************
		//
		//		他メソッド
		//
		//*****************************************************************************************
		public override int GetDataID()
		{
			return DataID;
		}
		public override object Clone()
		{
			// The new instance is filled through CopyFrom, so its values are written through its
			// own property setters rather than shared by reference.
			var obj = new CFviEdgeData();
			obj.CopyFrom(this);
			return obj;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviEdgeData ope1, CFviEdgeData ope2)
		{
			// Two nulls are equal, and a null on the left alone is unequal. Otherwise Equals
			// decides; it returns false for a null right side because IsInstanceOfType(null) is
			// false.
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			else
				return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviEdgeData ope1, CFviEdgeData ope2)
		{
			return !(ope1 == ope2);
		}
		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once. A source of another type throws
			// InvalidCastException at the cast below.
			if (object.ReferenceEquals(@object, this))
				return this;
			base.CopyFrom(@object);
			CFviEdgeData from2 = (CFviEdgeData)@object;
			// Each value goes through a setter, so Value, Direction or Feature can throw
			// INVALID_PARAMETER when the native side rejects it, leaving the properties before it
			// already copied.
			this.Angle = from2.Angle;
			this.Position = from2.Position;
			this.Value = from2.Value;
			this.Direction = from2.Direction;
			this.Feature = from2.Feature;
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			CFviEdgeData from;

			// The argument must be of this object's runtime type or derived from it. Any exception
			// raised while the properties are read is turned into false.
			if (!this.GetType().IsInstanceOfType(@object))
				return false;
			try
			{
				from = (CFviEdgeData)@object;
				if (this.Angle != from.Angle)
					return false;
				if (this.Position != from.Position)
					return false;
				if (this.Value != from.Value)
					return false;
				if (this.Direction != from.Direction)
					return false;
				if (this.Feature != from.Feature)
					return false;
				// The base comparison is reached only when all five properties match.
				return base.Equals(@object);
			}
			catch (Exception)
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// A constant hash keeps equal instances hashing alike, whatever their native values.
			return 0;
		}
		/// <summary>
		/// Both body hooks are empty here because every property already reads and writes the
		/// native body directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		//*****************************************************************************************
		//
		//		構築関数
		//
		//*****************************************************************************************
		[EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviEdgeData(IntPtr body)
            : base(body)
		{
		}
		//*****************************************************************************************
		//
		//		プロパティ
		//
		//*****************************************************************************************
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Edge.CFviEdgeData.Position")]
		unsafe public virtual CFviPoint Position
		{
			// Getter and setter work on the same native position object. The getter reads X and Y
			// as two consecutive doubles 16 bytes into it, and the setter writes its X and Y
			// members, so both depend on its memory layout.
			get
			{
				var fvclobj = NativeMethods.EdgeDataGetPosition((CFvEdgeData*)Body.ToPointer());
				double* coords = (double*)((byte*)fvclobj + 16);
				return new CFviPoint(coords[0], coords[1]);
			}
			set
			{
				var fvclobj = NativeMethods.EdgeDataGetPosition((CFvEdgeData*)Body.ToPointer());
				fvclobj->X = value.X;
				fvclobj->Y = value.Y;
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Edge.CFviEdgeData.Value")]
		unsafe public virtual double Value
		{
			get
			{
				return NativeMethods.EdgeDataGetValue((CFvEdgeData*)Body.ToPointer());
			}
			set
			{
				// The native setter reports success as a bool, and false becomes a CFviException
				// with INVALID_PARAMETER; Direction and Feature follow the same pattern.
				var fvclobj = NativeMethods.EdgeDataSetValue((CFvEdgeData*)Body.ToPointer(), value);
				if (!fvclobj)
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeData::Value::set");
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Edge.CFviEdgeData.Angle")]
		unsafe public virtual CFviAngle Angle
		{
			get
			{
				// The native value is wrapped in a new CFviAngle, so changing the returned angle
				// leaves the native one unchanged.
				var fvclobj = NativeMethods.EdgeDataGetAngle((CFvEdgeData*)Body.ToPointer());
				return new CFviAngle(NativeMethods.AngleGetValue(fvclobj));
			}
			set
			{
				// The radian value is written straight into the native angle object.
				NativeMethods.EdgeDataGetAngle((CFvEdgeData*)Body.ToPointer())->Radian = value.Radian;
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Edge.CFviEdgeData.Direction")]
		unsafe public virtual Direction Direction
		{
			get
			{
				var fvclobj = NativeMethods.EdgeDataGetDirection((CFvEdgeData*)Body.ToPointer());
				// The native integer is cast to Direction without checking that it names a member.
				return (Direction)fvclobj;
			}
			set
			{
				var fvclobj = NativeMethods.EdgeDataSetDirection((CFvEdgeData*)Body.ToPointer(), (int)value);
				if (!fvclobj)
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeData::Direction::set");
			}
		}
		[Category("Parameter")]
		[CFviDescriptionAttribute("P:FVIL.Edge.CFviEdgeData.Feature")]
		unsafe public virtual double Feature
		{
			get
			{
				return NativeMethods.EdgeDataGetFeature((CFvEdgeData*)Body.ToPointer());
			}
			set
			{
				var fvclobj = NativeMethods.EdgeDataSetFeature((CFvEdgeData*)Body.ToPointer(), value);
				if (!fvclobj)
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviEdgeData::Feature::set");
			}
		}
		//*****************************************************************************************
		//
		//		演算子変換
		//
		//*****************************************************************************************
		public static explicit operator CFviEdgeData(CFviPoint src)
		{
			// Each conversion in passes only the source's x and y to the two-coordinate
			// constructor.
			return new CFviEdgeData(src.X, src.Y);
		}
		public static explicit operator CFviEdgeData(F_DEDGE src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(F_EDGE src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(DEDGE_T src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(QEDGE_T src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(DPNT_T src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(PNT_T src)
		{
			return new CFviEdgeData(src.x, src.y);
		}
		public static explicit operator CFviEdgeData(PointF src)
		{
			return new CFviEdgeData(src.X, src.Y);
		}
		public static explicit operator CFviEdgeData(Point src)
		{
			return new CFviEdgeData(src.X, src.Y);
		}
		/// <summary>
		/// Every conversion out goes through Position, so it reads the native body at the moment of
		/// conversion.
		/// </summary>
		public static explicit operator Point(CFviEdgeData src)
		{
			return src.ToPoint();
		}
		public static explicit operator PointF(CFviEdgeData src)
		{
			return src.ToPointF();
		}
		public static explicit operator PNT_T(CFviEdgeData src)
		{
			return src.ToPNT_T();
		}
		public static explicit operator DPNT_T(CFviEdgeData src)
		{
			return src.ToDPNT_T();
		}
		public static explicit operator QEDGE_T(CFviEdgeData src)
		{
			return src.ToQEDGE_T();
		}
		public static explicit operator DEDGE_T(CFviEdgeData src)
		{
			return src.ToDEDGE_T();
		}
		public static explicit operator F_EDGE(CFviEdgeData src)
		{
			return src.ToF_EDGE();
		}
		public static explicit operator F_DEDGE(CFviEdgeData src)
		{
			return src.ToF_DEDGE();
		}
		public static explicit operator CFviPoint(CFviEdgeData src)
		{
			return src.ToCFviPoint();
		}

		public virtual DPNT_T ToDPNT_T()
		{
			return this.Position.ToDPNT_T();
		}
		public virtual PNT_T ToPNT_T()
		{
			return this.Position.ToPNT_T();
		}
		public virtual CFviPoint ToCFviPoint()
		{
			return this.Position;
		}
		public virtual Point ToPoint()
		{
			return this.Position.ToPoint();
		}
		public virtual PointF ToPointF()
		{
			return this.Position.ToPointF();
		}
		/// <summary>
		/// Returns Body as a typed CFvEdgeData pointer, the same cast that every property performs.
		/// </summary>
		internal unsafe CFvEdgeData* _fvcl()
		{
			return (CFvEdgeData*)Body.ToPointer();
		}
		//*****************************************************************************************
		//
		//		破棄メソッド
		//
		//*****************************************************************************************
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// With disposing true, base.Dispose(true) sits in finally, so it still runs if
			// DisposeManaged throws. With disposing false, only the base runs.
			if (disposing)
			{
				try
				{
					this.DisposeManaged();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

        private void DisposeManaged()
        {
            return;
        }
    }
}
