/*
 * Concrete line Hough parser that takes one source image and no destination images and adds an
 * edge-correlation stage. ParamEdge wraps the CFviEdge2DCorrelationParam block obtained from the
 * native object, and BorderMode and ContinueOption are native integers cast to and from their
 * enums. Construction runs CFviLineHough's constructor first, then sets the image counts and binds
 * ParamEdge. Copying, comparing, serializing and body sync each call the base version and then
 * handle these three settings. Execute and Validate delegate to the base and rewrap any
 * CFviException so that the error names this class.
 */
using FVCL;
using FVCL.Hough;
using FVIL;
using FVIL.Data;
using DRAVELIN.Hough;
using BorderMode = FVIL.Filter.BorderMode;
using DRAVELIN.Edge;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FVIL.Hough
{
    [Serializable]
    public partial class CFviLineHoughCorrelationEdge : CFviLineHough
    {
        /// <summary>
        /// Image counts this parser works with; _Constructor sizes the source and destination lists
        /// to the same values.
        /// </summary>
        public const int SrcImageCount = 1;

        public const int DstImageCount = 0;

        /// <summary>
        /// Bound to native memory for the object's lifetime; the ParamEdge setter copies into it
        /// rather than replacing it.
        /// </summary>
        protected CFviEdge2DCorrelationParam m_ParamEdge;

        internal unsafe void _Constructor()
        {
            // The base constructor has already created Result and Param by the time this runs, so
            // only the image lists and the edge parameters remain to set up.
            ResizeSrcImages(1);
            ResizeDstImages(0);
            // The address comes from FvGetEdge2DCorrelationParamPtr for this object's native body,
            // and DenyDisposeBody marks that memory as reached through the native object rather
            // than owned by the wrapper.
            CFviEdge2DCorrelationParam fviEdge2DCorrelationParam = new CFviEdge2DCorrelationParam(new IntPtr(FviModule.FvGetEdge2DCorrelationParamPtr((CFvLineHoughCorrelationEdge*)Body.ToPointer())));
            m_ParamEdge = fviEdge2DCorrelationParam;
            fviEdge2DCorrelationParam.DenyDisposeBody = true;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviLineHoughCorrelationEdge(IntPtr body) : base(body)
        {
            // On failure, base.Dispose(true) runs CFviLineHough's disposal, which clears the
            // result and then disposes its own base.
            bool result = false;
            try
            {
                _Constructor();
                result = true;
            }
            finally
            {
                if (!result)
                {
                    base.Dispose(true);
                }
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base values go first, followed by the edge parameters and the two enum settings,
            // each under its property name.
            base.GetObjectData(info, context);
            CFviEdge2DCorrelationParam paramEdge = ParamEdge;
            info.AddValue("ParamEdge", paramEdge);
            BorderMode borderMode = BorderMode;
            info.AddValue("BorderMode", borderMode);
            ContinueOption continueOption = ContinueOption;
            info.AddValue("ContinueOption", continueOption);
        }

        private void _Destructor()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _Destructor();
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

        public override object Clone()
        {
            // A fresh instance from the parameterless constructor receives every value through
            // CopyFrom.
            CFviLineHoughCorrelationEdge fviLineHoughCorrelationEdge = new CFviLineHoughCorrelationEdge();
            fviLineHoughCorrelationEdge.CopyFrom(this);
            return fviLineHoughCorrelationEdge;
        }

        public override object CopyFrom(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return this;
            }
            base.CopyFrom(@object);
            CFviLineHoughCorrelationEdge fviLineHoughCorrelationEdge = (CFviLineHoughCorrelationEdge)@object;
            // ParamEdge is copied into the existing wrapper. BorderMode and ContinueOption go
            // through native setters, so a value the native side rejects throws after the base
            // copy has already finished.
            ParamEdge = fviLineHoughCorrelationEdge.ParamEdge;
            BorderMode = fviLineHoughCorrelationEdge.BorderMode;
            ContinueOption = fviLineHoughCorrelationEdge.ContinueOption;
            return this;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                CFviLineHoughCorrelationEdge fviLineHoughCorrelationEdge = (CFviLineHoughCorrelationEdge)@object;
                // These three settings must all match before the base comparison of result,
                // parameters and error settings runs.
                if (ParamEdge != fviLineHoughCorrelationEdge.ParamEdge)
                {
                    return false;
                }
                if (BorderMode != fviLineHoughCorrelationEdge.BorderMode)
                {
                    return false;
                }
                if (ContinueOption != fviLineHoughCorrelationEdge.ContinueOption)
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

        public override int GetHashCode()
        {
            // Constant hash, matching the other types in this hierarchy; every instance shares it.
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviLineHoughCorrelationEdge ope1, CFviLineHoughCorrelationEdge ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviLineHoughCorrelationEdge ope1, CFviLineHoughCorrelationEdge ope2)
        {
            return !(ope1 == ope2);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // The base call also writes the native result pointer; the edge parameters are pushed
            // after it.
            base.SaveToBody();
            ParamEdge.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // The base state is pulled back first, then the edge parameters.
            base.LoadFromBody();
            ParamEdge.LoadFromBody();
        }

        [CFviDescription("P:DRAVELIN.Hough.CFviLineHoughCorrelationEdge.BorderMode")]
        [Category("Parameter")]
        public virtual unsafe BorderMode BorderMode
        {
            get
            {
                // The native int is cast to BorderMode without a range check, so a numeric value
                // with no enum name can come back.
                return (BorderMode)((CFvLineHoughCorrelationEdge*)Body.ToPointer())->GetBorderMode();
            }
            set
            {
                // Casting to int passes any enum value, named or not; whether it is accepted is
                // decided by the native setter alone.
                if (!((CFvLineHoughCorrelationEdge*)Body.ToPointer())->SetBorderMode((int)value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHoughCorrelationEdge::BorderMode::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHoughCorrelationEdge.ContinueOption")]
        public virtual unsafe ContinueOption ContinueOption
        {
            get
            {
                // Same int and enum round trip as BorderMode, with the same lack of a range check
                // on read.
                return (ContinueOption)((CFvLineHoughCorrelationEdge*)Body.ToPointer())->GetContinueOption();
            }
            set
            {
                if (!((CFvLineHoughCorrelationEdge*)Body.ToPointer())->SetContinueOption((int)value))
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Hough::CFviLineHoughCorrelationEdge::ContinueOption::set");
                }
            }
        }

        [Category("Parameter")]
        [CFviDescription("P:DRAVELIN.Hough.CFviLineHoughCorrelationEdge.ParamEdge")]
        public virtual CFviEdge2DCorrelationParam ParamEdge
        {
            get
            {
                return m_ParamEdge;
            }
            set
            {
                m_ParamEdge.CopyFrom(value);
            }
        }

        public override void Execute()
        {
            try
            {
                // A CFviException from the base is replaced by one that keeps the ErrorCode but
                // carries this class's location string; the original exception's message and stack
                // trace are not carried over.
                base.Execute();
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "DRAVELIN::Hough::CFviLineHoughCorrelationEdge::Execute");
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool IsValid()
        {
            return base.IsValid();
        }

        public override void Validate(int option)
        {
            try
            {
                // Any CFviException from base validation is reported as NOT_SUPPORTED, whatever
                // its original code; other exception types pass through unchanged.
                base.Validate(option);
            }
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Hough::CFviLineHoughCorrelationEdge::Validate");
            }
        }

        public override void Validate()
        {
            try
            {
                // Same mapping as the overload with an option.
                base.Validate();
            }
            catch (CFviException)
            {
                throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Hough::CFviLineHoughCorrelationEdge::Validate");
            }
        }

        public static unsafe int CheckValidity(CFviImage src)
        {
            // Static check that needs no parser instance: it passes the image's native pointer to
            // the native IsValid and returns that integer result unchanged.
            return CFvLineHoughCorrelationEdge.IsValid(src._fvcl());
        }

        internal unsafe CFvLineHoughCorrelationEdge* _fvcl()
        {
            return (CFvLineHoughCorrelationEdge*)Body.ToPointer();
        }
    }
}
