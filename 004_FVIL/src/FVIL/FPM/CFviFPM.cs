using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVCL.FPM;
using FVIL.Data;

namespace FVIL.FPM
{
    /// <summary>Defines the <see cref="CFviFPM" /> class.</summary>
    [Serializable]
    public abstract partial class CFviFPM : CFviImageParser
    {
        /// <summary>Result of the processing of result</summary>
        protected CFviFPMResult m_Result;

        /// <summary>Parameter set parameter</summary>
        protected CFviFPMParam m_Param;

        /// <summary>Correction parameters</summary>
        protected CFviFPMParamRefine m_ParamRefine;

        /// <summary>Parameter score space parameters</summary>
        protected CFviFPMParamAreaScore m_ParamAreaScore;

        /// <summary>Open the pattern</summary>
        /// <param name="pattern">The pattern<see cref="CFviPattern" />.</param>
        public abstract void OpenPattern(CFviPattern pattern);

        /// <summary>Close the pattern</summary>
        public abstract void ClosePattern();

        /// <summary>Initializes the members of this instance.</summary>
        internal unsafe void _Constructor()
        {
            // The three settings wrappers are built on pointers the native processor hands out for
            // its own embedded parameter objects.
            IntPtr hw_ptr;
            IntPtr hq_ptr;
            IntPtr hs_ptr;
            m_Result = new CFviFPMResult();
            hq_ptr = new IntPtr(FviModule.GetParam((CFvFPM*)Body.ToPointer()));
            m_Param = new CFviFPMParam(hq_ptr);
            // The processor's native object owns these bodies, so the wrappers are told never to
            // free them; freeing them here would release memory the processor still uses.
            m_Param.DenyDisposeBody = true;
            hs_ptr = new IntPtr(FviModule.GetParamRefine((CFvFPM*)Body.ToPointer()));
            m_ParamRefine = new CFviFPMParamRefine(hs_ptr);
            m_ParamRefine.DenyDisposeBody = true;
            hw_ptr = new IntPtr(FviModule.GetParamAreaScore((CFvFPM*)Body.ToPointer()));
            m_ParamAreaScore = new CFviFPMParamAreaScore(hw_ptr);
            m_ParamAreaScore.DenyDisposeBody = true;
        }

        /// <summary>Gets the object data.</summary>
        /// <param name="info">The info<see cref="SerializationInfo" />.</param>
        /// <param name="context">The context<see cref="StreamingContext" />.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each settings object is added as a whole and serialized through its own
            // GetObjectData.
            base.GetObjectData(info, context);
            info.AddValue("Param", Param);
            info.AddValue("ParamRefine", ParamRefine);
            info.AddValue("ParamAreaScore", ParamAreaScore);
            info.AddValue("ExecuteFlag", ExecuteFlag);
            info.AddValue("ExecuteAreaScoreFlag", ExecuteAreaScoreFlag);
            info.AddValue("MatchMode", MatchMode);
            info.AddValue("CenterMarkAutoFlag", CenterMarkAutoFlag);
        }

