using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using FVCL.FPM;
using FVIL.Data;

namespace FVIL.FPM
{
    /// <summary>Defines the <see cref="CFviFPMParamAreaScore" /> class.</summary>
    [Serializable]
    public partial class CFviFPMParamAreaScore : CFviDataObject
    {
        /// <summary>Defines the DataID.</summary>
        public new const int DataID = 1304;

        /// <summary>Initializes the members of this instance.</summary>
        internal unsafe void _Constructor()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CFviFPMParamAreaScore" /> class.</summary>
        /// <param name="body">The body<see cref="IntPtr" />.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPMParamAreaScore(IntPtr body)
            : base(body)
        {
        }

        /// <summary>Gets the object data.</summary>
        /// <param name="info">The info<see cref="SerializationInfo" />.</param>
        /// <param name="context">The context<see cref="StreamingContext" />.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own state first, then each area-score value is read from
            // the native body at the moment of serialization, so the stream holds the engine's
            // current values, not a managed copy.
            base.GetObjectData(info, context);
            info.AddValue("ErrorRangeTx", ErrorRangeTx);
            info.AddValue("ErrorRangeTy", ErrorRangeTy);
            info.AddValue("ErrorRangeTq", ErrorRangeTq);
            info.AddValue("ErrorRangeTs", ErrorRangeTs);
            info.AddValue("ErrorRange", ErrorRange);
            info.AddValue("NoiseWeight", NoiseWeight);
            info.AddValue("ScoreThreshold", ScoreThreshold);
        }

        /// <summary>Releases the managed resources.</summary>
        private void ReleaseManagedResources()
        {
        }

        /// <summary>The GetDataID.</summary>
        /// <returns>The <see cref="int" />.</returns>
        public override int GetDataID()
        {
            return DataID;
        }

        /// <summary>The Clone.</summary>
        /// <returns>The <see cref="object" />.</returns>
        public override object Clone()
        {
            // A parameterless constructor is used here; the new instance gets its own body, and
            // CopyFrom then pushes each value into it through the property setters.
            CFviFPMParamAreaScore FviObject = new CFviFPMParamAreaScore();
            FviObject.CopyFrom(this);
            return FviObject;
        }

