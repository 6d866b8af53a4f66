/*
 * Provides the abstract base for data objects that wrap a native object reached through Body, and
 * a property-grid converter for CFviAngle. Subclasses supply GetDataID and Clone and extend
 * CopyFrom. The base supplies the self and null guards, an equality pattern in which == forwards
 * to the virtual Equals, and disposal that forwards to the base class. The converter shows an
 * angle as its Degree text and parses text back into a CFviAngle.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace FVIL.Data {
	[Serializable]
	public abstract class CFviDataObject
		: CFviObject ,
		  ICloneable ,
		  IFviCopyable ,
		  IFviDataObject
	{
		public abstract int GetDataID();
		public abstract object Clone();

		protected override void _Deserialize( SerializationInfo info , StreamingContext context )
		{
			base._Deserialize( info , context );
		}
		[SecurityPermission( SecurityAction.Demand, SerializationFormatter=true ) ]
		public override void GetObjectData( SerializationInfo info , StreamingContext context )
		{
			base.GetObjectData( info , context );
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviDataObject( IntPtr body ) : base( body )
		{
		}

		/// <summary>
		/// Only the guards live here: the same instance returns itself, null throws CFviException,
		/// and anything else returns this without copying anything, leaving field copies to
		/// overrides.
		/// </summary>
		public virtual object CopyFrom( object @object )
		{
			if( object.ReferenceEquals( @object , this ) )
			{
				return this;
			}
			if( object.ReferenceEquals( @object , null ) )
			{
				throw new CFviException( CFviExceptionCode._THE_PARAMETER_IS_INVALID , "FVIL::Data::CFviDataObject::CopyFrom" , "object is null" );
			}
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator==( CFviDataObject ope1 , CFviDataObject ope2 )
		{
			// Two nulls compare equal and a null on the left alone compares unequal; otherwise the
			// left operand's virtual Equals decides.
			if( object.ReferenceEquals( ope1 , null ) )
			{
				return object.ReferenceEquals( ope2 , null );
			}
			else
			{
				return ope1.Equals( ope2 );
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator!=( CFviDataObject ope1 , CFviDataObject ope2 )
		{
			return !(ope1 == ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals( object @object )
		{
			// The check passes when the argument is this object's runtime type or derives from it,
			// and it fails for null.
			if( ! GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}
			if( object.ReferenceEquals( @object , null ) )
			{
				return false;
			}
			// Any exception thrown while comparing is swallowed and reported as inequality.
			try
			{
				return base.Equals( @object );
			}
			catch( Exception )
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// Every instance returns the same hash, so hash-based collections fall back entirely
			// on Equals.
			return 0;
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void SaveToBody()
		{
		}
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void LoadFromBody()
		{
		}

		#region _fvcl method
		internal unsafe FVCL.CFvDataObject* _fvcl()
		{
			unsafe
			{
				// Reinterprets the native handle as the native object type, with no check on
				// Body's value.
				return (FVCL.CFvDataObject*)Body.ToPointer();
			}
		}
		#endregion

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if( disposing )
			{
				try
				{
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
	}

	class CFviAngleConverter
		: ExpandableObjectConverter
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo( ITypeDescriptorContext context , Type destinationType )
		{
			if( destinationType == typeof(CFviAngle) )
			{
				return true;
			}
			return base.CanConvertTo( context , destinationType );
		}
		public override object ConvertTo( ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value , Type destinationType )
		{
			// Only CFviAngle to string is handled here, as the result of Degree's ToString();
			// other pairs go to ExpandableObjectConverter.
			if( destinationType == typeof(string) && value.GetType() == typeof(CFviAngle) )
			{
				CFviAngle angle = (CFviAngle)value;
				return angle.Degree.ToString();
			}
			return base.ConvertTo( context , culture , value , destinationType );
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom( ITypeDescriptorContext context , Type sourceType )
		{
			if( sourceType == typeof(string) )
			{
				return true;
			}
			return base.CanConvertFrom( context , sourceType );
		}
		public override object ConvertFrom( ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value )
		{
			if( value.GetType() == typeof(string) )
			{
				// A count of 1 makes Split return the whole string as its single element, so "45"
				// gives items[0] = "45" and a CFviAngle of 45.0. double.Parse uses the current
				// thread culture, not the culture argument, and throws FormatException on text it
				// cannot read.
				string[] items = value.ToString().Split( new char[] { ',' } , 1 );
				return new CFviAngle( double.Parse( items[0] ) );
			}
			return base.ConvertFrom( context , culture , value );
		}
	}
}
