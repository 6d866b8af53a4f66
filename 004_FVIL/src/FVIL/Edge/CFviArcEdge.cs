using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Runtime.ExceptionServices;
using FVCL.Edge;
using FVIL.Data;
namespace FVIL.Edge{
[Serializable()]
public partial class CFviArcEdge : CFviEdge
{
	// Constants
	///<summary>The number of source images that this class requires. </summary>
	public const int SrcImageCount = 1;
	///<summary>The number of destination image that this class requires. </summary>
	public const int DstImageCount = 0;
	internal void _Constructor()
	{
		ResizeSrcImages(SrcImageCount);
		ResizeDstImages(DstImageCount);
	}
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviArcEdge(IntPtr body):base(body)
	{
			var success = false;
			try {
				// Does the same work as _Constructor but with literal counts: one source image and
				// no destination image.
				ResizeSrcImages(1);
				ResizeDstImages(0);
				success = true;
			} finally {
				if (!success) {
					base.Dispose(true);
				}
			}
	}
	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		// The angle and point values are passed through locals of their managed types, so the
		// serializer stores those wrapper types.
		CFviPoint point = Center;
		info.AddValue("Center", point);
		info.AddValue("Radius", Radius);
		CFviAngle angle = AngleSt;
		info.AddValue("AngleSt", angle);
		angle = AngleEd;
		info.AddValue("AngleEd", angle);
		info.AddValue("MinThreshold", MinThreshold);
		info.AddValue("DetectMode", DetectMode);
	}
	void ClearResult()
	{
		// The result is cleared only while a native body still exists and a result object is
		// present. This guards against clearing after the body has been released.
		if(!(Body == IntPtr.Zero) && Result != null){
			Result.Clear();
		}
	}
	public override object Clone()
	{
		CFviArcEdge newObject = new CFviArcEdge();
		newObject.CopyFrom(this);
		return newObject;
	}
	public override object CopyFrom(object @object)
	{
		if(object.ReferenceEquals(@object, this)){ return this; }
		// The base copy, which includes the deep-copied result, runs before the arc parameters are
		// copied. A wrong source type throws only after the base state has changed.
		base.CopyFrom(@object);
		CFviArcEdge tSrc = (CFviArcEdge)@object;
		// Each assignment goes through a property setter. A setter rejected by the native side
		// throws code 11 and leaves the remaining parameters uncopied.
		Center = tSrc.Center;
		Radius = tSrc.Radius;
		AngleSt = tSrc.AngleSt;
		AngleEd = tSrc.AngleEd;
		MinThreshold = tSrc.MinThreshold;
		DetectMode = tSrc.DetectMode;
		return this;
	}
	public override bool Equals(object @object) {
		if(!GetType().IsInstanceOfType(@object)) { return false; }
		try {
			CFviArcEdge t = (CFviArcEdge)@object; 
			// Each comparison reads live values from the native objects, so equality reflects the
			// current native state.
			if(Center != t.Center) { return false; }
			if(Radius != t.Radius) { return false; }
			if(AngleSt != t.AngleSt) { return false; }
			if(AngleEd != t.AngleEd) { return false; }
			if(MinThreshold != t.MinThreshold) { return false; }
			if(DetectMode != t.DetectMode) { return false; }
			return base.Equals(@object);
		} catch {
			return false;
		}
	}

	public override int GetHashCode(){ return 0; }

	public static bool operator==(CFviArcEdge ope1, CFviArcEdge ope2) {
		if(ReferenceEquals(ope1, null)){ return ReferenceEquals(ope2, null); }
		return ope1.Equals(ope2);
	}