        /// <summary>The CopyFrom.</summary>
        /// <param name="object">The object<see cref="object" />.</param>
        /// <returns>The <see cref="object" />.</returns>
        public override object CopyFrom(object @object)
        {
            // Copying onto itself is skipped so the setters are not run against the same native
            // body they read from.
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // The cast throws InvalidCastException when the source is not this type or a subclass;
            // base.CopyFrom has already run by then, so base state may be copied even though the
            // values below are not.
            CFviFPMParamAreaScore FviOpe = (CFviFPMParamAreaScore)@object;
            // Each assignment goes through a setter that calls into the native engine and throws
            // CFviException code 11 if the engine rejects the value, so a failure partway leaves
            // earlier fields copied and later ones unchanged.
            ErrorRangeTx = FviOpe.ErrorRangeTx;
            ErrorRangeTy = FviOpe.ErrorRangeTy;
            ErrorRangeTq = FviOpe.ErrorRangeTq;
            ErrorRangeTs = FviOpe.ErrorRangeTs;
            ErrorRange = FviOpe.ErrorRange;
            NoiseWeight = FviOpe.NoiseWeight;
            ScoreThreshold = FviOpe.ScoreThreshold;
            return this;
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is same,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviFPMParamAreaScore ope1, CFviFPMParamAreaScore ope2)
        {
            // A null left operand is handled here because calling Equals on it would throw; null
            // equals only null.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            // A non-null left operand compared with null reaches Equals, where
            // IsInstanceOfType(null) is false, so the result is false.
            return ope1.Equals(ope2);
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is different,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviFPMParamAreaScore ope1, CFviFPMParamAreaScore ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// Indicate whether the specified Object is equal to this Object.
        /// </summary>
        /// <returns>
        /// Returns true if the object is the same clsss and has the same value。
        /// Otherwise false being returned.
        /// </returns>
        /// <param name="object">Indicate an Object to compare.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // IsInstanceOfType accepts the same type or a subclass of this instance's runtime
            // type, so a.Equals(b) can be true while b.Equals(a) is false when b is a subclass.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            // A native getter that throws while reading either side is treated as "not equal"
            // rather than propagated.
            try
            {
                CFviFPMParamAreaScore pFviObject = (CFviFPMParamAreaScore)@object;
                // The double values are compared exactly with ==, so values that differ by
                // rounding are unequal and a NaN never equals itself.
                if (!(ErrorRangeTx == pFviObject.ErrorRangeTx))
                {
                    return false;
                }
                if (!(ErrorRangeTy == pFviObject.ErrorRangeTy))
                {
                    return false;
                }
                if (!(ErrorRangeTq == pFviObject.ErrorRangeTq))
                {
                    return false;
                }
                if (!(ErrorRangeTs == pFviObject.ErrorRangeTs))
                {
                    return false;
                }
                if (!(ErrorRange == pFviObject.ErrorRange))
                {
                    return false;
                }
                if (!(NoiseWeight == pFviObject.NoiseWeight))
                {
                    return false;
                }
                if (!(ScoreThreshold == pFviObject.ScoreThreshold))
                {
                    return false;
                }
                // The area-score values are compared before the base state, so a mismatch here
                // returns without consulting the base.
                return base.Equals(@object);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Gets the HashCode.</summary>
        /// <returns>The <see cref="int" />.</returns>
        public override int GetHashCode()
        {
            // Every instance hashes to the same value, which keeps the hash consistent with an
            // Equals that depends on mutable native values; hashed collections of these objects
            // degrade to linear search.
            return 0;
        }

        /// <summary>Save the object to body.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        /// <summary>Load the object from body.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        #region Property

        /// <summary>Gets or sets the ErrorRangeTx.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ErrorRangeTx")]
        [Category("Parameter")]
        public unsafe virtual System.Double ErrorRangeTx
        {
            get
            {
                // Values are not cached in managed fields; every read goes to the native object
                // behind Body.
                return FviModule.GetErrorRangeTx((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                // The native setter reports rejection with false; this wrapper turns that into
                // CFviException code 11 naming the property, and the stored value is whatever the
                // engine kept.
                if (!FviModule.SetErrorRangeTx((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ErrorRangeTx::set");
                }
            }
        }

        /// <summary>Gets or sets the ErrorRangeTy.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ErrorRangeTy")]
        [Category("Parameter")]
        public unsafe virtual System.Double ErrorRangeTy
        {
            get
            {
                return FviModule.GetErrorRangeTy((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetErrorRangeTy((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ErrorRangeTy::set");
                }
            }
        }

        /// <summary>Gets or sets the ErrorRangeTq.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ErrorRangeTq")]
        [Category("Parameter")]
        public unsafe virtual System.Double ErrorRangeTq
        {
            get
            {
                return FviModule.GetErrorRangeTq((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetErrorRangeTq((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ErrorRangeTq::set");
                }
            }
        }

        /// <summary>Gets or sets the ErrorRangeTs.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ErrorRangeTs")]
        [Category("Parameter")]
        public unsafe virtual System.Double ErrorRangeTs
        {
            get
            {
                return FviModule.GetErrorRangeTs((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetErrorRangeTs((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ErrorRangeTs::set");
                }
            }
        }

        /// <summary>Gets or sets the ErrorRange.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ErrorRange")]
        [Category("Parameter")]
        public unsafe virtual System.Int32 ErrorRange
        {
            get
            {
                // ErrorRange and ScoreThreshold are Int32 while the other error ranges and
                // NoiseWeight are Double, matching the native getters and setters used here.
                return FviModule.GetErrorRange((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetErrorRange((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ErrorRange::set");
                }
            }
        }

        /// <summary>Gets or sets the NoiseWeight.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.NoiseWeight")]
        [Category("Parameter")]
        public unsafe virtual System.Double NoiseWeight
        {
            get
            {
                return FviModule.GetNoiseWeight((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetNoiseWeight((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::NoiseWeight::set");
                }
            }
        }

        /// <summary>Gets or sets the ScoreThreshold.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamAreaScore.ScoreThreshold")]
        [Category("Parameter")]
        public unsafe virtual System.Int32 ScoreThreshold
        {
            get
            {
                return FviModule.GetScoreThreshold((CFvFPMParamAreaScore*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetScoreThreshold((CFvFPMParamAreaScore*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamAreaScore::ScoreThreshold::set");
                }
            }
        }
        #endregion

        /// <summary>The _fvcl.</summary>
        /// <returns>The native object pointer.</returns>
        internal unsafe CFvFPMParamAreaScore* _fvcl()
        {
            // The pointer is valid only while Body is; it is not tracked, so callers must not keep
            // it past disposal.
            return (CFvFPMParamAreaScore*)Body.ToPointer();
        }

        /// <summary>
        /// Disposes this instance.<br />
        /// Release all resources. Also, this method calls the Dispose method of the parent class.<br />
        /// If false is specified as the parameter, release only the resources that are not managed when it is called by the destructor.
        /// </summary>
        /// <param name="fromDisposeMethod">
        /// If true is specified, it will be called from the Dispose method,<br />
        /// if false is specified it indicates it has been called by the destructor.
        /// </param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fromDisposeMethod)
        {
            // Managed cleanup runs only on an explicit Dispose; from the finalizer other managed
            // objects may already be finalized, so only the base release runs.
            if (fromDisposeMethod)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    // The finally makes sure the base releases its resources even if managed
                    // cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
