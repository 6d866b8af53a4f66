/*
 * Exposes a blob filter range, made of a FeatureType with a minimum and a maximum, whose values
 * live in a native object reached through Body. Every property get and set goes through Module1 on
 * the pointer from _fvcl, and a refused set throws CFviException. The converter writes the three
 * values as comma-separated text and parses them back in the same order. Serialization, copying
 * and equality all read the values through these same properties, so they always see the native
 * state.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Globalization;
using FVIL.Data;

namespace FVIL.Blob
{
	/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="CanConvertTo_CFviBlobFilterRangeConverter"]/*' />

	internal class CFviBlobFilterRangeConverter : ExpandableObjectConverter
	{
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="CanConvertTo_CFviBlobFilterRangeConverter"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType)
		{
			// Conversion to string is not claimed here, because the base converter's check already
			// accepts string, and ConvertTo below handles that case.
			if(destinationType==typeof(CFviBlobFilterRange)){
				return true;
			}
			return base.CanConvertTo(context ,destinationType);
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="ConvertTo_CFviBlobFilterRangeConverter"]/*' />

		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,Object value,Type destinationType)
		{
			CFviBlobFilterRange	range=null;

			// Only a value whose exact type is CFviBlobFilterRange gets the custom text; derived
			// types and other values go to the base converter. The output is the type name
			// followed by, for example, ", 1.5, 10".
			if(destinationType==typeof(String) && value.GetType()==typeof(CFviBlobFilterRange)){
				range = (CFviBlobFilterRange)value;
				// Numbers use the invariant culture, so a decimal comma never meets the comma
				// separator and ConvertFrom reads them back.
				return range.Type.ToString()+", "+range.Min.ToString(CultureInfo.InvariantCulture)+", "+range.Max.ToString(CultureInfo.InvariantCulture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="CanConvertFrom_CFviBlobFilterRangeConverter"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType)
		{
			if(sourceType==typeof(String)){
				return true;
			}
			return base.CanConvertFrom(context ,sourceType);
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="ConvertFrom_CFviBlobFilterRangeConverter"]/*' />

		public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,Object value)
		{
			string[]	svals;

			if(value.GetType()==typeof(String)){
				// Split stops at three parts, so the text needs at least two commas; with fewer,
				// svals[2] is out of range, and any extra commas stay in the third part, where
				// Double.Parse rejects them. For "Name, 1.5, 10" the parts are "Name", " 1.5" and
				// " 10", and Double.Parse accepts the leading spaces.
				svals = value.ToString().Split(new char[]{','},3);
				return new CFviBlobFilterRange((FeatureType)Enum.Parse(typeof(FeatureType), svals[0]), Double.Parse(svals[1], CultureInfo.InvariantCulture), Double.Parse(svals[2], CultureInfo.InvariantCulture));
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Class[@name="CFviBlobFilterRange"]/*' />

	[Serializable()]
	[TypeConverterAttribute(typeof(CFviBlobFilterRangeConverter))]
	unsafe public partial class CFviBlobFilterRange  : CFviDataObject
	{
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Field[@name="DataID"]/*' />

		public new const int			DataID=1103;


		internal void _Constructor() {
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Constructor[@name="t4"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviBlobFilterRange(IntPtr body):base(body)
		{
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="GetObjectData"]/*' />

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// Base data is written first, and Type, Min and Max are read live from the native
			// object, so the stored values are its state at this moment.
			base.GetObjectData(info ,context);
			{
			Enum	Type=this.Type;
			info.AddValue("Type" ,Type);
			}
			{
			object	Min=this.Min;
			info.AddValue("Min" ,Min);
			}
			{
			object	Max=this.Max;
			info.AddValue("Max" ,Max);
			}
		}

		private void _Destructor()
		{
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="GetDataID"]/*' />

		public override Int32 GetDataID()
		{
			return DataID;
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Clone"]/*' />

		public override object Clone()
		{
			CFviBlobFilterRange	xobj;

			xobj = new CFviBlobFilterRange();
			xobj.CopyFrom(this);
			return xobj;
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="CopyFrom"]/*' />

		public override object CopyFrom(object object_)
		{
			CFviBlobFilterRange	xobj;

			// Copying onto itself returns at once. Otherwise base state is copied before the cast
			// and the three setters, so a setter the native side refuses throws with the earlier
			// values already changed.
			if(ReferenceEquals(object_ ,this)){
				return this;
			}
			base.CopyFrom(object_);
			xobj = (CFviBlobFilterRange)object_;
			Type = xobj.Type;
			Min = xobj.Min;
			Max = xobj.Max;
			return this;
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="op_Equality"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviBlobFilterRange ope1,CFviBlobFilterRange ope2)
		{
			// Two nulls are equal and null never equals a non-null; otherwise Equals decides.
			if(ReferenceEquals(ope1 ,null)){
				return ReferenceEquals(ope2 ,null);
			}
			return ope1.Equals(ope2);
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="op_Inequality"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviBlobFilterRange ope1,CFviBlobFilterRange ope2)
		{
			return !(ope1==ope2);
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Equals"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(Object object_)
		{
			CFviBlobFilterRange	xo;
    
			// Rejects null and any object that is not this instance's type or derived from it.
			if(!GetType().IsInstanceOfType(object_)){
				return false;
			}
			// The three values are compared before base.Equals; Min and Max use exact double
			// comparison, so NaN never matches, and any exception while reading the native values
			// counts as not equal.
			try {
				xo = (CFviBlobFilterRange)object_;
				if(Type!=xo.Type){
					return false;
				}
				if(Min!=xo.Min){
					return false;
				}
				if(Max!=xo.Max){
					return false;
				}
				return base.Equals(object_);
			}
			catch(Exception) {
				return false;
			}
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="GetHashCode"]/*' />

		public override int GetHashCode()
		{
			// A constant hash keeps equal objects on equal hashes even though the compared values
			// can change through the setters; every instance shares one bucket.
			return 0;
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="SaveToBody"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="LoadFromBody"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Type_CFviBlobFilterRange"]/*' />

		[CFviDescription("P:FVIL.Blob.CFviBlobFilterRange.Type")]
		[Category("Parameter")]
		virtual unsafe public FeatureType Type
		{
			get
			{
				// The native value is cast straight to FeatureType, so a number with no named
				// member comes back as that raw number.
				return (FeatureType)Module1.GetFeatureType(_fvcl());
			}
			set
			{
				// Module1 reports a refused value as false, which becomes CFviException with
				// INVALID_PARAMETER and this property's location text.
				if(!Module1.SetFeatureType(_fvcl(), (Int32)value)){
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER ,"FVIL::Blob::CFviBlobFilterRange::Type::set");
				}
			}
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Min_CFviBlobFilterRange"]/*' />

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Blob.CFviBlobFilterRange.Min")]
		virtual unsafe public Double Min
		{
			get
			{
				return Module1.GetMin(_fvcl());
			}
			set
			{
				if(!Module1.SetMin(_fvcl(), value)){
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER ,"FVIL::Blob::CFviBlobFilterRange::Min::set");
				}
			}
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Max_CFviBlobFilterRange"]/*' />

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Blob.CFviBlobFilterRange.Max")]
		virtual unsafe public Double Max
		{
			get
			{
				return Module1.GetMax(_fvcl());
			}
			set
			{
				if(!Module1.SetMax(_fvcl(), value)){
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER ,"FVIL::Blob::CFviBlobFilterRange::Max::set");
				}
			}
		}
		internal FVCL.Blob.CFvBlobFilterRange* _fvcl()
		{
			// Every property reaches the native object through this cast of Body.
			return (FVCL.Blob.CFvBlobFilterRange*)Body.ToPointer();
		}
		/// <include file='Manual/Objsc/CFviBlobFilterRange.xml' path='Manual/Method[@name="Dispose"]/*' />

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On dispose, _Destructor runs first, and the finally still calls base.Dispose(true)
			// if it throws; the finalizer path skips _Destructor.
			if(disposing){
				try {
					_Destructor();
				}finally {
					base.Dispose(true);
				}
			}else{
				base.Dispose(false);
			}
		}
 	}
}