	public static bool operator!=(CFviArcEdge ope1, CFviArcEdge ope2)
	{
		return !(ope1==ope2);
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

	/// <summary>
	/// This function executes edge point extraction.
	///
	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviImageParser.Execute()">CFviImageParser.Execute()</seealso>

	public override void Execute()
	{
		try {
			base.Execute();	// execute parser.
		} catch(CFviException e) {
			// Keeps the error code and replaces the location text.
			throw new CFviException(e.ErrorCode, "FVIL::Edge::CFviArcEdge::Execute");
		}
	}
	/// <summary>
	/// This function returns whether or not the parameter of 
	/// CFviArcEdge class instance has a valid value.

	///
	/// </summary>
	/// <seealso  cref="CFviImageParser.IsValid">CFviImageParser.IsValid</seealso>
	public override bool IsValid() {
		return base.IsValid();
	}
	
	/// <summary> 
	/// This function is a virtual function which
	/// validates the independent parameters values with each derived class.

	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviImageParser.Validate(int)">CFviImageParser.Validate(int)</seealso>

	public override void Validate(int option)
	{
		try {
			base.Validate(option);
		} catch(CFviException) {
			// Every base validation failure is reported as code 21.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviArcEdge::Validate");			
		}
	}

	/// <summary>
	/// This function is a virtual function which validates
	/// parameters inherent in the each derived class. 

	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviImageParser.Validate()">CFviImageParser.Validate()</seealso>

	public override void Validate() {
		try {
			base.Validate();
		} catch(CFviException) {
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Edge::CFviArcEdge::Validate");
		}
	}

	/// <summary>
	/// This function is used to check whether the source image can be used for ArcEdge detection.
	///
	/// </summary><param name="src">source image.
	/// 
	/// 8-bit or 16-bit 1ch image.
	/// </param><returns>FV_NOERROR (no error)

	///FV_INVALIDIMAGETYPE (not processible image type or channel type )
	///FV_INSUFFICIENTIMAGEWIDTH (image width too small)

	///FV_INSUFFICIENTIMAGEHEIGHT (image height too small)</returns>
	public static unsafe int CheckValidity(CFviImage src) {
		// A static check on the image alone. The return value is the native status code.
		return EdgeFcn.CheckValidity(src._fvcl());
	}

	/// <summary> Sets the center coordinates. </summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.Center")]
	public virtual unsafe CFviPoint Center{
		get{
			unsafe{
				FVCL.Data.CFvPoint* p = EdgeFcn.Arc_GetCenter((FVCL.Edge.CFvArcEdge*)Body.ToPointer());
				// Reads the coordinates as the third and fourth doubles of the native point
				// structure. This depends on that structure's memory layout; for example, offsets
				// 2 and 3 give X and Y.
				return new CFviPoint(*((double*)p + 2), *((double*)p + 3));
			}
		}
		set{ SetCenter(value); }
	}

	///<summary>Sets the radius. </summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.Radius")]
	public virtual double Radius
	{
		get
		{
			unsafe{
				return EdgeFcn.Arc_GetRadius((FVCL.Edge.CFvArcEdge*)Body.ToPointer());
			}
		}
		set
		{
			bool ret;
			unsafe{
				ret = EdgeFcn.Arc_SetRadius((FVCL.Edge.CFvArcEdge*)Body.ToPointer(), value);
			}
			// A false return from the native setter means the value was refused, and it is
			// reported as code 11.
			if(ret != false) { return; }
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviArcEdge::Radius::set");
		}
	}

	/// <summary> Sets the starting angle. </summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.AngleSt")]
	public unsafe virtual CFviAngle AngleSt
	{
		get
		{
			unsafe
			{
				FVCL.Data.CFvAngle* a;
				a = EdgeFcn.Arc_GetStartAngle((FVCL.Edge.CFvArcEdge*)Body.ToPointer()); 
				// Copies the native angle value into a new managed object, so later changes to the
				// returned angle do not affect the native parameter.
				return new CFviAngle(a->CFvAngle_value);
			}
		}
		set { SetAngleSt(value); }
	}

	/// <summary> Sets the ending angle. </summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.AngleEd")]
	public unsafe virtual CFviAngle AngleEd
	{
		get
		{
			unsafe
			{
				FVCL.Data.CFvAngle* a;
				a = EdgeFcn.Arc_GetEndAngle((FVCL.Edge.CFvArcEdge*)Body.ToPointer()); 
				return new CFviAngle(a->CFvAngle_value);
			}
		}
		set { SetAngleEd(value); }
	}

	/// <summary> Sets the minimum threshold.</summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.MinThreshold")]
	public virtual int MinThreshold
	{
		get
		{
			unsafe{
				return EdgeFcn.Arc_GetMinThreshold((FVCL.Edge.CFvArcEdge*)Body.ToPointer());
			}
		}
		set
		{
			bool ret;
			unsafe{
				ret = EdgeFcn.Arc_SetMinThreshold((FVCL.Edge.CFvArcEdge*)Body.ToPointer(), value);
			}
			if(ret != false) { return; }
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviArcEdge::MinThreshold::set");
		}
	}

	/// <summary> Sets the detection method.</summary>
	[Category("Parameter")]
	[CFviDescription("P:FVIL.Edge.CFviArcEdge.DetectMode")]
	public virtual DetectMode DetectMode
	{
		get
		{
			unsafe{
				// The native integer is cast straight to the enum without a range check.
				return (DetectMode)EdgeFcn.Arc_GetDetectMode((FVCL.Edge.CFvArcEdge*)Body.ToPointer());
			}
		}
		set
		{
			bool ret;
			unsafe{
				// Passes the enum's underlying integer to the native setter.
				ret = EdgeFcn.Arc_SetDetectMode((FVCL.Edge.CFvArcEdge*)Body.ToPointer(), (int)value);
			}
			if(ret != false) { return; }
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Edge::CFviArcEdge::DetectMode::set");
		}
	}
	internal unsafe FVCL.Edge.CFvArcEdge* _fvcl()
	{
		return(FVCL.Edge.CFvArcEdge*)Body.ToPointer();
	}
	
	[HandleProcessCorruptedStateExceptions]protected override void Dispose(bool disposing)	{
		if(disposing) {
			try {
				// Clears the result before the base releases the body, because ClearResult checks
				// Body and does nothing once it is zero.
				ClearResult();
			} finally {
				base.Dispose(true);
			}
		} else {
			base.Dispose(false);
		}
	}
}
}
