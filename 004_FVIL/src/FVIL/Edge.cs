/*
 * Wraps three native edge-detection objects (a pair-edge scanner, a radial scanner and a 2D edge
 * filter) so that .NET code can set their parameters, run them and copy, compare, serialize and
 * dispose them. Each wrapper keeps a native handle in Body and casts it to the matching native
 * type on every property access. Nothing is cached on the managed side, apart from Edge2D's Param
 * and Result. Setters forward to native setters and raise INVALID_PARAMETER when the native call
 * returns false. Execute and Validate defer to the base class and rethrow its errors with this
 * class's location string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using FVIL.Data;
using BorderMode = FVIL.Filter.BorderMode;
namespace FVIL
{
	namespace Edge
	{
		[Serializable]
		public partial class CFviPairEdge: CFviEdge
		{
			/// <summary>
			/// Asks the native layer whether src is usable as input for a pair-edge search; the int
			/// status is passed back unchanged.
			/// </summary>
			unsafe public static int CheckValidity(CFviImage src){ return Module1.CFvPairEdge_CheckValidity(src._fvcl()); }
			[CFviDescription( "P:FVIL.Edge.CFviPairEdge.Position" ), 
			Category( "Parameter" )]
			virtual unsafe public CFviPoint Position
			{
				// Reads the point through the native pointer and copies its X and Y into a new
				// CFviPoint, so changing the returned object does not move the native position.
				get
				{
					FVCL.Data.CFvPoint* _result;
					CFviPoint returnPosition;
					_result = Module1.CFvPairEdge_GetPosition((FVCL.Edge.CFvPairEdge*) Body.ToPointer());
					returnPosition = new CFviPoint(_result->X, _result->Y);
					return returnPosition;
				}
				// Only the coordinates are sent, and unlike the other setters the native result is
				// not checked, so no exception comes from here.
				set{ Module1.CFvPairEdge_SetPosition((FVCL.Edge.CFvPairEdge*) Body.ToPointer(), value.X, value.Y); }
			}
			[Category( "Parameter" ), 
			CFviDescription( "P:FVIL.Edge.CFviPairEdge.Angle" )]
			virtual unsafe public CFviAngle Angle
			{
				get
				{
					CFviAngle returnAngle;
					FVCL.Data.CFvAngle* _result;
					_result = Module1.CFvPairEdge_GetAngle((FVCL.Edge.CFvPairEdge*) Body.ToPointer());
					// AngleGetValue pulls the numeric value out of the native angle; the setter
					// below sends value.Radian, so the native side stores the angle in radians.
					returnAngle = new CFviAngle(NativeMethods.AngleGetValue(_result));
					return returnAngle;
				}
				set{ Module1.CFvPairEdge_SetAngle((FVCL.Edge.CFvPairEdge*) Body.ToPointer(), value.Radian); }
			}
			[CFviDescription( "P:FVIL.Edge.CFviPairEdge.Width" ), 
			Category( "Parameter" )]
			virtual unsafe public int Width
			{
				get{ return Module1.CFvPairEdge_GetWidth((FVCL.Edge.CFvPairEdge*) Body.ToPointer()); }
				// The native setter decides which widths are valid; a false return becomes a
				// CFviException carrying this property's path.
				set{ if(!Module1.CFvPairEdge_SetWidth((FVCL.Edge.CFvPairEdge*) Body.ToPointer(), value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviPairEdge::Width::set" ); } }
			}
			[CFviDescription( "P:FVIL.Edge.CFviPairEdge.Threshold" ), 
			Category( "Parameter" )]
			virtual unsafe public int Threshold
			{
				get{ return Module1.CFvPairEdge_GetThreshold((FVCL.Edge.CFvPairEdge*) Body.ToPointer()); }
				set{ if(!Module1.CFvPairEdge_SetThreshold((FVCL.Edge.CFvPairEdge*) Body.ToPointer(), value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviPairEdge::Threshold::set" ); } }
			}
			[Category( "Parameter" ), 
			CFviDescription( "P:FVIL.Edge.CFviPairEdge.Color" )]
			virtual unsafe public ObjectColor Color
			{
				// The native int is cast straight to ObjectColor; the setter sends the enum's int
				// value back, so both sides must use the same numbering.
				get{ return (ObjectColor) Module1.CFvPairEdge_GetColor((FVCL.Edge.CFvPairEdge*) Body.ToPointer()); }
				set{ if(!Module1.CFvPairEdge_SetColor((FVCL.Edge.CFvPairEdge*) Body.ToPointer(), (int)value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviPairEdge::Color::set" ); } }
			}
			public const int SrcImageCount = 1;
			public const int DstImageCount = 0;
			/// <summary>
			/// Sizes the image lists to one source and no destination slots, the same work the
			/// IntPtr constructor does inline.
			/// </summary>
			unsafe internal void _Constructor()
			{
				ResizeSrcImages(SrcImageCount);
				ResizeDstImages(DstImageCount);
			}
			[EditorBrowsable( EditorBrowsableState.Advanced )]
			public CFviPairEdge(IntPtr body): base(body)
			{
				// _initialized is set only after both resizes finish; if either throws, the
				// finally block disposes the base and its native body before the exception leaves
				// the constructor.
				bool _initialized=false;
				try{
					ResizeSrcImages(SrcImageCount);
					ResizeDstImages(DstImageCount);
					_initialized=true;
				}finally{
					if(!_initialized) base.Dispose(true);
				}
			}
			[SecurityPermission(SecurityAction.Demand,SerializationFormatter=true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// The base class writes its own entries first; each property is then read from the
				// native object and stored under its own name as the key.
				base.GetObjectData(info, context);
				CFviPoint _Position=Position;
				info.AddValue("Position",_Position);
				CFviAngle _Angle=Angle;
				info.AddValue("Angle",_Angle);
				int _Width=Width;
				info.AddValue("Width",_Width);
				int _Threshold=Threshold;
				info.AddValue("Threshold",_Threshold);
				ObjectColor _Color=Color;
				info.AddValue("Color",_Color);
			}
			
			unsafe void _Dispose()
			{
				// Result is cleared only while a native body still exists and a result object is
				// present; a null Result or zero handle skips the clear.
				if(Body!=IntPtr.Zero && Result!=null)
				{
					Result.Clear();
				}
			}
			
			public override object Clone()
			{
				// Builds a fresh instance and copies every parameter into it through the property
				// setters, so the copy gets its own native object.
				CFviPairEdge clone=new CFviPairEdge();
				clone.CopyFrom(this);
				return clone;
			}
			public override object CopyFrom(object _object)
			{
				// Copying onto itself returns at once. A source of another type makes the cast
				// below throw InvalidCastException after the base has already copied.
				if((object)this==_object) return(CFviPairEdge)_object;
				base.CopyFrom(_object);
				CFviPairEdge _wk = (CFviPairEdge)_object;
				CFviPoint _Position=_wk.Position;
				// Each assignment goes through a native setter that may throw; a rejected value
				// stops the copy partway, leaving earlier properties copied and later ones
				// unchanged.
				Position=_Position;
				CFviAngle _Angle=_wk.Angle;
				Angle=_Angle;
				int _Width=_wk.Width;
				Width=_Width;
				int _Threshold=_wk.Threshold;
				Threshold=_Threshold;
				ObjectColor _Color=_wk.Color;
				Color=_Color;
				return this;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool Equals(object _object)
			{
				// IsInstanceOfType also accepts null and subclasses: null gives false, while a
				// subclass instance passes, so a.Equals(b) and b.Equals(a) can differ across
				// types.
				if(!GetType().IsInstanceOfType(_object)) return(false);
				try{
					CFviPairEdge _wk = (CFviPairEdge)_object;
					CFviPoint _Position=_wk.Position;
					// Properties are compared in declaration order and the first mismatch returns
					// false; the base comparison runs only when every property here matches.
					if(Position!=_Position) return(false);
					CFviAngle _Angle=_wk.Angle;
					if(Angle!=_Angle) return(false);
					if(Width!=_wk.Width) return(false);
					if(Threshold!=_wk.Threshold) return(false);
					if(Color!=_wk.Color) return(false);
					return base.Equals( _object );
				}
				catch(Exception)
				{
					// Any failure while reading the other object's properties, such as a native
					// access error, is reported as not equal rather than thrown.
					return(false);
				}
			}
			public override int GetHashCode()
			{
				// Every instance hashes to 0, which keeps hash codes consistent with the
				// property-based Equals whatever the native state is.
				return 0;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator==(CFviPairEdge ope1, CFviPairEdge ope2)
			{
				// Two nulls are equal, and a null left side against an object is not. With a
				// non-null left side, Equals handles a null right side by returning false.
				if((object)ope1==null) return (object)ope2==null;
				return ope1.Equals(ope2);
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator!=(CFviPairEdge ope1, CFviPairEdge ope2)
			{
				return !(ope1 == ope2);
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
			public override void Execute()
			{
				try
				{
					// The base runs the native search; a CFviException keeps its error code but
					// gets this class's location string.
					base.Execute();
				}
				catch(CFviException e)
				{
					throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviPairEdge::Execute");
				}
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool IsValid()
			{
				return base.IsValid();
			}
			public override void Validate( int option )
			{
				try
				{
					// Any CFviException from the base is replaced by NOT_SUPPORTED, so the caller
					// loses the base's own error code; Edge2D keeps it instead.
					base.Validate( option );
				}
				catch(CFviException)
				{
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviPairEdge::Validate");
				}
			}
			public override void Validate()
			{
				try
				{
					base.Validate();
				}
				catch(CFviException)
				{
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviPairEdge::Validate");
				}
			}
			/// <summary>
			/// Reinterprets the handle as a native pair-edge pointer with no type or null check, so
			/// it is only meaningful while Body holds a live object of that type.
			/// </summary>
			unsafe internal FVCL.Edge.CFvPairEdge* _fvcl(){ return (FVCL.Edge.CFvPairEdge*) Body.ToPointer();}
			
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool _disposing)
			{
				// On explicit disposal the managed Result is cleared first. The finally block
				// makes sure the base still frees the native body even if that clear throws.
				if(_disposing)
				{
					try{
					_Dispose();
					}
					finally
					{
						base.Dispose( _disposing);
					}
				}
				else
				{
					// During finalization the Result object may already be finalized, so only the
					// base cleanup runs.
					base.Dispose( _disposing);
				}
			}
		}
		
		[Serializable]
		public partial class CFviRadialEdge: CFviEdge
		{
			/// <summary>
			/// Same validity query as the pair edge but against the radial search; the native
			/// status code is returned without interpretation.
			/// </summary>
			unsafe public static int CheckValidity(CFviImage src){ return Module1.CFvRadialEdge_CheckValidity(src._fvcl()); }
			[Category( "Parameter" ), 
			CFviDescription( "P:FVIL.Edge.CFviRadialEdge.Radial" )]
			virtual unsafe public CFviCircle Radial{ get{ return new CFviCircle(Module1.CFvRadialEdge_GetRadial((FVCL.Edge.CFvRadialEdge*) Body.ToPointer())); }
				// The circle is passed as its centre X, Y and Radius; a false native result raises
				// INVALID_PARAMETER and leaves the stored circle up to the native side.
				set{ if(!Module1.CFvRadialEdge_SetRadial((FVCL.Edge.CFvRadialEdge*) Body.ToPointer(), value.X, value.Y, value.Radius)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviRadialEdge::Radial::set" ); } } }
			[Category( "Parameter" ), 
			CFviDescription( "P:FVIL.Edge.CFviRadialEdge.Number" )]
			virtual unsafe public int Number
			{
				get{ return Module1.CFvRadialEdge_GetNumber((FVCL.Edge.CFvRadialEdge*) Body.ToPointer()); }
				set{ if(!Module1.CFvRadialEdge_SetNumber((FVCL.Edge.CFvRadialEdge*) Body.ToPointer(), value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviRadialEdge::Number::set" ); } }
			}
			[Category( "Parameter" ), 
			CFviDescription( "P:FVIL.Edge.CFviRadialEdge.ScanDirection" )]
			virtual unsafe public ScanDirection ScanDirection
			{
				get{ return (ScanDirection) Module1.CFvRadialEdge_GetScanDirection((FVCL.Edge.CFvRadialEdge*) Body.ToPointer()); }
				// The enum goes over as its int value and comes back through a cast, so both sides
				// must agree on the numbering.
				set{ if(!Module1.CFvRadialEdge_SetScanDirection((FVCL.Edge.CFvRadialEdge*) Body.ToPointer(), (int)value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviRadialEdge::ScanDirection::set" ); } }
			}
			[CFviDescription( "P:FVIL.Edge.CFviRadialEdge.Threshold" ), 
			Category( "Parameter" )]
			virtual unsafe public int Threshold
			{
				get{ return Module1.CFvRadialEdge_GetThreshold((FVCL.Edge.CFvRadialEdge*) Body.ToPointer()); }
				set{ if(!Module1.CFvRadialEdge_SetThreshold((FVCL.Edge.CFvRadialEdge*) Body.ToPointer(), value)){ throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviRadialEdge::Threshold::set" ); } }
			}
			public const int SrcImageCount = 1;
			public const int DstImageCount = 0;
			unsafe internal void _Constructor()
			{
				ResizeSrcImages(SrcImageCount);
				ResizeDstImages(DstImageCount);
			}
			[EditorBrowsable( EditorBrowsableState.Advanced )]
			public CFviRadialEdge(IntPtr body): base(body)
			{
				// Same guard as the pair edge: a failure while sizing the image lists disposes the
				// base before the exception propagates.
				bool _initialized=false;
				try{
					ResizeSrcImages(SrcImageCount);
					ResizeDstImages(DstImageCount);
					_initialized=true;
				}finally{
					if(!_initialized) base.Dispose(true);
				}
			}
			[SecurityPermission(SecurityAction.Demand,SerializationFormatter=true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);
				// Radial, Number, ScanDirection and Threshold are each read live from the native
				// object and stored under their property names.
				CFviCircle _Radial=Radial;
				info.AddValue("Radial",_Radial);
				int _Number=Number;
				info.AddValue("Number",_Number);
				ScanDirection _ScanDirection=ScanDirection;
				info.AddValue("ScanDirection",_ScanDirection);
				int _Threshold=Threshold;
				info.AddValue("Threshold",_Threshold);
			}
			
			unsafe void _Dispose()
			{
				if(Body!=IntPtr.Zero && Result!=null)
				{
					Result.Clear();
				}
			}
			
			public override object Clone()
			{
				CFviRadialEdge clone=new CFviRadialEdge();
				clone.CopyFrom(this);
				return clone;
			}
			public override object CopyFrom(object _object)
			{
				// Radial is copied first, then Number, ScanDirection and Threshold; a setter that
				// throws leaves the rest uncopied.
				if((object)this==_object) return(CFviRadialEdge)_object;
				base.CopyFrom(_object);
				CFviRadialEdge _wk = (CFviRadialEdge)_object;
				CFviCircle _Radial=_wk.Radial;
				Radial=_Radial;
				int _Number=_wk.Number;
				Number=_Number;
				ScanDirection _ScanDirection=_wk.ScanDirection;
				ScanDirection=_ScanDirection;
				int _Threshold=_wk.Threshold;
				Threshold=_Threshold;
				return this;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool Equals(object _object)
			{
				// Same one-way type test as the pair edge; a subclass instance can pass here while
				// the reverse call fails.
				if(!GetType().IsInstanceOfType(_object)) return(false);
				try{
					CFviRadialEdge _wk = (CFviRadialEdge)_object;
					CFviCircle _Radial=_wk.Radial;
					if(Radial!=_Radial) return(false);
					if(Number!=_wk.Number) return(false);
					if(ScanDirection!=_wk.ScanDirection) return(false);
					if(Threshold!=_wk.Threshold) return(false);
					return base.Equals( _object );
				}
				catch(Exception)
				{
					return(false);
				}
			}
			public override int GetHashCode()
			{
				return 0;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator==(CFviRadialEdge ope1, CFviRadialEdge ope2)
			{
				if((object)ope1==null) return (object)ope2==null;
				return ope1.Equals(ope2);
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator!=(CFviRadialEdge ope1, CFviRadialEdge ope2)
			{
				return !(ope1 == ope2);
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
			public override void Execute()
			{
				try
				{
					base.Execute();
				}
				catch(CFviException e)
				{
					// Only the location string changes; the error code from the base is kept.
					throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviRadialEdge::Execute");
				}
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool IsValid()
			{
				return base.IsValid();
			}
			public override void Validate( int option )
			{
				try
				{
					base.Validate( option );
				}
				catch(CFviException)
				{
					// As in the pair edge, the base's error code is swapped for NOT_SUPPORTED.
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviRadialEdge::Validate");
				}
			}
			public override void Validate()
			{
				try
				{
					base.Validate();
				}
				catch(CFviException)
				{
					throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviRadialEdge::Validate");
				}
			}
			unsafe internal FVCL.Edge.CFvRadialEdge* _fvcl(){ return (FVCL.Edge.CFvRadialEdge*) Body.ToPointer();}
			
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool _disposing)
			{
				if(_disposing)
				{
					try{
					// Clears Result before the base frees the native body, and does so only on
					// explicit disposal, not during finalization.
					_Dispose();
					}
					finally
					{
						base.Dispose( _disposing);
					}
				}
				else
				{
					base.Dispose( _disposing);
				}
			}
		}
		
		/// <summary>
		/// Gives designers a drop-down of Filter.BorderMode values for Edge2D's BorderMode.
		/// </summary>
		internal class Edge2DBorderModeConverter: EnumConverter
		{
			public Edge2DBorderModeConverter(): base(typeof( BorderMode)){}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Returning false leaves the list open, so a property grid also accepts values
				// typed in that are not offered here.
				return false;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				try
				{
					// Only None and Continuous are offered; other BorderMode members can still be
					// entered by hand because the list is not exclusive.
					BorderMode[] _values= new BorderMode[]{
						BorderMode.None,
						BorderMode.Continuous,
						
					};
					return new TypeConverter.StandardValuesCollection(_values);
				}
				catch(Exception)
				{
					// If building the collection fails, null is returned, which gives the designer
					// no standard values rather than an exception.
					return null;
				}
			}
		}
		
		[Serializable]
		public partial class CFviEdge2D: CFviImageParser
		{
			/// <summary>
			/// Backing field for Result. It is set to null at construction and replaced by
			/// assignment, and explicit disposal clears it when it holds an integer or double edge
			/// result.
			/// </summary>
			protected CFviDataObject m_Result;
			[CFviDescription( "P:FVIL.Edge.CFviEdge2D.Param" ), 
			Category( "IN" ), 
			ReadOnly( true ), 
			XmlIgnore]
			virtual public CFviDataObject Param{ get{ return m_Param; } protected set{ m_Param = value; } }
			[XmlIgnore, 
			Category( "OUT" ), 
			CFviDescription( "P:FVIL.Edge.CFviEdge2D.Result" ), 
			ReadOnly( true )]
			virtual public CFviDataObject Result{ get{ return m_Result; } protected set{ m_Result = value; } }
			public const int SrcImageCount = 1;
			public const int DstImageCount = 1;
			protected CFviDataObject m_Param;
			unsafe internal void _Constructor()
			{
				ResizeSrcImages(SrcImageCount);
				ResizeDstImages(DstImageCount);
				// Both data objects start as null and stay so until a caller or CopyFrom assigns
				// them.
				Result=null;
				Param=null;
			}
			unsafe internal FVCL.Edge.CFvEdge2D* _fvcl(){ return (FVCL.Edge.CFvEdge2D*) Body.ToPointer();}
			[EditorBrowsable( EditorBrowsableState.Advanced )]
			public CFviEdge2D(IntPtr body): base(body)
			{
				bool _initialized=false;
				try{
					// Unlike the other two wrappers, this constructor calls _Constructor, which
					// also resets Param and Result.
					_Constructor();
					_initialized=true;
				}finally{
					if(!_initialized) base.Dispose(true);
				}
			}
			[SecurityPermission(SecurityAction.Demand,SerializationFormatter=true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);
				// SaveMode, MagMode and BorderMode come from the native object; Param and Result
				// are the managed references, stored as they are, null included.
				SaveMode _SaveMode=SaveMode;
				info.AddValue("SaveMode",_SaveMode);
				MagMode _MagMode=MagMode;
				info.AddValue("MagMode",_MagMode);
				BorderMode _BorderMode=BorderMode;
				info.AddValue("BorderMode",_BorderMode);
				CFviDataObject _Param=Param;
				info.AddValue("Param",_Param);
				CFviDataObject _Result=Result;
				info.AddValue("Result",_Result);
			}
			
			unsafe void _Dispose()
			{
				if(Body!=IntPtr.Zero)
				{
					// Only the two known result types are cleared; a null Result or any other type
					// fails both tests and is left alone.
					if(typeof( CFviEdgeResultD64 ).IsInstanceOfType(Result)) ((CFviEdgeResultD64)Result).Clear();
					if(typeof( CFviEdgeResultI32 ).IsInstanceOfType(Result)) ((CFviEdgeResultI32)Result).Clear();
				}
			}
			
			public override object Clone()
			{
				// Makes a new instance and runs CopyFrom on it; note that Param and Result end up
				// as shared references, not copies.
				CFviEdge2D clone=new CFviEdge2D();
				clone.CopyFrom(this);
				return clone;
			}
			public override object CopyFrom(object _object)
			{
				if((object)this==_object) return(CFviEdge2D)_object;
				base.CopyFrom(_object);
				CFviEdge2D _wk = (CFviEdge2D)_object;
				SaveMode _SaveMode=_wk.SaveMode;
				SaveMode=_SaveMode;
				MagMode _MagMode=_wk.MagMode;
				MagMode=_MagMode;
				BorderMode _BorderMode=_wk.BorderMode;
				BorderMode=_BorderMode;
				CFviDataObject _Param=_wk.Param;
				// Plain reference assignment: after the copy both instances point to the same
				// Param and Result objects.
				Param=_Param;
				CFviDataObject _Result=_wk.Result;
				Result=_Result;
				return this;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool Equals(object _object)
			{
				if(!GetType().IsInstanceOfType(_object)) return(false);
				try{
					CFviEdge2D _wk = (CFviEdge2D)_object;
					if(SaveMode!=_wk.SaveMode) return(false);
					if(MagMode!=_wk.MagMode) return(false);
					if(BorderMode!=_wk.BorderMode) return(false);
					// Param and Result are compared with the != operator for CFviDataObject, after
					// the three modes.
					if(Param!=_wk.Param) return(false);
					if(Result!=_wk.Result) return(false);
					return base.Equals( _object );
				}
				catch(Exception)
				{
					return(false);
				}
			}
			public override int GetHashCode()
			{
				return 0;
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator==(CFviEdge2D ope1, CFviEdge2D ope2)
			{
				if((object)ope1==null) return (object)ope2==null;
				return ope1.Equals(ope2);
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public static bool operator!=(CFviEdge2D ope1, CFviEdge2D ope2)
			{
				return !(ope1 == ope2);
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
			public override void Execute()
			{
				try
				{
					base.Execute();
				}
				catch(CFviException e)
				{
					// The base's error code is kept and only the location string is replaced.
					throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviEdge2D::Execute");
				}
			}
			[return:MarshalAs(UnmanagedType.U1)]
			public override bool IsValid()
			{
				return base.IsValid();
			}
			public override void Validate( int option )
			{
				try
				{
					base.Validate( option );
				}
				catch(CFviException e)
				{
					// Unlike the pair and radial wrappers, Edge2D passes the base's error code on
					// unchanged.
					throw new CFviException( e.ErrorCode, "FVIL::Edge::CFviEdge2D::Validate" );
				}
			}
			public override void Validate()
			{
				try
				{
					base.Validate();
				}
				catch(CFviException e)
				{
					throw new CFviException( e.ErrorCode, "FVIL::Edge::CFviEdge2D::Validate" );
				}
			}
			unsafe public static int CheckValidity(CFviImage src)
			{
				// Passes src's handle directly as a native image pointer and returns the native
				// status code unchanged.
				return Module1.CFvEdge2D_CheckValidity((FVCL.Data.CFvImage*) src.Body.ToPointer());
			}
			
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool _disposing)
			{
				if(_disposing)
				{
					try{
					// On explicit disposal the managed result is cleared before the base releases
					// the native body; the finally ensures the base runs even if the clear throws.
					_Dispose();
					}
					finally
					{
						base.Dispose( _disposing);
					}
				}
				else
				{
					base.Dispose( _disposing);
				}
			}
		}
		
	}
}
