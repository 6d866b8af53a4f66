/*
 * Managed wrappers over native image-processing objects. Each instance reaches its native body
 * through the inherited Body handle, and reads or writes settings on it through Module1 calls on a
 * typed pointer. CFviFilter is an abstract base that adds border mode and border value to the
 * image parser. CFviAnyCross and CFviAnyCrossThreshold build on CFviFilter, while
 * CFviAddNoiseUniform derives straight from the parser. Each concrete class sizes its source and
 * destination image lists to one when constructed. Copying and serialization handle the base level
 * first and then the class's own parameters, while equality checks the class's own parameters
 * before the base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace FVIL.Filter
{
    [Serializable()]
    public partial class CFviAddNoiseUniform : FVIL.CFviImageParser
    {
        /// <summary>
        /// Number of source and destination images the filter works on; _Constructor passes the
        /// literal 1 rather than these constants, so changing a constant alone does not resize the
        /// image lists.
        /// </summary>
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        /// <summary>
        /// Shared setup run by the body constructor: it resizes the inherited source and
        /// destination image lists to one entry each before any Execute call relies on them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal void _Constructor()
        {
            unsafe
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }
        }

        /// <summary>
        /// Reinterprets the Body handle as a typed native pointer without checking it. The result
        /// is only meaningful while the body is alive, so it must not be kept past Dispose.
        /// </summary>
        internal unsafe FVCL.Filter.CFvAddNoiseUniform* _fvcl()
        {
            unsafe
            {
                IntPtr t_body;
                t_body = Body;
                return (FVCL.Filter.CFvAddNoiseUniform*)(t_body).ToPointer();
            }
        }
        /// <summary>
        /// Wraps an existing native body. If _Constructor throws, _free_body runs first and the
        /// exception is rethrown; the finally block then disposes the base, so a half-built object
        /// never stays alive holding the body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviAddNoiseUniform(IntPtr body)
            : base(body)
        {
            // Stays false unless _Constructor returns normally; the finally block reads it to
            // decide whether to dispose.
            bool constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception)
                {
                    _free_body();
                    throw;
                }
                constructed = true;
            }
            finally {
                if (constructed == false) base.Dispose(true);
            }
        }
        /// <summary>
        /// Writes the base parser's state and then Low, High and Seed under those exact key
        /// strings. Each value is boxed to object before it is added, so any reader of the stream
        /// must use the same keys and expect the same value types.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                object v;
                v = this.Low;
                info.AddValue("Low", v);
            }
            {
                object v;
                v = this.High;
                info.AddValue("High", v);
            }
            {
                object v;
                v = this.Seed;
                info.AddValue("Seed", v);
            }
        }
        /// <summary>
        /// Has nothing to release; it is kept so that Dispose(true) follows the same sequence in
        /// every class of this hierarchy.
        /// </summary>
        private void ReleaseManaged()
        {
        }
        /// <summary>
        /// Produces an independent instance of the same class. A new object gets its own body, then
        /// CopyFrom copies the parser state and the three noise parameters into it.
        /// </summary>
        public override object Clone()
        {
            unsafe
            {
                CFviAddNoiseUniform ret;
                ret = new CFviAddNoiseUniform();
                ret.CopyFrom(this);
                return ret;
            }
        }
        /// <summary>
        /// Copying onto itself returns at once. Otherwise the cast happens before any assignment,
        /// so an argument of the wrong type throws InvalidCastException and this object is left
        /// unchanged.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            unsafe
            {
                if (Object.ReferenceEquals(@object, this)) return this;
                CFviAddNoiseUniform t_o;
                t_o = (CFviAddNoiseUniform)@object;
                // Base state is copied before the noise parameters are assigned.
                base.CopyFrom(t_o);
                this.Low = t_o.Low;
                this.High = t_o.High;
                this.Seed = t_o.Seed;
                return this;
            }
        }
        /// <summary>
        /// Both null compares equal. A null left side with a non-null right side is unequal.
        /// Otherwise the result comes from Equals, which returns false for a null right side
        /// because IsInstanceOfType(null) is false.
        /// </summary>
        public static bool operator ==(CFviAddNoiseUniform ope1, CFviAddNoiseUniform ope2)
        {
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// Defined as the exact negation of ==, so the two operators can never disagree.
        /// </summary>
        public static bool operator != (CFviAddNoiseUniform ope1, CFviAddNoiseUniform ope2)
        {
            return (ope1 == ope2) ? false : true;
        }
        /// <summary>
        /// Compares Low, High and Seed first, returning false at the first mismatch, and only then
        /// defers to the base comparison. Any exception raised while comparing is turned into false
        /// rather than propagated.
        /// </summary>
        public override bool Equals(object @object)
        {
            unsafe
            {
                // The check passes for the same runtime type or a subclass of it. It rejects null
                // and unrelated types before the cast can throw.
                if (!(GetType().IsInstanceOfType(@object))) return false;
                try
                {
                    CFviAddNoiseUniform t_obj;
                    t_obj = (CFviAddNoiseUniform)@object;
                    if (this.Low != t_obj.Low) return false;
                    if (this.High != t_obj.High) return false;
                    if (this.Seed != t_obj.Seed) return false;
                    return base.Equals(t_obj);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns a constant so that any two objects Equals treats as equal always share a hash
        /// code, even after parameters change. As a result, all instances fall into a single bucket
        /// in hashed collections.
        /// </summary>
        public override int GetHashCode()
        {
            unsafe
            {
                return 0;
            }
        }
        /// <summary>
        /// Adds no parameter handling of its own and only forwards to the parser.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            unsafe
            {
                base.SaveToBody();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            unsafe
            {
                base.LoadFromBody();
            }
        }
        /// <summary>
        /// Runs the parser's processing. A CFviException keeps its error code but is rethrown with
        /// this class's Execute location text, while other exception types pass through unchanged.
        /// </summary>
        public override void Execute()
        {
            unsafe
            {
                try
                {
                    base.Execute();
                    return;
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviAddNoiseUniform::Execute");
                }
            }
        }
        /// <summary>
        /// Validity is decided entirely by the parser; this class adds no extra checks.
        /// </summary>
        public override bool IsValid()
        {
            unsafe
            {
                return base.IsValid();
            }
        }
        /// <summary>
        /// Any CFviException from the base check is replaced by NOT_SUPPORTED carrying this class's
        /// location. The original error code is dropped here, unlike in Execute.
        /// </summary>
        public override void Validate(int option)
        {
            unsafe
            {
                try
                {
                    base.Validate(option);
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseUniform::Validate");
                }
            }
        }
        /// <summary>
        /// Same mapping as the option overload: any CFviException from the base becomes
        /// NOT_SUPPORTED.
        /// </summary>
        public override void Validate()
        {
            unsafe
            {
                try
                {
                    base.Validate();
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAddNoiseUniform::Validate");
                }
            }
        }
        /// <summary>
        /// Asks the native side whether an image can serve as this filter's source and returns its
        /// integer result without interpreting it. A null src throws NullReferenceException when
        /// Body is read, before any native call.
        /// </summary>
        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            unsafe
            {
                IntPtr t_src;
                t_src = src.Body;
                return Module1.CheckAddNoiseUniformSource((FVCL.Data.CFvImage*)(t_src).ToPointer());
            }
        }
        /// <summary>
        /// On the disposing path, the finally block makes sure base.Dispose(true) runs even if
        /// ReleaseManaged throws. The non-disposing path skips managed cleanup and releases only
        /// through the base.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    try
                    {
                        this.ReleaseManaged();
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
    /// <summary>
    /// Abstract base for filters with border handling. BorderMode and BorderValue are stored only
    /// in the native body, so their getters and setters read and write it directly instead of using
    /// managed fields.
    /// </summary>
    [Serializable()]
    public abstract class CFviFilter : FVIL.CFviImageParser
    {
        /// <summary>
        /// Writes the parser state and then BorderMode and BorderValue; derived classes call this
        /// first and then append their own keys.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                object v;
                v = this.BorderMode;
                info.AddValue("BorderMode", v);
            }
            {
                object v;
                v = this.BorderValue;
                info.AddValue("BorderValue", v);
            }
        }
        /// <summary>
        /// Adds no setup of its own; image list sizing is left to each concrete subclass.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviFilter(IntPtr body)
            : base(body)
        {
        }
        private void ReleaseManaged()
        {
        }
        /// <summary>
        /// Here the base copy runs before the cast to CFviFilter, and only after that are the
        /// border settings copied. Subclasses cast first and then call into this method through
        /// base.CopyFrom.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            unsafe
            {
                if (Object.ReferenceEquals(@object, this)) return this;
                base.CopyFrom(@object);
                CFviFilter t_o;
                t_o = (CFviFilter)@object;
                this.BorderMode = t_o.BorderMode;
                this.BorderValue = t_o.BorderValue;
                return this;
            }
        }
        /// <summary>
        /// Border settings are compared before deferring to the parser's comparison; mismatched
        /// types and exceptions both give false.
        /// </summary>
        public override bool Equals(object @object)
        {
            unsafe
            {
                if (!(GetType().IsInstanceOfType(@object))) return false;
                try
                {
                    CFviFilter t_obj;
                    t_obj = (CFviFilter)@object;
                    if (this.BorderMode != t_obj.BorderMode) return false;
                    if (this.BorderValue != t_obj.BorderValue) return false;
                    return base.Equals(@object);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// A constant hash keeps the hash code consistent with Equals, which depends on mutable
        /// border settings.
        /// </summary>
        public override int GetHashCode()
        {
            unsafe
            {
                return 0;
            }
        }
        public static bool operator ==(CFviFilter ope1, CFviFilter ope2)
        {
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        public static bool operator != (CFviFilter ope1, CFviFilter ope2)
        {
            return (ope1 == ope2) ? false : true;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            unsafe
            {
                base.SaveToBody();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            unsafe
            {
                base.LoadFromBody();
            }
        }
        /// <summary>
        /// Reads and writes the border mode on the native body. The enum value is converted to int
        /// on the way in and cast back on the way out, so it must map onto the native integer
        /// codes.
        /// </summary>
        [CFviDescription("P:FVIL.Filter.CFviFilter.BorderMode")]
        [CategoryAttribute("Parameter")]
        public virtual FVIL.Filter.BorderMode BorderMode
        {
            get
            {
                unsafe
                {
                    IntPtr t_body;
                    t_body = Body;
                    return (FVIL.Filter.BorderMode)Module1.GetBorderMode((FVCL.Filter.CFvFilter*)(t_body).ToPointer());
                }
            }
            // A false return from the native setter becomes INVALID_PARAMETER, and the stored mode
            // stays as the native side left it.
            set
            {
                unsafe
                {
                    IntPtr t_body;
                    t_body = Body;
                    if (!Module1.SetBorderMode((FVCL.Filter.CFvFilter*)(t_body).ToPointer(), (int)value)) throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviFilter::BorderMode::set");
                }
            }
        }
        /// <summary>
        /// Border value kept on the native body as a double. Like BorderMode, it has no managed
        /// copy, so reading it always reflects the body's current state.
        /// </summary>
        [CategoryAttribute("Parameter")]
        [CFviDescription("P:FVIL.Filter.CFviFilter.BorderValue")]
        public virtual double BorderValue
        {
            get
            {
                unsafe
                {
                    IntPtr t_body;
                    t_body = Body;
                    return Module1.GetBorderValue((FVCL.Filter.CFvFilter*)(t_body).ToPointer());
                }
            }
            set
            {
                unsafe
                {
                    IntPtr t_body;
                    t_body = Body;
                    // A value the native side refuses raises INVALID_PARAMETER instead of being
                    // silently ignored.
                    if (!Module1.SetBorderValue((FVCL.Filter.CFvFilter*)(t_body).ToPointer(), value)) throw new FVIL.CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Filter::CFviFilter::BorderValue::set");
                }
            }
        }
        /// <summary>
        /// Typed view of the body as the common filter type. Subclasses declare their own _fvcl
        /// with a narrower pointer type, so which one is used depends on the static type at the
        /// call site.
        /// </summary>
        internal unsafe FVCL.Filter.CFvFilter* _fvcl()
        {
            unsafe
            {
                IntPtr t_body;
                t_body = Body;
                return (FVCL.Filter.CFvFilter*)(t_body).ToPointer();
            }
        }
        /// <summary>
        /// Same disposal order as the concrete classes: managed cleanup, then base disposal in a
        /// finally block.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    try
                    {
                        this.ReleaseManaged();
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
    [Serializable()]
    public partial class CFviAnyCross : FVIL.Filter.CFviFilter
    {
        /// <summary>
        /// One source and one destination image; each has its own static check method below.
        /// </summary>
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        /// <summary>
        /// Sizes both image lists to one; it runs after the CFviFilter base constructor has
        /// received the body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal void _Constructor()
        {
            unsafe
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }
        }

        /// <summary>
        /// Pointer typed for this filter's native class; nothing checks that the body actually is
        /// one.
        /// </summary>
        internal unsafe FVCL.Filter.CFvAnyCross* _fvcl()
        {
            unsafe
            {
                IntPtr t_body;
                t_body = Body;
                return (FVCL.Filter.CFvAnyCross*)(t_body).ToPointer();
            }
        }
        /// <summary>
        /// Failure handling matches the other body constructors: _free_body, rethrow, then base
        /// disposal through the constructed flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviAnyCross(IntPtr body)
            : base(body)
        {
            bool constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception)
                {
                    _free_body();
                    throw;
                }
                constructed = true;
            }
            finally {
                if (constructed == false) base.Dispose(true);
            }
        }
        /// <summary>
        /// Stores Neib, Bias and Color after the border settings and parser state written by the
        /// base.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                object v;
                v = this.Neib;
                info.AddValue("Neib", v);
            }
            {
                object v;
                v = this.Bias;
                info.AddValue("Bias", v);
            }
            {
                object v;
                v = this.Color;
                info.AddValue("Color", v);
            }
        }
        private void ReleaseManaged()
        {
        }
        /// <summary>
        /// The copy gets a new body and then receives every level of state through CopyFrom:
        /// parser, border settings and then this class's parameters.
        /// </summary>
        public override object Clone()
        {
            unsafe
            {
                CFviAnyCross ret;
                ret = new CFviAnyCross();
                ret.CopyFrom(this);
                return ret;
            }
        }
        /// <summary>
        /// Through base.CopyFrom the border settings and parser state are copied before Neib, Bias
        /// and Color.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            unsafe
            {
                if (Object.ReferenceEquals(@object, this)) return this;
                CFviAnyCross t_o;
                t_o = (CFviAnyCross)@object;
                base.CopyFrom(t_o);
                this.Neib = t_o.Neib;
                this.Bias = t_o.Bias;
                this.Color = t_o.Color;
                return this;
            }
        }
        /// <summary>
        /// Null handling matches the other operator pairs; non-null operands are compared through
        /// Equals.
        /// </summary>
        public static bool operator ==(CFviAnyCross ope1, CFviAnyCross ope2)
        {
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        public static bool operator != (CFviAnyCross ope1, CFviAnyCross ope2)
        {
            return (ope1 == ope2) ? false : true;
        }
        /// <summary>
        /// Checks Neib, Bias and Color, then the border settings and parser state through
        /// base.Equals.
        /// </summary>
        public override bool Equals(object @object)
        {
            unsafe
            {
                if (!(GetType().IsInstanceOfType(@object))) return false;
                try
                {
                    CFviAnyCross t_obj;
                    t_obj = (CFviAnyCross)@object;
                    if (this.Neib != t_obj.Neib) return false;
                    if (this.Bias != t_obj.Bias) return false;
                    if (this.Color != t_obj.Color) return false;
                    return base.Equals(t_obj);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Constant hash, consistent with Equals comparing mutable parameters.
        /// </summary>
        public override int GetHashCode()
        {
            unsafe
            {
                return 0;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            unsafe
            {
                base.SaveToBody();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            unsafe
            {
                base.LoadFromBody();
            }
        }
        /// <summary>
        /// Keeps the native error code and replaces only the location text with this class's
        /// Execute.
        /// </summary>
        public override void Execute()
        {
            unsafe
            {
                try
                {
                    base.Execute();
                    return;
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviAnyCross::Execute");
                }
            }
        }
        public override bool IsValid()
        {
            unsafe
            {
                return base.IsValid();
            }
        }
        /// <summary>
        /// Replaces whatever CFviException the base raises with NOT_SUPPORTED labelled for this
        /// class.
        /// </summary>
        public override void Validate(int option)
        {
            unsafe
            {
                try
                {
                    base.Validate(option);
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAnyCross::Validate");
                }
            }
        }
        public override void Validate()
        {
            unsafe
            {
                try
                {
                    base.Validate();
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAnyCross::Validate");
                }
            }
        }
        /// <summary>
        /// Source compatibility check; the integer result comes straight from the native call.
        /// </summary>
        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            unsafe
            {
                IntPtr t_src;
                t_src = src.Body;
                return Module1.CheckAnyCrossSource((FVCL.Data.CFvImage*)(t_src).ToPointer());
            }
        }
        /// <summary>
        /// Checks an image as the destination, separately from the source check. A null dst throws
        /// NullReferenceException when Body is read.
        /// </summary>
        public static int CheckValidityDst(FVIL.Data.CFviImage dst)
        {
            unsafe
            {
                IntPtr t_dst;
                t_dst = dst.Body;
                return Module1.CheckAnyCrossDestination((FVCL.Data.CFvImage*)(t_dst).ToPointer());
            }
        }
        /// <summary>
        /// The disposing flag selects whether ReleaseManaged runs; the base is disposed on both
        /// paths.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    try
                    {
                        this.ReleaseManaged();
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
    [Serializable()]
    public partial class CFviAnyCrossThreshold : FVIL.Filter.CFviFilter
    {
        /// <summary>
        /// One source and one destination image, as in CFviAnyCross, with Threshold as the added
        /// parameter.
        /// </summary>
        public const int SrcImageCount = 1;
        public const int DstImageCount = 1;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal void _Constructor()
        {
            unsafe
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }
        }

        /// <summary>
        /// Typed pointer to this class's native object, with no type check on the body.
        /// </summary>
        internal unsafe FVCL.Filter.CFvAnyCrossThreshold* _fvcl()
        {
            unsafe
            {
                IntPtr t_body;
                t_body = Body;
                return (FVCL.Filter.CFvAnyCrossThreshold*)(t_body).ToPointer();
            }
        }
        /// <summary>
        /// On failure, setup uses the same free, rethrow and dispose sequence as the other filters.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviAnyCrossThreshold(IntPtr body)
            : base(body)
        {
            bool constructed = false;
            try
            {
                try
                {
                    _Constructor();
                }
                catch (Exception)
                {
                    _free_body();
                    throw;
                }
                constructed = true;
            }
            finally {
                if (constructed == false) base.Dispose(true);
            }
        }
        /// <summary>
        /// Same keys as CFviAnyCross, plus Threshold written last.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            {
                object v;
                v = this.Neib;
                info.AddValue("Neib", v);
            }
            {
                object v;
                v = this.Bias;
                info.AddValue("Bias", v);
            }
            {
                object v;
                v = this.Color;
                info.AddValue("Color", v);
            }
            {
                object v;
                v = this.Threshold;
                info.AddValue("Threshold", v);
            }
        }
        private void ReleaseManaged()
        {
        }
        /// <summary>
        /// The copy gets its own body, and CopyFrom then fills in all four parameters plus the
        /// inherited state.
        /// </summary>
        public override object Clone()
        {
            unsafe
            {
                CFviAnyCrossThreshold ret;
                ret = new CFviAnyCrossThreshold();
                ret.CopyFrom(this);
                return ret;
            }
        }
        /// <summary>
        /// The cast comes first, so a wrong type fails before anything is copied. Threshold is
        /// assigned after the three parameters shared with CFviAnyCross.
        /// </summary>
        public override object CopyFrom(object @object)
        {
            unsafe
            {
                if (Object.ReferenceEquals(@object, this)) return this;
                CFviAnyCrossThreshold t_o;
                t_o = (CFviAnyCrossThreshold)@object;
                base.CopyFrom(t_o);
                this.Neib = t_o.Neib;
                this.Bias = t_o.Bias;
                this.Color = t_o.Color;
                this.Threshold = t_o.Threshold;
                return this;
            }
        }
        public static bool operator ==(CFviAnyCrossThreshold ope1, CFviAnyCrossThreshold ope2)
        {
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }
        public static bool operator != (CFviAnyCrossThreshold ope1, CFviAnyCrossThreshold ope2)
        {
            return (ope1 == ope2) ? false : true;
        }
        /// <summary>
        /// Threshold is compared after Neib, Bias and Color, and then the base levels are checked.
        /// </summary>
        public override bool Equals(object @object)
        {
            unsafe
            {
                if (!(GetType().IsInstanceOfType(@object))) return false;
                try
                {
                    CFviAnyCrossThreshold t_obj;
                    t_obj = (CFviAnyCrossThreshold)@object;
                    if (this.Neib != t_obj.Neib) return false;
                    if (this.Bias != t_obj.Bias) return false;
                    if (this.Color != t_obj.Color) return false;
                    if (this.Threshold != t_obj.Threshold) return false;
                    return base.Equals(t_obj);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Constant hash keeps equal objects hashing equally as parameters change.
        /// </summary>
        public override int GetHashCode()
        {
            unsafe
            {
                return 0;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            unsafe
            {
                base.SaveToBody();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            unsafe
            {
                base.LoadFromBody();
            }
        }
        /// <summary>
        /// Native error code preserved; location text names this class's Execute.
        /// </summary>
        public override void Execute()
        {
            unsafe
            {
                try
                {
                    base.Execute();
                    return;
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Filter::CFviAnyCrossThreshold::Execute");
                }
            }
        }
        public override bool IsValid()
        {
            unsafe
            {
                return base.IsValid();
            }
        }
        /// <summary>
        /// Base CFviException becomes NOT_SUPPORTED for this class.
        /// </summary>
        public override void Validate(int option)
        {
            unsafe
            {
                try
                {
                    base.Validate(option);
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAnyCrossThreshold::Validate");
                }
            }
        }
        public override void Validate()
        {
            unsafe
            {
                try
                {
                    base.Validate();
                    return;
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::Filter::CFviAnyCrossThreshold::Validate");
                }
            }
        }
        /// <summary>
        /// Source check through the native call specific to this filter.
        /// </summary>
        public static int CheckValidity(FVIL.Data.CFviImage src)
        {
            unsafe
            {
                IntPtr t_src;
                t_src = src.Body;
                return Module1.CheckAnyCrossThresholdSource((FVCL.Data.CFvImage*)(t_src).ToPointer());
            }
        }
        /// <summary>
        /// Destination check kept apart from the source check, returning the native integer
        /// unchanged.
        /// </summary>
        public static int CheckValidityDst(FVIL.Data.CFviImage dst)
        {
            unsafe
            {
                IntPtr t_dst;
                t_dst = dst.Body;
                return Module1.CheckAnyCrossThresholdDestination((FVCL.Data.CFvImage*)(t_dst).ToPointer());
            }
        }
        /// <summary>
        /// Managed cleanup first, then base disposal in a finally block; the finalizer path only
        /// disposes the base.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    try
                    {
                        this.ReleaseManaged();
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
}