        /// <summary>Initializes a new instance of the <see cref="CFviFPM" /> class.</summary>
        /// <param name="body">The body<see cref="IntPtr" />.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFPM(IntPtr body)
            : base(body)
        {
            // If _Constructor throws after the base has taken Body, the base is disposed here so
            // the native object is not leaked by a half-built instance.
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

        private void ReleaseManagedResources()
        {
            // Result is cleared only while a native body still exists and Result has been created,
            // since the constructor can fail before m_Result is set.
            if (!(Body == IntPtr.Zero) && !ReferenceEquals(Result, null))
            {
                Result.Clear();
            }
        }

        /// <summary>The CopyFrom.</summary>
        /// <param name="object">The object<see cref="object" />.</param>
        /// <returns>The <see cref="object" />.</returns>
        public override object CopyFrom(object @object)
        {
            if (ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            // A source of another type makes this cast throw after base.CopyFrom has run.
            CFviFPM pFviOpe = (CFviFPM)@object;
            // Result is replaced by what CopyObject returns, given the source result and the
            // current one as target.
            m_Result = (CFviFPMResult)FviModule.CopyObject(pFviOpe.Result, Result);
            // These assignments go through the setters below, which copy values into this
            // processor's own settings objects rather than sharing the source's.
            Param = pFviOpe.Param;
            ParamRefine = pFviOpe.ParamRefine;
            ParamAreaScore = pFviOpe.ParamAreaScore;
            ExecuteFlag = pFviOpe.ExecuteFlag;
            ExecuteAreaScoreFlag = pFviOpe.ExecuteAreaScoreFlag;
            MatchMode = pFviOpe.MatchMode;
            CenterMarkAutoFlag = pFviOpe.CenterMarkAutoFlag;
            return this;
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
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                CFviFPM pFviObject = (CFviFPM)@object;
                // Result and the settings objects are compared with their == operators, which
                // handle null on either side before calling Equals.
                if (!(Result == pFviObject.Result))
                {
                    return false;
                }
                if (!(Param == pFviObject.Param))
                {
                    return false;
                }
                if (!(ParamRefine == pFviObject.ParamRefine))
                {
                    return false;
                }
                if (!(ParamAreaScore == pFviObject.ParamAreaScore))
                {
                    return false;
                }
                if (!(ExecuteFlag == pFviObject.ExecuteFlag))
                {
                    return false;
                }
                if (!(ExecuteAreaScoreFlag == pFviObject.ExecuteAreaScoreFlag))
                {
                    return false;
                }
                if (!(MatchMode == pFviObject.MatchMode))
                {
                    return false;
                }
                if (!(CenterMarkAutoFlag == pFviObject.CenterMarkAutoFlag))
                {
                    return false;
                }
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception from a native read during comparison makes the objects unequal.
                return false;
            }
        }

        /// <summary>Gets the HashCode.</summary>
        /// <returns>The <see cref="int" />.</returns>
        public override int GetHashCode()
        {
            // Every processor returns the same hash, which stays consistent with Equals over
            // mutable native state.
            return 0;
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is same,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviFPM ope1, CFviFPM ope2)
        {
            if (ReferenceEquals(ope1, null))
            {
                return ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        /// <summary>Indicate whether two object is same.</summary>
        /// <returns>true if the two object is different,otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviFPM ope1, CFviFPM ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>Save the object to body.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // The base is saved before the three settings objects, and loading below follows the
            // same order.
            base.SaveToBody();
            Param.SaveToBody();
            ParamRefine.SaveToBody();
            ParamAreaScore.SaveToBody();
        }

        /// <summary>Load the object from body.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
            Param.LoadFromBody();
            ParamRefine.LoadFromBody();
            ParamAreaScore.LoadFromBody();
        }

        #region Property

        /// <summary>Gets the Result.</summary>
        /// <value>Result of the processing of result</value>
        [XmlIgnoreAttribute]
        [CFviDescription("P:FVIL.FPM.CFviFPM.Result")]
        [Category("OUT")]
        [ReadOnly(true)]
        public virtual CFviFPMResult Result
        {
            get
            {
                return m_Result;
            }
        }

        /// <summary>Gets or sets the Param.</summary>
        /// <value>Parameter set parameter</value>
        [CFviDescription("P:FVIL.FPM.CFviFPM.Param")]
        [Category("Parameter")]
        public virtual CFviFPMParam Param
        {
            get
            {
                return m_Param;
            }

            set
            {
                // The setter copies the given values into the existing wrapper instead of
                // replacing it, so the wrapper stays bound to the processor's own native
                // parameters; a null value fails inside CopyFrom.
                m_Param.CopyFrom(value);
            }
        }

        /// <summary>Gets or sets the ParamRefine.</summary>
        /// <value>Correction parameters</value>
        [CFviDescription("P:FVIL.FPM.CFviFPM.ParamRefine")]
        [Category("Parameter")]
        public virtual CFviFPMParamRefine ParamRefine
        {
            get
            {
                return m_ParamRefine;
            }

            set
            {
                m_ParamRefine.CopyFrom(value);
            }
        }

        /// <summary>Gets or sets the ParamAreaScore.</summary>
        /// <value>Parameter score space parameters</value>
        [CFviDescription("P:FVIL.FPM.CFviFPM.ParamAreaScore")]
        [Category("Parameter")]
        public virtual CFviFPMParamAreaScore ParamAreaScore
        {
            get
            {
                return m_ParamAreaScore;
            }

            set
            {
                m_ParamAreaScore.CopyFrom(value);
            }
        }
        #endregion

        /// <summary>The _fvcl.</summary>
        /// <returns>The native object pointer.</returns>
        internal unsafe CFvFPM* _fvcl()
        {
            // The pointer is valid only while Body is and is not owned by the caller.
            return (CFvFPM*)Body.ToPointer();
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
            // Result is cleared only on an explicit Dispose; from the finalizer it may already be
            // finalized, so only the base release runs.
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
