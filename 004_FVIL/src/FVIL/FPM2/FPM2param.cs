/*
 * Wraps a native FPM2 parameter structure as a serializable, comparable data object whose thirteen
 * properties read and write that structure through Native calls rather than through managed
 * fields. Each integer, boolean or enum setter passes the value to a native setter and throws
 * CFviException with E_InvalidParam when that setter returns false. The two angle setters instead
 * range-check in degrees and write the radian value through a pointer. Clone, CopyFrom, Equals and
 * GetObjectData all walk the same thirteen properties, so a new property has to be added to each
 * of them. Three Int32Converter subclasses give the property grid suggested values for scale,
 * compression level and the score thresholds.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace FVIL.FPM2
{
    /// <summary>
    /// Suggests compression levels 0 through 5. The list is not exclusive, so the grid still
    /// accepts any integer, and the only check on it is the native setter behind CompressionLevel
    /// returning false.
    /// </summary>
    internal class FPM2CompressionLevelConverter : Int32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                return new TypeConverter.StandardValuesCollection((new Int32[] { 0, 1, 2, 3, 4, 5 }));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Shared by ScoreThresholdL, ScoreThresholdH and RefineScoreThreshold, and suggests 0 to 100
    /// in steps of ten. A typed value such as 55 is still accepted by the grid and forwarded to the
    /// setter.
    /// </summary>
    internal class FPM2ScoreThresholdConverter : Int32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                return new TypeConverter.StandardValuesCollection((new Int32[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 }));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Used by both ScaleMin and ScaleMax and suggests 80, 90, 100, 110 and 120. Other typed
    /// integers are still passed on to the native setters, which decide whether to reject them.
    /// </summary>
    internal class FPM2ScaleConverter : Int32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                return new TypeConverter.StandardValuesCollection((new Int32[] { 80, 90, 100, 110, 120 }));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


    [Serializable]
    public partial class CFviFPM2Param : FVIL.Data.CFviDataObject
    {
        /// <summary>
        /// `new` hides the base class constant. GetDataID returns this value so that callers
        /// holding the base type still get this subclass's ID.
        /// </summary>
        public new const int DataID = 1803;

        internal void _Constructor()
        {
        }

        /// <summary>
        /// Passes body to the base constructor. Every property below acts on whatever native
        /// structure Body then points to, with no managed copy kept.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPM2Param(IntPtr body)
            : base(body)
        {
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first, then one entry per property keyed by its property name.
            // The getters run here, so each stored value is read live from the native structure at
            // serialization time.
            base.GetObjectData(info, context);
            info.AddValue("Count", Count);
            info.AddValue("AngleMin", AngleMin);
            info.AddValue("AngleMax", AngleMax);
            info.AddValue("ScaleMin", ScaleMin);
            info.AddValue("ScaleMax", ScaleMax);
            info.AddValue("CompressionLevel", CompressionLevel);
            info.AddValue("ErrorRange", ErrorRange);
            info.AddValue("ScoreThresholdL", ScoreThresholdL);
            info.AddValue("ScoreThresholdH", ScoreThresholdH);
            info.AddValue("RefineEnable", RefineEnable);
            info.AddValue("RefineErrorRange", RefineErrorRange);
            info.AddValue("RefineScoreThreshold", RefineScoreThreshold);
            info.AddValue("Polarity", Polarity);
        }

        private void disposeUnmanaged()
        {
        }

        public override int GetDataID()
        {
            return CFviFPM2Param.DataID;
        }

        public override Object Clone()
        {
            // The fresh instance receives every value through CopyFrom, so each one passes through
            // the same native setters and their validation, as a copy from any other source would.
            CFviFPM2Param new1 = new CFviFPM2Param();
            new1.CopyFrom(this);
            return new1;
        }

        public override Object CopyFrom(Object @object)
        {
            // Copying onto itself returns at once and skips thirteen redundant native writes.
            if (Object.ReferenceEquals(@object, this))
                return this;
            // Base state is copied before the cast. An argument of another type therefore throws
            // InvalidCastException only after base.CopyFrom has already run.
            base.CopyFrom(@object);
            CFviFPM2Param ope = (CFviFPM2Param)(@object);
            // Each assignment calls a setter that can throw. A failure leaves the properties
            // before it already copied and the ones after it unchanged.
            this.Count = ope.Count;
            this.AngleMin = ope.AngleMin;
            this.AngleMax = ope.AngleMax;
            this.ScaleMin = ope.ScaleMin;
            this.ScaleMax = ope.ScaleMax;
            this.CompressionLevel = ope.CompressionLevel;
            this.ErrorRange = ope.ErrorRange;
            this.ScoreThresholdL = ope.ScoreThresholdL;
            this.ScoreThresholdH = ope.ScoreThresholdH;
            this.RefineEnable = ope.RefineEnable;
            this.RefineErrorRange = ope.RefineErrorRange;
            this.RefineScoreThreshold = ope.RefineScoreThreshold;
            this.Polarity = ope.Polarity;
            return this;
        }

        /// <summary>
        /// Two nulls are equal, and null against non-null is not. Otherwise the call goes to
        /// Equals, which also returns false when only the right operand is null.
        /// </summary>
        public static Boolean operator ==(CFviFPM2Param ope1, CFviFPM2Param ope2)
        {
            if (Object.ReferenceEquals(ope1, null))
                return Object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        public static Boolean operator !=(CFviFPM2Param ope1, CFviFPM2Param ope2)
        {
            return (!(ope1 == ope2));
        }
        public override Boolean Equals(Object @object)
        {
            // IsInstanceOfType accepts this class or any subclass and rejects null, so
            // x.Equals(null) returns false without entering the try block.
            if (!(GetType().IsInstanceOfType(@object)))
                return false;
            // Any exception raised while reading or comparing the properties makes the result
            // false instead of propagating to the caller.
            try {
                CFviFPM2Param ope = (CFviFPM2Param)(@object);
                // Properties are compared in the same order as in CopyFrom, and the first
                // difference returns false. base.Equals is consulted only when all thirteen match.
                if (!(this.Count == ope.Count)) return false;
                if (!(this.AngleMin == ope.AngleMin)) return false;
                if (!(this.AngleMax == ope.AngleMax)) return false;
                if (!(this.ScaleMin == ope.ScaleMin)) return false;
                if (!(this.ScaleMax == ope.ScaleMax)) return false;
                if (!(this.CompressionLevel == ope.CompressionLevel)) return false;
                if (!(this.ErrorRange == ope.ErrorRange)) return false;
                if (!(this.ScoreThresholdL == ope.ScoreThresholdL)) return false;
                if (!(this.ScoreThresholdH == ope.ScoreThresholdH)) return false;
                if (!(this.RefineEnable == ope.RefineEnable)) return false;
                if (!(this.RefineErrorRange == ope.RefineErrorRange)) return false;
                if (!(this.RefineScoreThreshold == ope.RefineScoreThreshold)) return false;
                if (!(this.Polarity == ope.Polarity)) return false;
                return base.Equals(@object);
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Returns the same value for every instance, so equal objects always share a hash code
        /// whatever their mutable property values are.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// SaveToBody and LoadFromBody have nothing to move, because every property here reads and
        /// writes the native structure directly rather than a managed field.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }




        /// <summary>
        /// The value lives only in the native structure. Get reads it on each call, and set
        /// forwards it and throws E_InvalidParam when the native setter returns false, so range
        /// rules for the integer properties sit behind those setters.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.Count")]
        [Category("Parameter")]
        public virtual unsafe int Count
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetCount((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetCount((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::Count::set");
            }
        }
        /// <summary>
        /// Get wraps the result of AngleGetProcForWrapperClib on the native angle pointer in a new
        /// CFviAngle on every call.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.AngleMin")]
        [Category("Parameter")]
        public virtual unsafe FVIL.Data.CFviAngle AngleMin
        {
            get {
                var body = Body;
                var p_value = Native.FPM2_ParamGetAngleMin((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
                return (new FVIL.Data.CFviAngle((FVIL.Data.Native.AngleGetProcForWrapperClib(p_value))));
            }
            set {
                // No native setter is involved. The pointer to the native angle comes from the
                // getter function, and the value is stored by assigning Radian through it.
                var p_value = Native.FPM2_ParamGetAngleMin((FVCL.FPM2.CFvFPM2Param*)(Body.ToPointer()));
                // The range check is inclusive and made in degrees: -180 and 180 pass, while 180.5
                // throws before anything is written.
                if (value.Degree < -180 || value.Degree > 180) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::AngleMin::set");
                p_value->Radian = value.Radian;
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.AngleMax")]
        [Category("Parameter")]
        public virtual unsafe FVIL.Data.CFviAngle AngleMax
        {
            get {
                var body = Body;
                var p_value = Native.FPM2_ParamGetAngleMax((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
                return (new FVIL.Data.CFviAngle((FVIL.Data.Native.AngleGetProcForWrapperClib(p_value))));
            }
            set {
                // Same pattern as AngleMin. Nothing here compares AngleMin with AngleMax, so the
                // two can be assigned in either order.
                var p_value = Native.FPM2_ParamGetAngleMax((FVCL.FPM2.CFvFPM2Param*)(Body.ToPointer()));
                if (value.Degree < -180 || value.Degree > 180) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::AngleMax::set");
                p_value->Radian = value.Radian;
            }
        }
        /// <summary>
        /// The TypeConverter only drives the grid drop-down. Code that assigns ScaleMin directly is
        /// checked by the native setter alone.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.ScaleMin")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2ScaleConverter))]
        public virtual unsafe int ScaleMin
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetScaleMin((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetScaleMin((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::ScaleMin::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.ScaleMax")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2ScaleConverter))]
        public virtual unsafe int ScaleMax
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetScaleMax((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetScaleMax((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::ScaleMax::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.CompressionLevel")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2CompressionLevelConverter))]
        public virtual unsafe int CompressionLevel
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetCompressionLevel((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetCompressionLevel((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::CompressionLevel::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.ErrorRange")]
        [Category("Parameter")]
        public virtual unsafe int ErrorRange
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetErrorRange((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetErrorRange((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::ErrorRange::set");
            }
        }
        /// <summary>
        /// ScoreThresholdL and ScoreThresholdH go to separate native setters, and this wrapper
        /// never compares them with each other.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.ScoreThresholdL")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2ScoreThresholdConverter))]
        public virtual unsafe int ScoreThresholdL
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetScoreThresholdL((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetScoreThresholdL((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::ScoreThresholdL::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.ScoreThresholdH")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2ScoreThresholdConverter))]
        public virtual unsafe int ScoreThresholdH
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetScoreThresholdH((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetScoreThresholdH((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::ScoreThresholdH::set");
            }
        }
        /// <summary>
        /// RefineErrorRange and RefineScoreThreshold are stored independently of this flag, so they
        /// can be set here whether RefineEnable is true or false.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.RefineEnable")]
        [Category("Parameter")]
        public virtual unsafe Boolean RefineEnable
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetRefineEnable((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetRefineEnable((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::RefineEnable::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.RefineErrorRange")]
        [Category("Parameter")]
        public virtual unsafe int RefineErrorRange
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetRefineErrorRange((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetRefineErrorRange((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::RefineErrorRange::set");
            }
        }
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.RefineScoreThreshold")]
        [Category("Parameter")]
        [TypeConverter(typeof(FPM2ScoreThresholdConverter))]
        public virtual unsafe int RefineScoreThreshold
        {
            get {
                var body = Body;
                return Native.FPM2_ParamGetRefineScoreThreshold((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetRefineScoreThreshold((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::RefineScoreThreshold::set");
            }
        }
        /// <summary>
        /// Crosses the native boundary as an int. Get casts the native int to Polarity without
        /// checking that it is a defined member, and set passes (int)value.
        /// </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2Param.Polarity")]
        [Category("Parameter")]
        public virtual unsafe Polarity Polarity
        {
            get {
                var body = Body;
                return (Polarity)(Native.FPM2_ParamGetPolarity((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer())));
            }
            set {
                var body = Body;
                if (!Native.FPM2_ParamSetPolarity((FVCL.FPM2.CFvFPM2Param*)(body.ToPointer()), (int)value)) throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2Param::Polarity::set");
            }
        }
        /// <summary>
        /// Gives other code in the assembly the same typed native pointer that every property here
        /// obtains by casting Body.
        /// </summary>
        internal unsafe FVCL.FPM2.CFvFPM2Param* _fvcl()
        {
            return (FVCL.FPM2.CFvFPM2Param*)(Body.ToPointer());
        }


        /// <summary>
        /// With disposing true, the finally block makes base.Dispose(true) run even if
        /// disposeUnmanaged throws. With disposing false, only the base cleanup runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if ((disposing)) {
                try {
                    disposeUnmanaged();
                } finally {
                    base.Dispose(true);
                }
            } else
                base.Dispose(false);
        }



    }
}
