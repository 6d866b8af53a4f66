/*
 * Wraps a native filter object, reached through Body, that has one source image slot and two
 * destination slots. Its three parameters, Sigma, Threshold and LineMode, are read and written by
 * Module1 calls straight on that native object, so the managed object keeps no copy of them.
 * Cloning, copying, equality and serialization each let the base class handle its part and then go
 * through those three properties. Execute and both Validate overloads call the base class and
 * rethrow any CFviException with this class's location text, keeping the error code.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using FVIL;
using FVIL.Data;
using FVIL.Filter;




namespace DRAVELIN
{
    namespace Filter
    {
        [Serializable]
        public partial class CFviStegerFilter : CFviImageParser
        {
            /// <summary>
            /// Must match the count passed to ResizeSrcImages in SetupImages and in the IntPtr
            /// constructor; change all three together.
            /// </summary>
            public const int SrcImageCount = 1;

            /// <summary>
            /// Two destination slots, where the other filters in this namespace have one;
            /// ResizeDstImages(2) below must agree with it.
            /// </summary>
            public const int DstImageCount = 2;

            
            /// <summary>
            /// Sizes the source and destination slot lists to the constants above; the IntPtr
            /// constructor repeats these two calls inline instead of calling this method.
            /// </summary>
            internal void SetupImages()
            {
                ResizeSrcImages(1);
                ResizeDstImages(2);
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviStegerFilter(IntPtr body)
                : base(body)
            {
                // flag turns true only after both resizes succeed. If either one throws, the
                // finally block disposes the base object before the exception leaves the
                // constructor, so a half-built wrapper does not keep its native body.
                bool flag = default(bool);
                try
                {
                    ResizeSrcImages(1);
                    ResizeDstImages(2);
                    flag = true;
                }
                finally
                {
                    if (!flag)
                    {
                        base.Dispose(true);
                    }
                }
            }

            [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // The base data is written first, then the three parameters under fixed keys; each
                // value is read from the native object at the moment of the call.
                base.GetObjectData(info, context);
                info.AddValue("Sigma", Sigma);
                info.AddValue("Threshold", Threshold);
                info.AddValue("LineMode", LineMode);
            }

            public override object Clone()
            {
                // Builds a fresh instance and pulls every setting across through CopyFrom, so a
                // clone and its source never share parameter state.
                CFviStegerFilter cFviStegerFilter = new CFviStegerFilter();
                cFviStegerFilter.CopyFrom(this);
                return cFviStegerFilter;
            }

            public override object CopyFrom(object @object)
            {
                // Copying an object onto itself returns at once, skipping base.CopyFrom and the
                // property round trips.
                if (object.ReferenceEquals(@object, this))
                {
                    return this;
                }
                base.CopyFrom(@object);
                // The cast comes after base.CopyFrom has run, so an argument of another type
                // throws InvalidCastException with the base part already copied. Each assignment
                // goes through a setter that throws INVALID_PARAMETER if the native side refuses
                // the value.
                CFviStegerFilter cFviStegerFilter = (CFviStegerFilter)@object;
                Sigma = cFviStegerFilter.Sigma;
                Threshold = cFviStegerFilter.Threshold;
                LineMode = cFviStegerFilter.LineMode;
                return this;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public override bool Equals(object @object)
            {
                // IsInstanceOfType is false for null, so null compares unequal; an object of this
                // runtime type or of a derived type passes on.
                if (!GetType().IsInstanceOfType(@object))
                {
                    return false;
                }
                try
                {
                    CFviStegerFilter cFviStegerFilter = (CFviStegerFilter)@object;
                    // The parameters are compared before the base part, and the doubles are
                    // compared exactly, so values that differ only by rounding count as different.
                    if (Sigma != cFviStegerFilter.Sigma)
                    {
                        return false;
                    }
                    if (Threshold != cFviStegerFilter.Threshold)
                    {
                        return false;
                    }
                    if (LineMode != cFviStegerFilter.LineMode)
                    {
                        return false;
                    }
                    return base.Equals(@object);
                }
                catch (Exception ex)
                {
                    // Any exception raised while reading the native properties or inside
                    // base.Equals is swallowed and reported as not equal.
                    return false;
                }
            }

            public override int GetHashCode()
            {
                // Returning a constant keeps the rule that equal objects share a hash code,
                // because every instance returns 0.
                return 0;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator ==(CFviStegerFilter ope1, CFviStegerFilter ope2)
            {
                // Null on the left equals only null on the right; otherwise Equals decides, and it
                // returns false for a null right side.
                if (object.ReferenceEquals(ope1, null))
                {
                    return object.ReferenceEquals(ope2, null);
                }
                return ope1.Equals(ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator !=(CFviStegerFilter ope1, CFviStegerFilter ope2)
            {
                // Defined as the exact negation of ==, so the two operators can never disagree.
                return !(ope1 == ope2);
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void SaveToBody()
            {
                // The parameter properties write to the native object directly, so this override
                // adds nothing beyond the base.
                base.SaveToBody();
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void LoadFromBody()
            {
                base.LoadFromBody();
            }

            public override void Execute()
            {
                try
                {
                    // A CFviException from the base is replaced by a new one that keeps ErrorCode
                    // but carries this method's location text; the original exception object is
                    // not attached.
                    base.Execute();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviStegerFilter::Execute");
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
                    // Wrapped the same way as Execute: the error code passes through unchanged and
                    // only the location text changes.
                    base.Validate(option);
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviStegerFilter::Validate");
                }
            }

            public override void Validate()
            {
                try
                {
                    base.Validate();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviStegerFilter::Validate");
                }
            }

            public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
            {
                // Hands the native pointer of the source image to the native check and returns its
                // int result unchanged. It is static, so it needs no filter instance.
                return Module1.CheckStegerFilterSource(src._fvcl());
            }

            [CFviDescription("P:DRAVELIN.Filter.CFviStegerFilter.Sigma")]
            [Category("Parameter")]
            public virtual unsafe double Sigma
            {
                get
                {
                    return Module1.GetSigma((FVCL.Filter.CFvStegerFilter*)Body.ToPointer());
                }
                set
                {
                    // The native setter returns false when it refuses the value, and that false
                    // becomes an INVALID_PARAMETER exception naming this setter.
                    if (Module1.SetSigma((FVCL.Filter.CFvStegerFilter*)Body.ToPointer(), value))
                    {
                        return;
                    }
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviStegerFilter::Sigma::set");
                }
            }

            [CFviDescription("P:DRAVELIN.Filter.CFviStegerFilter.Threshold")]
            [Category("Parameter")]
            public virtual unsafe double Threshold
            {
                get
                {
                    return Module1.GetThreshold((FVCL.Filter.CFvStegerFilter*)Body.ToPointer());
                }
                set
                {
                    if (Module1.SetThreshold((FVCL.Filter.CFvStegerFilter*)Body.ToPointer(), value))
                    {
                        return;
                    }
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviStegerFilter::Threshold::set");
                }
            }

            [CFviDescription("P:DRAVELIN.Filter.CFviStegerFilter.LineMode")]
            [Category("Parameter")]
            public virtual unsafe LineMode LineMode
            {
                get
                {
                    // The native side holds the mode as an integer, which is cast back to LineMode
                    // without checking that it is a defined member.
                    return (LineMode)Module1.GetLineMode((FVCL.Filter.CFvStegerFilter*)Body.ToPointer());
                }
                set
                {
                    // The enum goes across as its Int32 value; a false return becomes
                    // INVALID_PARAMETER.
                    if (!Module1.SetLineMode((FVCL.Filter.CFvStegerFilter*)Body.ToPointer(), (Int32)value))
                    {
                        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviStegerFilter::LineMode::set");
                    }
                }
            }

            internal unsafe FVCL.Filter.CFvStegerFilter* _fvcl()
            {
                // Returns the same typed pointer that the properties build inline, for use by code
                // inside this assembly.
                return (FVCL.Filter.CFvStegerFilter*)Body.ToPointer();
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
                // When A_0 is true, the return inside try still runs the finally, so
                // base.Dispose(true) is called once on that path. When A_0 is false, control falls
                // through to base.Dispose(false).
                if (A_0)
                {
                    try
                    {
                        return;
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                base.Dispose(false);
            }
        }


    }
}
