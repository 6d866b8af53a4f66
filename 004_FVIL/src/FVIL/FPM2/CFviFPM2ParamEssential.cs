/*
 * Wraps the native Essential-method parameter block used by FPM2 matching. ErrorRange and
 * ScoreThreshold read and write the native structure behind Body through CFvExtension, so no
 * managed copy of either value exists. Copying, equality and binary serialization are all built on
 * these two properties plus the base class. A setter whose native call returns false raises
 * CFviException with E_InvalidParam. The matching class in this document keeps one instance in
 * m_ParamEssential and copies values into it.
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
    /// <para>FPM2 の Essential Method 探索用パラメータ クラスです。このクラスにより、Essential Method 探索のモードやその詳細なパラメータを設定できます。</para>
    /// </summary>
    /// <remarks>
    /// Member
    /// </remarks>
    [Serializable]
    public partial class CFviFPM2ParamEssential : CFviDataObject
    {
        /// <summary>
        /// Type identifier returned by GetDataID; it differs from the 1804 used by the area-score
        /// parameter class.
        /// </summary>
        public const int DataID = 1805;

#region Constructor

        internal void _Constructor()
        {
        }

        /// <overloads>CFviFPM2ParamEssential クラスの新しいインスタンスを初期化</overloads>
        /// <summary>CFviFPM2ParamEssential クラスの新しいインスタンスを初期化</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPM2ParamEssential(IntPtr body)
            : base(body)
        {
        }
#endregion

#region Serializer

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base state is written first, then the two values under their property names; both
            // are read from the native block at this moment, so the stream holds the current
            // values.
            base.GetObjectData(info, context);
            info.AddValue("ErrorRange", (Object)ErrorRange);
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
            CFviFPM2ParamEssential newObject = new CFviFPM2ParamEssential();
            // The clone is filled through CopyFrom, so the two values are written into the new
            // object's own native block rather than shared.
            newObject.CopyFrom(this);
            return newObject;
        }
        public override object CopyFrom(object @object)
        {
            // Copying onto itself returns at once, so nothing is read and written back onto the
            // same block.
            if (Object.ReferenceEquals(@object, this))
                return this;
            base.CopyFrom(@object);

            // The cast throws InvalidCastException for a source of another type; the values go
            // through the setters in order, so if the native side refuses ScoreThreshold,
            // ErrorRange has already been copied when CFviException is thrown.
            CFviFPM2ParamEssential newObject = (CFviFPM2ParamEssential)@object;
            ErrorRange = newObject.ErrorRange;
            ScoreThreshold = newObject.ScoreThreshold;
            return this;
        }

        public static bool operator ==(CFviFPM2ParamEssential ope1, CFviFPM2ParamEssential ope2)
        {
            // A null left side equals only a null right side; otherwise Equals decides, and it
            // gives false for a null right side because IsInstanceOfType(null) is false.
            if (Object.ReferenceEquals(ope1, null))
                return Object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        public static bool operator !=(CFviFPM2ParamEssential ope1, CFviFPM2ParamEssential ope2)
        {
            return (ope1 == ope2) == false;
        }

        public override bool Equals(object @object)
        {
            // Accepts this type or a derived one; null and unrelated types give false.
            if (this.GetType().IsInstanceOfType(@object) == false)
                return false;

            try
            {
                CFviFPM2ParamEssential ope = (CFviFPM2ParamEssential)@object;
                if (ErrorRange != ope.ErrorRange) return false;
                if (ScoreThreshold != ope.ScoreThreshold) return false;
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception while reading the native values is turned into false instead of
                // propagating.
                return false;
            }
        }

        public override int GetHashCode()
        {
            // A constant hash keeps every pair that Equals treats as equal in the same bucket even
            // though the compared values live in mutable native memory; hashed containers then
            // rely wholly on Equals.
            return 0;
        }
#endregion

#region Save/Load

        /// <summary>
        /// There is nothing to transfer, because both properties already work directly on the
        /// native block, so save and load are empty.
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
        /// <summary>誤差範囲 (0 ～ 1)</summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamEssential.ErrorRange")]
        public virtual unsafe int ErrorRange
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamEssential* fvcl = (CFvFPM2ParamEssential*)Body.ToPointer();
                    // The pointer is recast from Body on every access, and the value is fetched
                    // fresh from the native structure and never cached.
                    return CFvExtension.GetErrorRange(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamEssential* fvcl = (CFvFPM2ParamEssential*)Body.ToPointer();
                    // The native setter reports acceptance as a Boolean; false becomes
                    // CFviException with E_InvalidParam and the property path as context.
                    Boolean ret = CFvExtension.SetErrorRange(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamEssential::ErrorRange::set");
                }
            }
        }

        /// <summary>検出しきい値 (0 ～ 100)</summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.FPM2.CFviFPM2ParamEssential.ScoreThreshold")]
        [TypeConverter(typeof(FPM2EssentialScoreThresholdConverter))]

        public virtual unsafe int ScoreThreshold
        {
            get
            {
                unsafe
                {
                    CFvFPM2ParamEssential* fvcl = (CFvFPM2ParamEssential*)Body.ToPointer();
                    // This is the same helper name as in the area-score class; the pointer type
                    // picks the overload and so picks which native structure is read.
                    return CFvExtension.GetScoreThreshold(fvcl);
                }
            }
            set
            {
                unsafe
                {
                    CFvFPM2ParamEssential* fvcl = (CFvFPM2ParamEssential*)Body.ToPointer();
                    Boolean ret = CFvExtension.SetScoreThreshold(fvcl, value);
                    if (ret == false)
                        throw new CFviException(CFvStatus.E_InvalidParam, "FVIL::FPM2::CFviFPM2ParamEssential::ScoreThreshold::set");
                }
            }
        }
#endregion


#region FastoViLib only

        /// <summary>
        /// Returns the same pointer the properties use, typed as the native Essential parameter
        /// structure, for code inside the library.
        /// </summary>
        internal unsafe CFvFPM2ParamEssential * _fvcl()
        {
            unsafe
            {
                return (CFvFPM2ParamEssential*)Body.ToPointer();
            }
        }
#endregion

#region Destructor

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // When disposing, Clear runs first and base.Dispose(true) sits in finally, so the base
            // release still happens if Clear throws; the finalizer path only calls the base.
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
}
