/*
 * Wraps a native parameter object, reached through Body, as a managed, serializable data object
 * with nine parameters: Count, AngleMin, AngleMax, ScaleMin, ScaleMax, CompressionLevel,
 * ErrorRange, ScoreThresholdL and ScoreThresholdH. Each property getter and setter calls a Module1
 * function on the native pointer, and a setter the native side rejects throws CFviException with
 * INVALID_PARAMETER. No parameter is held in a managed field. Clone, CopyFrom, Equals and
 * GetObjectData therefore work by reading and writing these properties one after another, and
 * SaveToBody and LoadFromBody have nothing to synchronize. Two instances are equal when all nine
 * values match and the base state matches.
 */
using System;
using System.Diagnostics.CodeAnalysis;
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
namespace FPM
{
////CFviFPMParam
[Serializable]
public partial class CFviFPMParam : FVIL.Data.CFviDataObject
{
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public CFviFPMParam(IntPtr body):base(body){}
    /// <summary>
    /// Returned by GetDataID to identify this data type.
    /// </summary>
    public const int DataID = 1302;
    /// <summary>
    /// Reinterprets Body as the native parameter type; being internal, only code in this assembly
    /// can call it.
    /// </summary>
    internal unsafe FVCL.FPM.CFvFPMParam* _fvcl()
    {
        return (FVCL.FPM.CFvFPMParam*)Body;
    }
    internal void _Constructor()
    {
    }
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Base state is written first, then the nine parameters under their property names. Each
        // value is read from the native object at that moment, and the angles are stored as the
        // new CFviAngle objects the getters return.
        base.GetObjectData(info, context);
        info.AddValue("Count", Count);
        info.AddValue("AngleMin", this.AngleMin);
        info.AddValue("AngleMax", this.AngleMax);
        info.AddValue("ScaleMin", ScaleMin);
        info.AddValue("ScaleMax", ScaleMax);
        info.AddValue("CompressionLevel", CompressionLevel);
        info.AddValue("ErrorRange", ErrorRange);
        info.AddValue("ScoreThresholdL", ScoreThresholdL);
        info.AddValue("ScoreThresholdH", ScoreThresholdH);
    }
    /// <summary>
    /// Nothing managed is owned here, since every parameter lives in the native object.
    /// </summary>
    private unsafe void ReleaseManaged()
    {
    }
    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // On explicit disposal the managed cleanup runs first, and the finally still runs
        // base.Dispose(true) if it throws. From a finalizer only base.Dispose(false) runs, so no
        // other managed object is touched.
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
    /// <summary>
    /// A new instance is filled through CopyFrom, so cloning goes through the same native setters
    /// and can throw the same INVALID_PARAMETER errors.
    /// </summary>
    public override object Clone()
    {
        FVIL.FPM.CFviFPMParam local;
        local = new FVIL.FPM.CFviFPMParam();
        local.CopyFrom(this);
        return local;
    }
    public override object CopyFrom(object @object)
    {
        // Copying from itself returns at once instead of writing each value back onto the same
        // native object.
        if (object.ReferenceEquals(@object, this))
        {
            return this;
        }
        base.CopyFrom(@object);
        {
            FVIL.FPM.CFviFPMParam local;
            // A source of another type throws InvalidCastException here, after base.CopyFrom has
            // already run; a null source fails no later than the read of local.Count.
            local = ((FVIL.FPM.CFviFPMParam)@object);
            // Values go through the public setters in this order. If a native setter rejects one,
            // the CFviException leaves the earlier values copied and the later ones unchanged.
            this.Count = local.Count;
            FVIL.Data.CFviAngle local2;
            FVIL.Data.CFviAngle local3;
            local3 = local.AngleMin;
            this.AngleMin = local3;
            local2 = local.AngleMax;
            this.AngleMax = local2;
            this.ScaleMin = local.ScaleMin;
            this.ScaleMax = local.ScaleMax;
            this.CompressionLevel = local.CompressionLevel;
            this.ErrorRange = local.ErrorRange;
            this.ScoreThresholdL = local.ScoreThresholdL;
            this.ScoreThresholdH = local.ScoreThresholdH;
        }
        return this;
    }
    public static bool operator ==(FVIL.FPM.CFviFPMParam ope1, FVIL.FPM.CFviFPMParam ope2)
    {
        // Two null references compare equal and a null against a non-null compares unequal;
        // otherwise Equals decides, and it returns false for a null ope2 because
        // IsInstanceOfType(null) is false.
        if (object.ReferenceEquals(ope1, null))
        {
            return object.ReferenceEquals(ope2, null);
        }
        return ope1.Equals(ope2);
    }
    public static bool operator !=(FVIL.FPM.CFviFPMParam ope1, FVIL.FPM.CFviFPMParam ope2)
    {
        return !(ope1 == ope2);
    }
    public override bool Equals(object @object)
    {
        // Only an object whose type is this instance's runtime type, or derives from it, passes;
        // null and unrelated types give false.
        if (!this.GetType().IsInstanceOfType(@object))
        {
            return false;
        }
        try
        {
            FVIL.FPM.CFviFPMParam local;
            local = ((FVIL.FPM.CFviFPMParam)@object);
            // Values are compared in the same order CopyFrom uses, stopping at the first
            // difference; AngleMin and AngleMax use CFviAngle's inequality operator, and the base
            // state is checked last.
            if (Count != local.Count)
            {
                return false;
            }
            FVIL.Data.CFviAngle local2;
            FVIL.Data.CFviAngle local3;
            local3 = local.AngleMin;
            if (AngleMin != local3)
            {
                return false;
            }
            local2 = local.AngleMax;
            if (AngleMax != local2)
            {
                return false;
            }
            if (ScaleMin != local.ScaleMin)
            {
                return false;
            }
            if (ScaleMax != local.ScaleMax)
            {
                return false;
            }
            if (CompressionLevel != local.CompressionLevel)
            {
                return false;
            }
            if (ErrorRange != local.ErrorRange)
            {
                return false;
            }
            if (ScoreThresholdL != local.ScoreThresholdL)
            {
                return false;
            }
            if (ScoreThresholdH != local.ScoreThresholdH)
            {
                return false;
            }
            return base.Equals(@object);
        }
        catch (System.Exception)
        {
        }
        // Reached when any getter or comparison above throws; such a failure counts as not equal
        // instead of propagating.
        return false;
    }
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Object is required to match return data type.")]
    public override int GetHashCode()
    {
        // A constant hash gives equal instances equal codes whatever their values, but puts every
        // instance in one bucket of a hash-based collection.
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
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.Count")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe int Count
    {
        get
        {
            // Read straight from the native object on every call; nothing is cached.
            return Module1.GetCount((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            // The native setter returns false for a value it rejects. The exception then names the
            // property in its message, for example "FVIL::FPM::CFviFPMParam::Count::set".
            if (!Module1.SetCount((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::Count::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.AngleMin")]
    public virtual unsafe FVIL.Data.CFviAngle AngleMin
    {
        get
        {
            FVCL.Data.CFvAngle* local2;
            local2 = Module1.GetAngleMin((FVCL.FPM.CFvFPMParam*)Body);
            // Every read wraps the angle from GetDegrees in a new object, so changing the returned angle
            // does not change this parameter until it is assigned back.
            return new FVIL.Data.CFviAngle(Module1.GetDegrees(local2));
        }
        set
        {
            // The CFviAngle is handed to the native setter as is; a rejection throws like the
            // Count setter.
            if (!Module1.SetAngleMin((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::AngleMin::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.AngleMax")]
    public virtual unsafe FVIL.Data.CFviAngle AngleMax
    {
        get
        {
            FVCL.Data.CFvAngle* local2;
            local2 = Module1.GetAngleMax((FVCL.FPM.CFvFPMParam*)Body);
            return new FVIL.Data.CFviAngle(Module1.GetDegrees(local2));
        }
        set
        {
            if (!Module1.SetAngleMax((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::AngleMax::set");
            }
        }
    }
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.ScaleMin")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe int ScaleMin
    {
        get
        {
            return Module1.GetScaleMin((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            // This class does not compare ScaleMin with ScaleMax; only the native setter's result
            // decides whether a value is accepted.
            if (!Module1.SetScaleMin((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::ScaleMin::set");
            }
        }
    }
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.ScaleMax")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe int ScaleMax
    {
        get
        {
            return Module1.GetScaleMax((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            if (!Module1.SetScaleMax((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::ScaleMax::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.CompressionLevel")]
    public virtual unsafe int CompressionLevel
    {
        get
        {
            return Module1.GetCompressionLevel((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            if (!Module1.SetCompressionLevel((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::CompressionLevel::set");
            }
        }
    }
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.ErrorRange")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe int ErrorRange
    {
        get
        {
            return Module1.GetErrorRange((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            if (!Module1.SetErrorRange((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::ErrorRange::set");
            }
        }
    }
    [CategoryAttribute("Parameter")]
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.ScoreThresholdL")]
    public virtual unsafe int ScoreThresholdL
    {
        get
        {
            return Module1.GetScoreThresholdL((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            // As with the scale pair, ScoreThresholdL is not checked here against ScoreThresholdH;
            // only the native result decides.
            if (!Module1.SetScoreThresholdL((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::ScoreThresholdL::set");
            }
        }
    }
    [CFviDescription("P:FVIL.FPM.CFviFPMParam.ScoreThresholdH")]
    [CategoryAttribute("Parameter")]
    public virtual unsafe int ScoreThresholdH
    {
        get
        {
            return Module1.GetScoreThresholdH((FVCL.FPM.CFvFPMParam*)Body);
        }
        set
        {
            if (!Module1.SetScoreThresholdH((FVCL.FPM.CFvFPMParam*)Body, value))
            {
                throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParam::ScoreThresholdH::set");
            }
        }
    }
}
}
}
