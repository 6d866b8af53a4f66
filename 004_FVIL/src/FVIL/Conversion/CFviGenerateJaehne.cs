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
public partial class CFviGenerateJaehne : CFviConversion
{
	// Constants
	///<summary>The number of source images that this class requires. </summary>
	public const int SrcImageCount = 0;
	///<summary>The number of destination image that this class requires. </summary>
	public const int DstImageCount = 1;
	/// <summary>
	/// Sets the image slots to no source image and one destination image for the generated Jaehne
	/// pattern.
	/// </summary>
	internal void _Constructor()
	{
		ResizeSrcImages(SrcImageCount);
		ResizeDstImages(DstImageCount);
	}
	/// <summary>
	/// Valid only while Body holds a live native Jaehne object.
	/// </summary>
	internal unsafe FVCL.Conversion.CFvGenerateJaehne* _fvcl()
	{
		return(FVCL.Conversion.CFvGenerateJaehne*)Body.ToPointer();
	}
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviGenerateJaehne(IntPtr body):base(body)
	{
		// On failure the native body is freed and the base disposed before the exception leaves
		// the constructor.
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
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	protected override void _Deserialize(SerializationInfo info, StreamingContext context)
	{
		base._Deserialize(info, context);
	}
	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// This class adds no fields of its own, so only the base state is serialized.
		base.GetObjectData(info, context);
	}
	public override object Clone()
	{
		// The clone starts empty and takes all of its state from CopyFrom.
		CFviGenerateJaehne newObject = new CFviGenerateJaehne();
		newObject.CopyFrom(this);
		return newObject;
	}
	public override object CopyFrom(object @object)
	{
		if(object.ReferenceEquals(@object, this)){ return this; }
		// The base copy runs before the cast below. If the source has the wrong type, base state
		// has already been overwritten when the cast throws.
		base.CopyFrom(@object);
		CFviGenerateJaehne tSrc = (CFviGenerateJaehne)@object;
		return this;
	}
	public static bool operator==(CFviGenerateJaehne ope1, CFviGenerateJaehne ope2) {
		if(ReferenceEquals(ope1, null)){ return ReferenceEquals(ope2, null); }
		return ope1.Equals(ope2);
	}

	public static bool operator!=(CFviGenerateJaehne ope1, CFviGenerateJaehne ope2)
	{
		return !(ope1==ope2);
	}
	public override bool Equals(object @object) {
		// Equality depends only on a matching runtime type and the base comparison, because there
		// are no fields of its own.
		if(!GetType().IsInstanceOfType(@object)) { return false; }
		try {
			CFviGenerateJaehne t = (CFviGenerateJaehne)@object; 
			return base.Equals(@object);
		} catch {
			return false;
		}
	}

	/// <summary>
	/// The constant hash keeps Equals and GetHashCode consistent, at the cost of putting all
	/// instances in one hash bucket.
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
			// The native error code is preserved and the location text is replaced.
			throw new CFviException(e.ErrorCode, "FVIL::Conversion::CFviGenerateJaehne::Execute");
		}
	}
	/// <summary>
	/// This function returns whether or not the parameter of CFviGenerateJaehne class instance has a valid value.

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
			// All base validation failures are collapsed into code 21.
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviGenerateJaehne::Validate");			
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
			throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Conversion::CFviGenerateJaehne::Validate");
		}
	}
	/// <summary>
	/// This function checks whether the source image can be used for Jaehne pattern generation.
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
		// Uses the Jaehne check exported by ChessboardFcn, not the chessboard check.
		return ChessboardFcn.Jaehne_CheckValidity(src._fvcl());
	}

	///<summary>Sets the result image of generate Jaehne pattern</summary>
	[ReadOnly(true)]
	[Browsable(false)]
	[XmlIgnore]
	public virtual CFviImage Image
	{
		// Maps to the single destination image slot, index 0.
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
