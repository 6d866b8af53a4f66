/*
 * Wraps native blob-analysis objects for managed callers. CFviBlobParam exposes seven parameters
 * that live only in its native object. Each one is read and written through a Module1 function and
 * converted between enum or bool and the native integer types, and a rejected value throws
 * CFviException with INVALID_PARAMETER. CFviBlob derives from CFviImageParser and keeps a managed
 * Result and Param; its SaveToBody pushes Param and the native pointer of Result into its native
 * object, and its Execute and Validate rethrow failures with messages naming this class. Function
 * holds obsolete static forwarders to CFviBlobData methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
namespace FVIL
{
namespace Blob
{
////CFviBlobParam
[Serializable]
public partial class CFviBlobParam : FVIL.Data.CFviDataObject
{
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public CFviBlobParam(IntPtr body):base(body){}
    /// <summary>
    /// Returned by GetDataID to identify the blob parameter type.
    /// </summary>
    public const int DataID = 1102;
    /// <summary>
    /// Reinterprets Body as the native blob parameter type; internal, so only this assembly can use
    /// it, as CFviBlob's SaveToBody does through Param.
    /// </summary>
    internal unsafe FVCL.Blob.CFvBlobParam* _fvcl()
    {
        return (FVCL.Blob.CFvBlobParam*)Body;
    }
    internal void _Constructor()
    {
    }
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Base state comes first, then the seven parameters read live from the native object. The
        // three enum properties are stored as enum values, not as the integers the native side
        // uses.
        base.GetObjectData(info, context);
        info.AddValue("MaxRuns", MaxRuns);
        info.AddValue("MaxBlobs", MaxBlobs);
        info.AddValue("MaxRows", MaxRows);
        info.AddValue("ColorMode", ColorMode);
        info.AddValue("Neighborhood", Neighborhood);
        info.AddValue("PrecalcFeatures", PrecalcFeatures);
        info.AddValue("KeepResultsAfterOverflow", KeepResultsAfterOverflow);
    }
    /// <summary>
    /// Nothing to release, since every parameter is held in the native object.
    /// </summary>
    private unsafe void ReleaseManaged()
    {
    }
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Explicit disposal runs ReleaseManaged and then, even if it throws, base.Dispose(true);
        // finalization calls only base.Dispose(false).
        if (disposing)
        {
            try
            {
                ReleaseManaged();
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
    public override int GetDataID()
    {
        return DataID;
    }
    public override object Clone()
    {
        FVIL.Blob.CFviBlobParam local;
        // A new instance is filled through CopyFrom, so the native setters can reject values while
        // cloning.
        local = new FVIL.Blob.CFviBlobParam();
        local.CopyFrom(this);
        return local;
    }
    public override object CopyFrom(object @object)
    {
        // Copying from itself returns at once rather than rewriting each value onto the same
        // native object.
        if (object.ReferenceEquals(@object, this))
        {
            return this;
        }
        base.CopyFrom(@object);
        {
            FVIL.Blob.CFviBlobParam local;
            // Another type throws InvalidCastException here, after base.CopyFrom has run; a null
            // source fails no later than the read of local.MaxRuns.
            local = ((FVIL.Blob.CFviBlobParam)@object);
            // Each value goes through its public setter in this order, so a rejected value throws
            // with the earlier ones already copied.
            this.MaxRuns = local.MaxRuns;
            this.MaxBlobs = local.MaxBlobs;
            this.MaxRows = local.MaxRows;
            this.ColorMode = local.ColorMode;
            this.Neighborhood = local.Neighborhood;
            this.PrecalcFeatures = local.PrecalcFeatures;
            this.KeepResultsAfterOverflow = local.KeepResultsAfterOverflow;
        }
        return this;
    }
    public static bool operator ==(FVIL.Blob.CFviBlobParam ope1, FVIL.Blob.CFviBlobParam ope2)
    {
        // Null equals only null; otherwise Equals decides, and it returns false for a null ope2.
        if (object.ReferenceEquals(ope1, null))
        {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(FVIL.Blob.CFviBlobParam ope1, FVIL.Blob.CFviBlobParam ope2)
    {
        return !(ope1 == ope2);
    }
    public override bool Equals(object @object)
    {
        // Only an object of this instance's runtime type or a derived type passes; null and other
        // types give false.
        if (!this.GetType().IsInstanceOfType(@object))
        {
            return false;
        }
        try
        {
            FVIL.Blob.CFviBlobParam local;
            local = ((FVIL.Blob.CFviBlobParam)@object);
            if (MaxRuns != local.MaxRuns)
            {
                return false;
            }
            if (MaxBlobs != local.MaxBlobs)
            {
                return false;
            }
            if (MaxRows != local.MaxRows)
            {
                return false;
            }
            // ColorMode and Neighborhood come from casts of native integers, so they match exactly
            // when those integers match.
            if (ColorMode != local.ColorMode)
            {
                return false;
            }
            if (this.Neighborhood != local.Neighborhood)
            {
                return false;
            }
            // PrecalcFeatures is compared as one value, so every flag bit must match.
            if (PrecalcFeatures != local.PrecalcFeatures)
            {
                return false;
            }
            if (KeepResultsAfterOverflow != local.KeepResultsAfterOverflow)
            {
                return false;
            }
            return base.Equals(@object);
        }
        catch (System.Exception)
        {
        }
        // Any exception from a getter or comparison above makes the result false instead of
        // propagating.
        return false;
    }
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Object is required to match return data type.")]
    public override int GetHashCode()
    {
        // A constant hash gives equal instances equal codes whatever their values, at the cost of
        // a single bucket in hash-based collections.
        return 0;
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override unsafe void SaveToBody()
    {
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override unsafe void LoadFromBody()
    {
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.MaxRuns")]
    public virtual unsafe UInt32 MaxRuns
    {
        get
        {
            // Read from the native object on every call; nothing is cached.
            return Module1.GetMaxRuns((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            // The native setter returns false for a rejected value, and the exception names the
            // property, for example "FVIL::Blob::CFviBlobParam::MaxRuns::set".
            if (!Module1.SetMaxRuns((FVCL.Blob.CFvBlobParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::MaxRuns::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.MaxBlobs")]
    public virtual unsafe UInt32 MaxBlobs
    {
        get
        {
            return Module1.GetMaxBlobs((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            if (!Module1.SetMaxBlobs((FVCL.Blob.CFvBlobParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::MaxBlobs::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.MaxRows")]
    public virtual unsafe int MaxRows
    {
        get
        {
            // Unlike MaxRuns and MaxBlobs this is a signed int, and this class passes negative
            // values to the native setter unchecked.
            return Module1.GetMaxRows((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            if (!Module1.SetMaxRows((FVCL.Blob.CFvBlobParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::MaxRows::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.ColorMode")]
    public virtual unsafe ObjectColor ColorMode
    {
        get
        {
            // The native integer is cast without checking that it names an ObjectColor member, so
            // an unlisted value comes back as an unnamed enum value.
            return (ObjectColor)Module1.GetColorMode((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            // The enum is sent to the native setter as its Int32 value.
            if (!Module1.SetColorMode((FVCL.Blob.CFvBlobParam*)Body, (Int32)value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::ColorMode::set");
            }
        }
    }
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.Neighborhood")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe Neighborhood Neighborhood
    {
        get
        {
            return (Neighborhood)Module1.GetNeighborhood((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            // Converted to UInt32 for the native setter; the getter casts back the same way.
            if (!Module1.SetNeighborhood((FVCL.Blob.CFvBlobParam*)Body, (UInt32)value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::Neighborhood::set");
            }
        }
    }
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.PrecalcFeatures")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe FeatureFlag PrecalcFeatures
    {
        get
        {
            return (FeatureFlag)Module1.GetPrecalcFeatures((FVCL.Blob.CFvBlobParam*)Body);
        }
        set
        {
            // All flag bits travel together as one UInt64, so setting this replaces the whole set
            // rather than adding to it.
            if (!Module1.SetPrecalcFeatures((FVCL.Blob.CFvBlobParam*)Body, (UInt64)value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::PrecalcFeatures::set");
            }
        }
    }
    [CFviDescription("P:FVIL.Blob.CFviBlobParam.KeepResultsAfterOverflow")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe bool KeepResultsAfterOverflow
    {
        // The U1 attributes declare the bool as a one-byte value in the getter and setter
        // signatures.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return Module1.GetKeepResultsAfterOverflow((FVCL.Blob.CFvBlobParam*)Body);
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            if (!Module1.SetKeepResultsAfterOverflow((FVCL.Blob.CFvBlobParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Blob::CFviBlobParam::KeepResultsAfterOverflow::set");
            }
        }
    }
}
////CFviBlob
[Serializable]
public partial class CFviBlob : CFviImageParser
{
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public CFviBlob(IntPtr body):base(body)
    {
        bool succeeded = false;
        try
        {
            _Constructor();
            succeeded = true;
        }
        finally
        {
            if (!succeeded)
            {
                base.Dispose(true);
            }
        }
    }
    /// <summary>
    /// Public image counts of this parser: one source image and no destination image.
    /// </summary>
    public const int SrcImageCount = 1;
    public const int DstImageCount = 0;
    /// <summary>
    /// Managed result wrapper. SaveToBody writes its native pointer into the native blob object, or
    /// a null pointer when it is null.
    /// </summary>
    protected FVIL.Blob.CFviBlobResult m_Result;
    /// <summary>
    /// Managed parameter wrapper. The Param setter copies values into it and never replaces the
    /// reference.
    /// </summary>
    protected FVIL.Blob.CFviBlobParam m_Param;
    /// <summary>
    /// Reinterprets Body as the native blob type; SaveToBody uses it to set the native Result
    /// pointer.
    /// </summary>
    internal unsafe FVCL.Blob.CFvBlob* _fvcl()
    {
        return (FVCL.Blob.CFvBlob*)Body;
    }
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // klc runs inside a try, so base.Dispose(true) still runs if it throws; during
        // finalization only base.Dispose(false) runs.
        if (disposing)
        {
            try
            {
                klc();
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
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Result is not written, in line with its XmlIgnore; only Param, Offset, OriginMode and
        // ContinueOption follow the base state.
        base.GetObjectData(info, context);
        info.AddValue("Param", Param);
        info.AddValue("Offset", Offset);
        info.AddValue("OriginMode", this.OriginMode);
        info.AddValue("ContinueOption", this.ContinueOption);
    }
    
    public override object Clone()
    {
        FVIL.Blob.CFviBlob local;
        // A new instance is filled through CopyFrom, which copies Param's values rather than
        // sharing the source's Param object.
        local = new FVIL.Blob.CFviBlob();
        local.CopyFrom(this);
        return local;
    }
    public override object CopyFrom(object @object)
    {
        // Copying from itself returns at once.
        if (object.ReferenceEquals(@object, this))
        {
            return this;
        }
        base.CopyFrom(@object);
        {
            FVIL.Blob.CFviBlob local;
            // Another type throws InvalidCastException after base.CopyFrom has already run.
            local = ((FVIL.Blob.CFviBlob)@object);
            // The result is built by CopyBlobResult from the source result together with the current one, not
            // by copying the reference.
            this.Result = Module1.CopyBlobResult(local.Result, this.Result);
            // The Param setter copies each parameter into this object's own m_Param, so the two
            // instances do not share a parameter object afterwards.
            this.Param = local.Param;
            System.Drawing.Point local2;
            local2 = local.Offset;
            // Point is a struct, so the offset is copied by value.
            this.Offset = local2;
            this.OriginMode = local.OriginMode;
            this.ContinueOption = local.ContinueOption;
        }
        return this;
    }
    public override bool Equals(object @object)
    {
        if (!this.GetType().IsInstanceOfType(@object))
        {
            return false;
        }
        try
        {
            FVIL.Blob.CFviBlob local;
            local = ((FVIL.Blob.CFviBlob)@object);
            // Checks run in order, stopping at the first difference: Result by CFviBlobResult's
            // operator, then Param by CFviBlobParam's operator, which compares all seven
            // parameters, then the remaining values, with the base state last.
            if (this.Result != local.Result)
            {
                return false;
            }
            if (this.Param != local.Param)
            {
                return false;
            }
            System.Drawing.Point local2;
            local2 = local.Offset;
            // Point inequality compares X and Y.
            if (this.Offset != local2)
            {
                return false;
            }
            if (this.OriginMode != local.OriginMode)
            {
                return false;
            }
            if (this.ContinueOption != local.ContinueOption)
            {
                return false;
            }
            return base.Equals(@object);
        }
        catch (System.Exception)
        {
        }
        // Any exception from the comparisons above makes the result false.
        return false;
    }
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Object is required to match return data type.")]
    public override int GetHashCode()
    {
        // A constant hash gives equal instances equal codes whatever their contents, so hash-based
        // collections keep every instance in one bucket.
        return 0;
    }
    public static bool operator ==(FVIL.Blob.CFviBlob ope1, FVIL.Blob.CFviBlob ope2)
    {
        if (object.ReferenceEquals(ope1, null))
        {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(FVIL.Blob.CFviBlob ope1, FVIL.Blob.CFviBlob ope2)
    {
        return !(ope1 == ope2);
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override unsafe void SaveToBody()
    {
        // Order: base state first, then the parameters into their native object, then the result
        // pointer. The native blob then refers to the same native result that m_Result wraps; it
        // is shared, not copied.
        base.SaveToBody();
        Param.SaveToBody();
        // A null m_Result clears the native pointer instead of calling _fvcl on null.
        _fvcl()->Result = ReferenceEquals(m_Result, null) ? null : m_Result._fvcl();
    }
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public override unsafe void LoadFromBody()
    {
        // Refreshes the base and Param from native state; m_Result is left untouched.
        base.LoadFromBody();
        Param.LoadFromBody();
    }
    
    public override void Execute()
    {
        try
        {
            // A CFviException keeps its ErrorCode but is replaced by one whose message names this
            // method, without the original as inner exception; other exception types pass through
            // unchanged.
            base.Execute();
        }
        catch (CFviException ex)
        {
            throw new CFviException(ex.ErrorCode, "FVIL::Blob::CFviBlob::Execute");
        }
    }
    public override bool IsValid()
    {
        return base.IsValid();
    }
    public override void Validate(int option)
    {
        try
        {
            // Any CFviException from the base, whatever its code, becomes NOT_SUPPORTED; other
            // exceptions pass through.
            base.Validate(option);
        }
        catch (CFviException)
        {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Blob::CFviBlob::Validate");
        }
    }
    public override void Validate()
    {
        try
        {
            // Same conversion as the overload with an option: every CFviException becomes
            // NOT_SUPPORTED.
            base.Validate();
        }
        catch (CFviException)
        {
            throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Blob::CFviBlob::Validate");
        }
    }
    public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
    {
        // src must not be null, since _fvcl is called on it; the native check's integer is
        // returned unchanged.
        return Module1.CheckBlobSource(src._fvcl());
    }
    [ReadOnlyAttribute(true)]
    [CategoryAttribute("OUT")]
    [CFviDescription("P:FVIL.Blob.CFviBlob.Result")]
    [XmlIgnoreAttribute]
    public virtual FVIL.Blob.CFviBlobResult Result
    {
        get
        {
            // Returns the managed wrapper as is, which may be null; only this class and derived
            // classes can replace it.
            return m_Result;
        }
        protected set
        {
            m_Result = value;
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.Blob.CFviBlob.Param")]
    public virtual FVIL.Blob.CFviBlobParam Param
    {
        get
        {
            return m_Param;
        }
        set
        {
            // Copies value's parameters into m_Param through CopyFrom, so the caller keeps its own
            // object and later changes to it do not reach this blob. Passing this blob's own Param
            // returns at once through the self-copy check.
            m_Param.CopyFrom(value);
        }
    }
}
/// <summary>
/// CFviBlobData の実行時メソッドを格納するクラス。
/// </summary>
public abstract partial class Function
{
	/// <summary>
	/// [ Obsolete ] CFviBlobData.GetConvex2d
	/// </summary>
	/// <requirements>
	/// ターゲット: FVIL
	/// </requirements>
	[Obsolete("Please use CFviBlobData.GetConvex2d")]
	public static PNT_T_ARRAY GetConvex2d(CFviBlobData blob)
	{
        // Forwards to the instance method; a null blob throws NullReferenceException.
        return blob.GetConvex2d();
	}

	/// <summary>
	/// [ Obsolete ] CFviBlobData.GetBoundary
	/// </summary>
	/// <requirements>
	/// ターゲット: FVIL
	/// </requirements>
	[Obsolete("Please use CFviBlobData.GetBoundary")]
	public static PNT_T_ARRAY GetBoundary(CFviBlobData blob)
	{
		// Forwards to the instance method; a null blob throws NullReferenceException.
		return blob.GetBoundary();
	}

	/// <summary>
	/// [ Obsolete ] CFviBlobData.GetBoundaryEx
	/// </summary>
	/// <requirements>
	/// ターゲット: FVIL
	/// </requirements>
	[Obsolete("Please use CFviBlobData.GetBoundaryEx")]
	public static void GetBoundaryEx(CFviBlobData blob, int connection, PNT_T_ARRAY points_ext, PNT_T_ARRAY points_int)
	{
        // Passes connection and both arrays to the instance method unchanged.
        blob.GetBoundaryEx(connection, points_ext, points_int);
	}

	/// <summary>
	/// Public, but Function is abstract, so only constructors of derived classes can call it.
	/// </summary>
	public Function()
	{
	}
}
}
}
