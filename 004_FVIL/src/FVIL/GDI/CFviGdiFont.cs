/*
 * Maps GDI font settings and A-scope drawing parameters between managed code and serialized forms.
 * CFviGdiFont declares no managed fields here: every property reads or writes a field of the
 * native CFvGdiFontW struct behind Body, and copying, equality and binary serialization walk the
 * same property list. CFviDrawAscopeParam is purely managed, holding three pens plus text font and
 * colour settings. Its pens are created once in _Constructor, and later assignments copy into
 * those instances. It serializes through both ISerializable and IXmlSerializable, using the
 * property names as keys and element names in one fixed order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using FVCL.GDI;

namespace FVIL.GDI {
	[Serializable]
	public partial class CFviGdiFont
		: CFviGdiObject ,
		  ISerializable ,
		  System.Xml.Serialization.IXmlSerializable
	{
		internal void _Constructor()
		{
		}
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviGdiFont( IntPtr body ) : base( body )
		{
		}

		[SecurityPermission( SecurityAction.Demand, SerializationFormatter=true ) ]
		public override void GetObjectData( SerializationInfo info , StreamingContext context )
		{
			// Base state is written first; the keys that follow are the property names as they
			// stand, including Escapment.
			base.GetObjectData( info , context );
			info.AddValue( "Height" , Height );
			info.AddValue( "Width" , Width );
			info.AddValue( "Escapment" , Escapment );
			info.AddValue( "Orientation" , Orientation );
			info.AddValue( "Weight" , Weight );
			info.AddValue( "Italic" , Italic );
			info.AddValue( "Underline" , Underline );
			info.AddValue( "StrikeOut" , StrikeOut );
			info.AddValue( "Charset" , Charset );
			info.AddValue( "OutPrecision" , OutPrecision );
			info.AddValue( "ClipPrecision" , ClipPrecision );
			info.AddValue( "Quality" , Quality );
			info.AddValue( "PitchAndFamily" , PitchAndFamily );
			info.AddValue( "FaceName" , FaceName );
		}

		public override object Clone()
		{
			// The clone is built with the parameterless constructor and then filled through
			// CopyFrom's property assignments.
			CFviGdiFont clone = new CFviGdiFont(  );
			clone.CopyFrom( this );
			return clone;
		}
		public override object CopyFrom( object @object )
		{
			if( object.ReferenceEquals( @object , this ) )
			{
				return this;
			}
			if( object.ReferenceEquals( @object , null ) )
			{
				throw new CFviException( CFviExceptionCode._THE_PARAMETER_IS_INVALID , "FVIL::GDI::CFviGdiFont::CopyFrom" );
			}
			// Base state is copied before the font fields. The cast that follows throws
			// InvalidCastException when the argument is not a CFviGdiFont.
			base.CopyFrom( @object );
			CFviGdiFont obj = (CFviGdiFont) @object;
			// Size is not copied on its own because it is made of Width and Height, which are both
			// copied here.
			Height = obj.Height;
			Width = obj.Width;
			Escapment = obj.Escapment;
			Orientation = obj.Orientation;
			Weight = obj.Weight;
			Italic = obj.Italic;
			Underline = obj.Underline;
			StrikeOut = obj.StrikeOut;
			Charset = obj.Charset;
			OutPrecision = obj.OutPrecision;
			ClipPrecision = obj.ClipPrecision;
			Quality = obj.Quality;
			PitchAndFamily = obj.PitchAndFamily;
			// string.Copy hands the setter a distinct string instance with the same text.
			FaceName = string.Copy( obj.FaceName );
			return this;
		}
		public static bool operator==( CFviGdiFont ope1 , CFviGdiFont ope2 )
		{
			if( object.ReferenceEquals( ope1 , null ) )
			{
				return object.ReferenceEquals( ope2 , null );
			}
			else
			{
				return ope1.Equals( ope2 );
			}
		}
		public static bool operator!=( CFviGdiFont ope1 , CFviGdiFont ope2 )
		{
			return !(ope1 == ope2);
		}
		public override bool Equals( object @object )
		{
			// Null and types that are not this runtime type or derived from it fail here. A
			// failure in the cast below is also caught and read as inequality.
			if( ! GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}
			try
			{
				CFviGdiFont o = (CFviGdiFont) @object;
				// Fields are compared in the same order CopyFrom assigns them, and the first
				// difference ends the check; base equality is consulted only after all of them
				// match.
				if( Height != o.Height )
				{
					return false;
				}
				if( Width != o.Width )
				{
					return false;
				}
				if( Escapment != o.Escapment )
				{
					return false;
				}
				if( Orientation != o.Orientation )
				{
					return false;
				}
				if( Weight != o.Weight )
				{
					return false;
				}
				if( Italic != o.Italic )
				{
					return false;
				}
				if( Underline != o.Underline )
				{
					return false;
				}
				if( StrikeOut != o.StrikeOut )
				{
					return false;
				}
				if( Charset != o.Charset )
				{
					return false;
				}
				if( OutPrecision != o.OutPrecision )
				{
					return false;
				}
				if( ClipPrecision != o.ClipPrecision )
				{
					return false;
				}
				if( Quality != o.Quality )
				{
					return false;
				}
				if( PitchAndFamily != o.PitchAndFamily )
				{
					return false;
				}
				// String == compares text, so two fonts whose FaceName getters return separate
				// string instances still match when the characters agree.
				if( FaceName != o.FaceName )
				{
					return false;
				}
				return base.Equals( @object );
			}
			catch( Exception )
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// All fonts share hash 0, so fonts that compare equal always hash alike.
			return 0;
		}

		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Size" )]
		[Category( "Parameter" )]
		public virtual unsafe Size Size
		{
			get
			{
				unsafe
				{
					Size _value;
					// Size has no native field of its own. Each read assembles it from the
					// struct's Width and Height, and the setter writes those two fields, so it
					// always agrees with the Width and Height properties.
					_value = new Size(((CFvGdiFontW*)Body.ToPointer() )->Width , ((CFvGdiFontW*)Body.ToPointer() )->Height );
					return _value;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Width = value.Width;
					((CFvGdiFontW*)Body.ToPointer() )->Height = value.Height;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Height" )]
		[Category( "Parameter" )]
		public virtual unsafe int Height
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->Height;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Height = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Width" )]
		[Category( "Parameter" )]
		public virtual unsafe int Width
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->Width;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Width = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Escapment" )]
		[Category( "Parameter" )]
		public virtual unsafe int Escapment
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->Escapment;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Escapment = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Orientation" )]
		[Category( "Parameter" )]
		public virtual unsafe int Orientation
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->Orientation;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Orientation = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Weight" )]
		[Category( "Parameter" )]
		public virtual unsafe FontWeight Weight
		{
			get
			{
				unsafe
				{
					// The native field is a plain int. The getter casts it to FontWeight and the
					// setter casts it back, so values outside the enum's named members pass
					// through unchanged.
					return (FontWeight)((CFvGdiFontW*)Body.ToPointer() )->Weight;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Weight = (int)value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Italic" )]
		[Category( "Parameter" )]
		public virtual unsafe bool Italic
		{
			get
			{
				unsafe
				{
					// Only a stored value of exactly 1 reads as true. A native 0, or for example
					// 2, reads as false, while the setter only ever writes 1 or 0.
					return((CFvGdiFontW*)Body.ToPointer() )->Italic == 1;
				}
			}
			set
			{
				#pragma warning disable 0162
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Italic = (sbyte)(value == true ? 1 : 0);
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Underline" )]
		[Category( "Parameter" )]
		public virtual unsafe bool Underline
		{
			get
			{
				unsafe
				{
					// Same rule as Italic: only a stored 1 reads as true.
					return((CFvGdiFontW*)Body.ToPointer() )->Underline == 1;
				}
			}
			set
			{
				#pragma warning disable 0162
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Underline = (sbyte)(value == true ? 1 : 0);
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.StrikeOut" )]
		[Category( "Parameter" )]
		public virtual unsafe bool StrikeOut
		{
			get
			{
				unsafe
				{
					// Same rule as Italic: only a stored 1 reads as true.
					return((CFvGdiFontW*)Body.ToPointer() )->StrikeOut == 1;
				}
			}
			set
			{
				#pragma warning disable 0162
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->StrikeOut = (sbyte)(value == true ? 1 : 0);
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Charset" )]
		[Category( "Parameter" )]
		public virtual unsafe Charset Charset
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->Charset;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Charset = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.OutPrecision" )]
		[Category( "Parameter" )]
		public virtual unsafe OutPrecision OutPrecision
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->OutPrecision;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->OutPrecision = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.ClipPrecision" )]
		[Category( "Parameter" )]
		public virtual unsafe ClipPrecision ClipPrecision
		{
			get
			{
				unsafe
				{
					return((CFvGdiFontW*)Body.ToPointer() )->ClipPrecision;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->ClipPrecision = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.Quality" )]
		[Category( "Parameter" )]
		public virtual unsafe FontQuality Quality
		{
			get
			{
				unsafe
				{
					return ((CFvGdiFontW*)Body.ToPointer() )->Quality;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->Quality = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.PitchAndFamily" )]
		[Category( "Parameter" )]
		public virtual unsafe FontPitch PitchAndFamily
		{
			get
			{
				unsafe
				{
					return ((CFvGdiFontW*)Body.ToPointer() )->PitchAndFamily;
				}
			}
			set
			{
				unsafe
				{
					((CFvGdiFontW*)Body.ToPointer() )->PitchAndFamily = value;
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviGdiFont.FaceName" )]
		[Category( "Parameter" )]
		[TypeConverter( typeof(FontNameConverter) )]
		public virtual unsafe string FaceName
		{
			get
			{
				unsafe
				{
					// A new managed string is built from the native buffer on every read, so the
					// caller holds a copy, not native memory. Writes go through
					// Module1.SetFaceName instead.
					return(new string( ( ( CFvGdiFontW* )Body.ToPointer() )->FaceName ));
				}
			}
			set
			{
				unsafe
				{
					Module1.SetFaceName( ( CFvGdiFontW* )Body.ToPointer(), value );
				}
			}
		}

		#region _fvcl method
		internal unsafe CFvGdiFontW* _fvcl()
		{
			unsafe
			{
				// Gives internal callers the raw struct pointer, the same one every property above
				// dereferences.
				return (CFvGdiFontW*)Body.ToPointer();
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
	/// <summary>
	/// Every override defers to SortingConverter, so CFviDrawAscopeParam gets the base converter's
	/// behaviour unchanged.
	/// </summary>
	class CFviDrawAscopeParamConverter
		: SortingConverter
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertTo( ITypeDescriptorContext context , Type destinationType )
		{
			return base.CanConvertTo( context , destinationType );
		}
		public override object ConvertTo( ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value , Type destinationType )
		{
			return base.ConvertTo( context , culture , value , destinationType );
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool CanConvertFrom( ITypeDescriptorContext context , Type sourceType )
		{
			return base.CanConvertFrom( context , sourceType );
		}
		public override object ConvertFrom( ITypeDescriptorContext context , System.Globalization.CultureInfo culture , object value )
		{
			return base.ConvertFrom( context , culture , value );
		}
	}

	[Serializable]
	[TypeConverter( typeof(CFviDrawAscopeParamConverter) )]
	public partial class CFviDrawAscopeParam
		: ICloneable ,
		  ISerializable ,
		  System.Xml.Serialization.IXmlSerializable ,
		  IFviCopyable ,
		  IDisposable
	{
		/// <summary>
		/// The three pen fields are created once in _Constructor and not reassigned afterwards;
		/// their property setters copy into these instances.
		/// </summary>
		protected CFviGdiPen m_CursorPen;

		protected CFviGdiPen m_RulerPen;

		protected CFviGdiPen m_GraphPen;

		protected string m_TextFontName;

		protected int m_TextFontSize;

		protected Color m_TextColor;

		protected Color m_TextBkColor;

		protected BkMode m_TextBkMode;

		internal void _Constructor()
		{
			// Defaults are a solid yellow cursor pen, a dotted cyan ruler pen and a solid green
			// graph pen, each built with 0u as the second argument. Text defaults to red
			// "Terminal" at size 14 on an opaque black background.
			m_CursorPen = new CFviGdiPen( PenStyle.Solid , 0u , Color.Yellow );
			m_RulerPen = new CFviGdiPen( PenStyle.Dot , 0u , Color.Cyan );
			m_GraphPen = new CFviGdiPen( PenStyle.Solid , 0u , Color.Green );
			m_TextFontName = "Terminal";
			m_TextFontSize = 14;
			m_TextColor = Color.Red;
			m_TextBkColor = Color.Black;
			m_TextBkMode = BkMode.Opaque;
		}
		public CFviDrawAscopeParam()
		{
			_Constructor();
		}
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected CFviDrawAscopeParam( SerializationInfo info , StreamingContext context ) :base()
		{
			// _Constructor must run before _Deserialize. The pen setters call CopyFrom on the pen
			// fields, and those fields would otherwise still be null.
			_Constructor();
			_Deserialize( info , context );
		}
		[return: MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement( System.Xml.XmlReader reader )
		{
			// Elements are read with the same names and in the same order that WriteXml writes
			// them. Assignments go through the property setters, so pens are copied into the
			// existing instances and a null font name becomes empty.
			CursorPen = reader.ReadElement<CFviGdiPen>( "CursorPen" );
			RulerPen = reader.ReadElement<CFviGdiPen>( "RulerPen" );
			GraphPen = reader.ReadElement<CFviGdiPen>( "GraphPen" );
			TextFontName = reader.ReadElement<string>( "TextFontName" );
			TextFontSize = reader.ReadElement<int>( "TextFontSize" );
			TextColor = reader.ReadElement<Color>( "TextColor" );
			TextBkColor = reader.ReadElement<Color>( "TextBkColor" );
			TextBkMode = reader.ReadElement<BkMode>( "TextBkMode" );
			return true;
		}

		[SecurityPermission( SecurityAction.Demand, SerializationFormatter=true ) ]
		public virtual void GetObjectData( SerializationInfo info , StreamingContext context )
		{
			// These keys match the element names used by WriteXml and _ReadElement.
			info.AddValue( "CursorPen" , CursorPen );
			info.AddValue( "RulerPen" , RulerPen );
			info.AddValue( "GraphPen" , GraphPen );
			info.AddValue( "TextFontName" , TextFontName );
			info.AddValue( "TextFontSize" , TextFontSize );
			info.AddValue( "TextColor" , TextColor );
			info.AddValue( "TextBkColor" , TextBkColor );
			info.AddValue( "TextBkMode" , TextBkMode );
		}
		public virtual void ReadXml( System.Xml.XmlReader reader )
		{
			// ReadXml consumes the wrapper element around the fields. WriteXml does not emit that
			// wrapper itself, because the XML serializer writes it.
			reader.ReadStartElement();
			_ReadElement( reader );
			reader.ReadEndElement();
		}
		public virtual void WriteXml( System.Xml.XmlWriter writer )
		{
			writer.WriteElement<CFviGdiPen>( "CursorPen" , CursorPen );
			writer.WriteElement<CFviGdiPen>( "RulerPen" , RulerPen );
			writer.WriteElement<CFviGdiPen>( "GraphPen" , GraphPen );
			writer.WriteElement<string>( "TextFontName" , TextFontName );
			writer.WriteElement<int>( "TextFontSize" , TextFontSize );
			writer.WriteElement<Color>( "TextColor" , TextColor );
			writer.WriteElement<Color>( "TextBkColor" , TextBkColor );
			writer.WriteElement<BkMode>( "TextBkMode" , TextBkMode );
		}
		public virtual System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public virtual object Clone()
		{
			// The clone keeps the pen objects created by its own _Constructor. CopyFrom's setters
			// copy the pen contents into them, so clone and source hold different pen instances.
			CFviDrawAscopeParam clone = new CFviDrawAscopeParam(  );
			clone.CopyFrom( this  );
			return clone;
		}
		public virtual object CopyFrom( object @object )
		{
			if( object.ReferenceEquals( @object , this ) )
			{
				return this;
			}
			// There is no null guard here. A null argument passes the cast and fails at
			// obj.CursorPen with NullReferenceException, and an argument of another type throws
			// InvalidCastException.
			CFviDrawAscopeParam obj = (CFviDrawAscopeParam) @object;
			CursorPen = obj.CursorPen;
			RulerPen = obj.RulerPen;
			GraphPen = obj.GraphPen;
			TextFontName = obj.TextFontName;
			TextFontSize = obj.TextFontSize;
			TextColor = obj.TextColor;
			TextBkColor = obj.TextBkColor;
			TextBkMode = obj.TextBkMode;
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals( object @object )
		{
			// Null and unrelated types fail the runtime-type check. Unlike the font, nothing
			// beyond these fields is consulted once they all match.
			if( ! GetType().IsInstanceOfType( @object ) )
			{
				return false;
			}
			try
			{
				CFviDrawAscopeParam o = (CFviDrawAscopeParam) @object;
				if( CursorPen != o.CursorPen )
				{
					return false;
				}
				if( RulerPen != o.RulerPen )
				{
					return false;
				}
				if( GraphPen != o.GraphPen )
				{
					return false;
				}
				if( TextFontName != o.TextFontName )
				{
					return false;
				}
				if( TextFontSize != o.TextFontSize )
				{
					return false;
				}
				// Color equality also compares the colour's name and known-colour state, so
				// Color.Red and Color.FromArgb(255, 0, 0) count as different.
				if( TextColor != o.TextColor )
				{
					return false;
				}
				if( TextBkColor != o.TextBkColor )
				{
					return false;
				}
				if( TextBkMode != o.TextBkMode )
				{
					return false;
				}
				return true;
			}
			catch( Exception )
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			// A constant hash, which stays consistent with the field-wise Equals.
			return 0;
		}
		public static bool operator==( CFviDrawAscopeParam ope1 , CFviDrawAscopeParam ope2 )
		{
			if( object.ReferenceEquals( ope1 , null ) )
			{
				return object.ReferenceEquals( ope2 , null );
			}
			else
			{
				return ope1.Equals( ope2 );
			}
		}
		public static bool operator!=( CFviDrawAscopeParam ope1 , CFviDrawAscopeParam ope2 )
		{
			return !(ope1 == ope2);
		}

		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.CursorPen" )]
		[Category( "Parameter" )]
		public virtual CFviGdiPen CursorPen
		{
			get
			{
				return m_CursorPen;
			}
			set
			{
				// The argument is copied into the existing pen rather than stored, so a reference
				// obtained earlier from the getter still points at the pen this object holds.
				m_CursorPen.CopyFrom( value );
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.RulerPen" )]
		[Category( "Parameter" )]
		public virtual CFviGdiPen RulerPen
		{
			get
			{
				return m_RulerPen;
			}
			set
			{
				m_RulerPen.CopyFrom( value );
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.GraphPen" )]
		[Category( "Parameter" )]
		public virtual CFviGdiPen GraphPen
		{
			get
			{
				return m_GraphPen;
			}
			set
			{
				m_GraphPen.CopyFrom( value );
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.TextFontName" )]
		[Category( "Parameter" )]
		[TypeConverter( typeof(FontNameConverter) )]
		public virtual string TextFontName
		{
			get
			{
				return m_TextFontName;
			}
			set
			{
				// Null is stored as the empty string, so the getter never returns null.
				if( value != null )
				{
					m_TextFontName = value;
				}
				else
				{
					m_TextFontName = "";
				}
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.TextFontSize" )]
		[Category( "Parameter" )]
		public virtual int TextFontSize
		{
			get
			{
				return m_TextFontSize;
			}
			set
			{
				// There is no range check: zero or negative sizes are stored exactly as given.
				m_TextFontSize = value;
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.TextColor" )]
		[Category( "Parameter" )]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Color TextColor
		{
			get
			{
				return m_TextColor;
			}
			set
			{
				m_TextColor = value;
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.TextBkColor" )]
		[Category( "Parameter" )]
		[System.Xml.Serialization.XmlIgnore]
		public virtual Color TextBkColor
		{
			get
			{
				return m_TextBkColor;
			}
			set
			{
				m_TextBkColor = value;
			}
		}
		[CFviDescription( "P:FVIL.GDI.CFviDrawAscopeParam.TextBkMode" )]
		[Category( "Parameter" )]
		public virtual BkMode TextBkMode
		{
			get
			{
				return m_TextBkMode;
			}
			set
			{
				m_TextBkMode = value;
			}
		}
		/// <summary>
		/// An override point for subclasses. The public Dispose calls it with true and then
		/// suppresses finalization.
		/// </summary>
		protected virtual void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
		}
		public void Dispose()
		{
			Dispose( true );
			System.GC.SuppressFinalize( this );
		}
	}

}
