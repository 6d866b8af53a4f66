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
    /// <summary>Defines the <see cref="CFviFPMParamRefine" /> class.</summary>
    [Serializable]
    public partial class CFviFPMParamRefine : CFviDataObject
    {
        /// <summary>Defines the DataID.</summary>
        public new const int DataID = 1303;

        /// <summary>Initializes the members of this instance.</summary>
        internal unsafe void _Constructor()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CFviFPMParamRefine" /> class.</summary>
        /// <param name="body">The body<see cref="IntPtr" />.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPMParamRefine(IntPtr body)
            : base(body)
        {
        }

        /// <summary>Gets the object data.</summary>
        /// <param name="info">The info<see cref="SerializationInfo" />.</param>
        /// <param name="context">The context<see cref="StreamingContext" />.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // As with the area-score settings, the values come from the native body at
            // serialization time, after the base state.
            base.GetObjectData(info, context);
            info.AddValue("ErrorRange", ErrorRange);
            info.AddValue("ScoreThreshold", ScoreThreshold);
        }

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
            // The new instance gets its own body, and CopyFrom fills it through the validating
            // setters.
            CFviFPMParamRefine FviObject = new CFviFPMParamRefine();
            FviObject.CopyFrom(this);
            return FviObject;
        }

        /// <summary>The CopyFrom.</summary>
        /// <param name="object">The object<see cref="object" />.</param>
        /// <returns>The <see cref="object" />.</returns>
        public override object CopyFrom(object @object)
        {
            // Self-copy returns at once so nothing is written back over the values being read.
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // A source of a different type makes this cast throw after base.CopyFrom has already
            // copied the base state.
            CFviFPMParamRefine FviOpe = (CFviFPMParamRefine)@object;
            // ErrorRange is set before ScoreThreshold; if the second setter throws CFviException
            // code 11, the first value has already been applied.
            ErrorRange = FviOpe.ErrorRange;
            ScoreThreshold = FviOpe.ScoreThreshold;
            return this;
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is same,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviFPMParamRefine ope1, CFviFPMParamRefine ope2)
        {
            // Null on the left is handled without calling Equals; null equals only null.
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is different,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviFPMParamRefine ope1, CFviFPMParamRefine ope2)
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
            // A subclass instance can pass this check from a base-typed receiver, so equality is
            // not symmetric across types.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            // Any exception from a native getter during comparison yields false.
            try
            {
                CFviFPMParamRefine pFviObject = (CFviFPMParamRefine)@object;
                if (!(ErrorRange == pFviObject.ErrorRange))
                {
                    return false;
                }
                if (!(ScoreThreshold == pFviObject.ScoreThreshold))
                {
                    return false;
                }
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
            // A constant hash is consistent with Equals over mutable native values, at the cost of
            // all instances sharing one bucket.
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

        /// <summary>Gets or sets the ErrorRange.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamRefine.ErrorRange")]
        [Category("Parameter")]
        public unsafe virtual System.Int32 ErrorRange
        {
            get
            {
                // Reads always go straight to the native object, so two wrappers on the same body
                // see each other's changes.
                return FviModule.GetErrorRange((CFvFPMParamRefine*)Body.ToPointer());
            }

            set
            {
                // A false return from the native setter becomes CFviException code 11 naming this
                // property.
                if (!FviModule.SetErrorRange((CFvFPMParamRefine*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamRefine::ErrorRange::set");
                }
            }
        }

        /// <summary>Gets or sets the ScoreThreshold.</summary>
        [CFviDescription("P:FVIL.FPM.CFviFPMParamRefine.ScoreThreshold")]
        [Category("Parameter")]
        public unsafe virtual System.Int32 ScoreThreshold
        {
            get
            {
                return FviModule.GetScoreThreshold((CFvFPMParamRefine*)Body.ToPointer());
            }

            set
            {
                if (!FviModule.SetScoreThreshold((CFvFPMParamRefine*)Body.ToPointer(), value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::FPM::CFviFPMParamRefine::ScoreThreshold::set");
                }
            }
        }
        #endregion

        /// <summary>The _fvcl.</summary>
        /// <returns>The native object pointer.</returns>
        internal unsafe CFvFPMParamRefine* _fvcl()
        {
            // The returned pointer shares the lifetime of Body and is not owned by the caller.
            return (CFvFPMParamRefine*)Body.ToPointer();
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
            // From the finalizer only the base release runs, because managed references may no
            // longer be usable.
            if (fromDisposeMethod)
            {
                try
                {
                    ReleaseManagedResources();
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
    }
}
