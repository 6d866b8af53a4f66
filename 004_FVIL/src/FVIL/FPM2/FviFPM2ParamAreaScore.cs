/*
 * Wraps the native parameter block for area-based score FPM2 searching. Four directional error
 * ranges, an overall error range, a noise weight and a score threshold are read from and written
 * to the native structure behind Body through CFvExtension, so the managed object keeps no copies.
 * Copying, equality and binary serialization are built on those properties plus the base class,
 * and a native set that returns false becomes CFviException with E_InvalidParam.
 * FPM2EssentialScoreThresholdConverter supplies the suggested values for the Essential parameters'
 * ScoreThreshold in a property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using FVCL.FPM2;
using FVCL.VI;
using FVIL.Data;

namespace FVIL.FPM2
{
    /// <summary>
    /// FPM2 Parameter for Area Base Score
    /// </summary>
    /// <remarks>
    /// Member
    /// </remarks>
    [Serializable]
    public partial class CFviFPM2ParamAreaScore : CFviDataObject
    {
        /// <summary>
        /// Identifier reported by GetDataID; the Essential parameter class uses 1805.
        /// </summary>
        public const int DataID = 1804;

#region Constructor

        internal void _Constructor()
        {
        }

        /// <overloads>CFviFPM2ParamAreaScore コンストラクタのオーバーロードです。</overloads>
        /// <summary>FV_HANDLE 引数に指定された FastViLib の FPM2 のハンドルを元に新しいインスタンスを初期化します。</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPM2ParamAreaScore(IntPtr body)
            : base(body)
        {
        }

#endregion

#region Serializer

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every value is read from the native block at serialization time and stored under its
            // property name; NoiseWeight uses the double overload of AddValue, the others are
            // boxed.
            base.GetObjectData(info, context);
            info.AddValue("ErrorRangeTx", (Object)ErrorRangeTx);
            info.AddValue("ErrorRangeTy", (Object)ErrorRangeTy);
            info.AddValue("ErrorRangeTq", (Object)ErrorRangeTq);
            info.AddValue("ErrorRangeTs", (Object)ErrorRangeTs);
            info.AddValue("ErrorRange", (Object)ErrorRange);
            info.AddValue("NoiseWeight", NoiseWeight);
            info.AddValue("ScoreThreshold", (Object)ScoreThreshold);
        }
#endregion

#region Cleaner
        protected virtual void Clear()
        {
        }
#endregion

#region Utility

        public override int GetDataID()
        {
            return DataID;
        }
        public override object Clone()
        {
            // The new instance is filled through CopyFrom, which writes each value into the
            // clone's own native block.
            CFviFPM2ParamAreaScore newObject = new CFviFPM2ParamAreaScore();
            newObject.CopyFrom(this);
            return newObject;
        }

        public override object CopyFrom(object @object)
        {
            if (Object.ReferenceEquals(@object, this))
                return this;
            // The base copy comes first. Values then go through the setters in the order Tx, Ty,
            // Tq, Ts, ErrorRange, NoiseWeight, ScoreThreshold, so a refused value throws after the
            // earlier ones are already copied.
            base.CopyFrom(@object);

            CFviFPM2ParamAreaScore newObject = (CFviFPM2ParamAreaScore)@object;
            ErrorRangeTx = newObject.ErrorRangeTx;
            ErrorRangeTy = newObject.ErrorRangeTy;
            ErrorRangeTq = newObject.ErrorRangeTq;
            ErrorRangeTs = newObject.ErrorRangeTs;
            ErrorRange = newObject.ErrorRange;
            NoiseWeight = newObject.NoiseWeight;
            ScoreThreshold = newObject.ScoreThreshold;
            return this;
        }

        public static bool operator ==(CFviFPM2ParamAreaScore ope1, CFviFPM2ParamAreaScore ope2)
        {
            // Null on the left equals only null on the right; a null right side otherwise fails
            // the type check in Equals.
            if (Object.ReferenceEquals(ope1, null))
                return Object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviFPM2ParamAreaScore ope1, CFviFPM2ParamAreaScore ope2)
        {
            return (ope1 == ope2) == false;
        }

        public override bool Equals(object @object)
        {
            // Same or derived type required; null yields false.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;

            try
            {
                CFviFPM2ParamAreaScore ope = (CFviFPM2ParamAreaScore)@object;
                // The doubles are compared exactly, so 0.1 and a recomputed 0.1000000001 count as
                // different.
                if (ErrorRangeTx != ope.ErrorRangeTx) return false;
                if (ErrorRangeTy != ope.ErrorRangeTy) return false;
                if (ErrorRangeTq != ope.ErrorRangeTq) return false;
                if (ErrorRangeTs != ope.ErrorRangeTs) return false;
                if (ErrorRange != ope.ErrorRange) return false;
                if (NoiseWeight != ope.NoiseWeight) return false;
                if (ScoreThreshold != ope.ScoreThreshold) return false;
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception while reading native values yields false.
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash, so objects that Equals calls equal always share it; hashing falls
            // back on Equals.
            return 0;
        }

        #endregion

#region Save/Load

        /// <summary>
        /// The properties act directly on the native block, so there is nothing to save or load.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        #endregion

#region Property
        /// <summary>横方向の誤差範囲 (0 ～ 1 . 既定値 = -1)</summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ErrorRangeTx")]
        public virtual unsafe double ErrorRangeTx
        {
            get
            {
                unsafe
                {
                    // The pointer is recast from Body on every access, and the value is never
                    // cached.
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    return CFvExtension.GetErrorRangeTx(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    // A false return means the native side refused the value; it raises
                    // CFviException with E_InvalidParam naming this property, and the stored value
                    // is left to the native side.
                    Boolean ret = CFvExtension.SetErrorRangeTx(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ErrorRangeTx::set");
                }
            }
        }

        /// <summary>縦方向の誤差範囲 (0 ～ 1 . 既定値 = -1) </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ErrorRangeTy")]
        [Category("Parameter")]
        public virtual unsafe double ErrorRangeTy
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    return CFvExtension.GetErrorRangeTy(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetErrorRangeTy(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ErrorRangeTy::set");
                }
            }
        }

        /// <summary>回転方向の誤差範囲 (0 ～ 1 . 既定値 = -1) </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ErrorRangeTq")]
        public virtual unsafe double ErrorRangeTq
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    return CFvExtension.GetErrorRangeTq(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetErrorRangeTq(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ErrorRangeTq::set");
                }
            }
        }

        /// <summary>スケール方向の誤差範囲 (0 ～ 1 . 既定値 = -1) </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ErrorRangeTs")]
        public virtual unsafe double ErrorRangeTs
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    return CFvExtension.GetErrorRangeTs(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetErrorRangeTs(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ErrorRangeTs::set");
                }
            }
        }

        /// <summary>誤差範囲 (0 ～ 1) </summary>
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ErrorRange")]
        [Category("Parameter")]
        public virtual unsafe int ErrorRange
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    // Unlike the four directional ranges, this range is an int; the pointer type
                    // selects the area-score overload of GetErrorRange.
                    return CFvExtension.GetErrorRange(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetErrorRange(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ErrorRange::set");
                }
            }
        }

        /// <summary>画像ノイズに対する寛容度 (0.00 ～ 2.00 既定値 = 1.00) </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.NoiseWeight")]
        public virtual unsafe double NoiseWeight
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    return CFvExtension.GetNoiseWeight(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetNoiseWeight(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::NoiseWeight::set");
                }
            }
        }

        /// <summary>検出しきい値 (0 ～ 100)</summary>
        [TypeConverter(typeof(FPM2AreaScoreThresholdConverter))]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamAreaScore.ScoreThreshold")]
        [Category("Parameter")]
        public virtual unsafe int ScoreThreshold
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    // This is the same helper name as in the Essential class; the pointer type
                    // decides which native structure is read.
                    return CFvExtension.GetScoreThreshold(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamAreaScore* fvcl = (CFvFPM2ParamAreaScore*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetScoreThreshold(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamAreaScore::ScoreThreshold::set");
                }
            }
        }
        #endregion

#region FastoViLib only

        /// <summary>
        /// Returns the same pointer the properties use, typed as the native area-score structure,
        /// for code inside the library.
        /// </summary>
        internal unsafe CFvFPM2ParamAreaScore * _fvcl()
        {
            unsafe
            {
                return (CFvFPM2ParamAreaScore*)Body.ToPointer();
            }
        }
#endregion

#region Destructor

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Clear runs before base.Dispose(true), which is in finally so it runs even if Clear
            // throws; the finalizer path only calls the base.
            if (disposing)
            {
                try
                {
                    Clear();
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

#endregion
    }

    /// <summary>
    /// Essential Method の検出しきい値プロパティ用のカスタムコンバーター
    /// </summary>
    internal class FPM2EssentialScoreThresholdConverter : Int32Converter
    {
        /// <summary>
        /// Adds a list of suggested values to Int32Converter; parsing and formatting stay with the
        /// base converter.
        /// </summary>
        public FPM2EssentialScoreThresholdConverter()
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // True makes a property grid show a drop-down list for the property.
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // False keeps the list a suggestion only, so any typed integer still reaches the
            // property setter, which throws if the native side rejects it.
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // Eleven suggestions, 0 to 100 in steps of 10.
                int[] values = { 0,10,20,30,40,50,60,70,80,90,100 };
                return new StandardValuesCollection(values);
            }
            catch (Exception)
            {
                // If building the list throws, no standard values are returned.
                return null;
            }
        }
    }
}
