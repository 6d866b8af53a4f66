using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Runtime.ExceptionServices;
using FVCL.Conversion;
using FVIL.Data;
namespace FVIL.Conversion{
[Serializable()]
public partial class CFviGenerateChessboard : CFviConversion
{
	// Constants
	///<summary>The number of source images that this class requires. </summary>
	public const int SrcImageCount = 0;
	///<summary>The number of destination image that this class requires. </summary>
	public const int DstImageCount = 1;
	/// <summary>
	/// Sets the image slots to what this operation needs: no source image and one destination
	/// image, which receives the generated pattern.
	/// </summary>
	internal void _Constructor()
	{
		ResizeSrcImages(SrcImageCount);
		ResizeDstImages(DstImageCount);
	}
	/// <summary>
	/// Reinterprets the native body handle as the chessboard object. This is only valid while Body
	/// points at a live native object of that type.
	/// </summary>
	internal unsafe FVCL.Conversion.CFvGenerateChessboard* _fvcl()
	{
		return(FVCL.Conversion.CFvGenerateChessboard*)Body.ToPointer();
	}
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviGenerateChessboard(IntPtr body):base(body)
	{
		// If _Constructor throws, the native body is freed and the exception is rethrown. Because
		// success stays false, the finally block then disposes the base as well, so a half-built
		// wrapper never escapes.
		var success = false;
		try {
			try {
				_Constructor();
			} catch {
				_free_body();
				throw;
			}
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
		// Only the four step and shift values are added here. The base call before them writes the
		// shared conversion state.
		info.AddValue("StepX", StepX);
		info.AddValue("StepY", StepY);
		info.AddValue("ShiftX", ShiftX);
		info.AddValue("ShiftY", ShiftY);
	}
	public override object Clone()
	{
		// The clone is built empty and then filled through CopyFrom, so every field copied there
		// also reaches the clone.
		CFviGenerateChessboard newObject = new CFviGenerateChessboard();
		newObject.CopyFrom(this);
		return newObject;
	}
	public override object CopyFrom(object @object)
	{
		// Copying onto itself returns at once, so the base copy never reads from an object it is
		// overwriting.
		if(object.ReferenceEquals(@object, this)){ return this; }
		// Throws InvalidCastException when the source is not a CFviGenerateChessboard, and does so
		// before any field is changed.
		CFviGenerateChessboard tSrc = (CFviGenerateChessboard)@object;
		base.CopyFrom(tSrc);
		StepX = tSrc.StepX;
		StepY = tSrc.StepY;
		ShiftX = tSrc.ShiftX;
		ShiftY = tSrc.ShiftY;
		return this;
	}
	public static bool operator==(CFviGenerateChessboard ope1, CFviGenerateChessboard ope2) {
		// Two null references compare equal, while null against an instance compares unequal.
		// Equals is never called on null.
		if(ReferenceEquals(ope1, null)){ return ReferenceEquals(ope2, null); }
		return ope1.Equals(ope2);
	}

	public static bool operator!=(CFviGenerateChessboard ope1, CFviGenerateChessboard ope2)
	{
		return !(ope1==ope2);
	}
	public override bool Equals(object @object) {
		// The type test is against this object's runtime type, so a base instance compared to a
		// derived one can give a different answer in each direction.
		if(!GetType().IsInstanceOfType(@object)) { return false; }
		try {
			CFviGenerateChessboard t = (CFviGenerateChessboard)@object; 
			if(StepX != t.StepX) { return false; }
			if(StepY != t.StepY) { return false; }
			if(ShiftX != t.ShiftX) { return false; }
			if(ShiftY != t.ShiftY) { return false; }
			return base.Equals(@object);
		} catch {
			return false;
		}
	}

	/// <summary>
	/// Returns a constant, which stays consistent with the value-based Equals while the parameters
	/// change. As a result every instance lands in the same hash bucket.
	/// </summary>
	public override int GetHashCode(){ return 0; }
	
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
	/// This function executes the conversion.
	///
	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviConversion.Execute">CFviConversion.Execute</seealso>

	public override void Execute()
	{
		try {
			base.Execute();	// execute conversion.
		} catch(CFviException e) {
			// The error code is kept and only the location text is replaced with this class's
			// name.
			throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviGenerateChessboard::Execute");
		}
	}
	/// <summary>
	/// This function returns whether or not the parameter of CFviGenerateChessboard class instance has a valid value.

	/// </summary>
	/// <seealso  cref="CFviConversion.IsValid">CFviConversion.IsValid</seealso>
	public override bool IsValid() {
		return base.IsValid();
	}
	/// <summary> 
	/// This function is virtual which validate the independent paramter values of each derived class.
	///
	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviConversion.Validate(int)">CFviConversion.Validate(int)</seealso>
	public override void Validate(int option) {
		try {
			base.Validate(option);
		} catch(CFviException) {
			// Every validation failure from the base is reported as code 21, whatever its original
			// code was.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviGenerateChessboard::Validate");			
		}
	}
	/// <summary>
	/// This function is a virtual function which validates parameters inherent in the each derived class.

	///
	/// </summary><exception cref="CFviException">If an error occurred, the error code is thrown.</exception>
	/// <seealso  cref="CFviConversion.Validate()">CFviConversion.Validate()</seealso>
	public override void Validate() {
		try {
			base.Validate();
		} catch(CFviException) {
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviGenerateChessboard::Validate");
		}
	}
	/// <summary>
	/// This function checks whether the source image can be used for chessboard generation.
	///
	/// </summary><param name="src">source image.
	/// </param><returns>FV_NOERROR (No error)
	///
	///FV_INVALIDIMAGETYPE (processible image or channel type )

	///
	///FV_INSUFFICIENTIMAGEWIDTH (image width too small)
	///
	///FV_INSUFFICIENTIMAGEHEIGHT (image height too small)</returns>
	public static unsafe int CheckValidity(CFviImage src)
	{
		// Static check that does not depend on any instance. The result is the native status code,
		// not an exception.
		return ChessboardFcn.CheckValidity(src._fvcl());
	}

	///<summary>Sets the result image of generate chessboard</summary>
	[XmlIgnore]
	[ReadOnly(true)]
	[Browsable(false)]
	public virtual CFviImage Image
	{
		// Reads and writes slot 0 of the destination images, which _Constructor sized to one
		// entry.
		get{ return(DstImages[0]); }
		set{ DstImages[0] = value; }
	}

	[HandleProcessCorruptedStateExceptions]protected override void Dispose(bool disposing)	{
		if(disposing) {
			try {
			} finally {
				base.Dispose(true);
			}
		} else {
			base.Dispose(false);
		}
	}
}
}
