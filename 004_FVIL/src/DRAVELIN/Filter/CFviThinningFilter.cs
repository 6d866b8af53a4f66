/*
 * Wraps a native filter object, reached through Body, that has one source and one destination
 * image slot. Its two parameters, ObjectColor and ThinningMode, are enums that go to the native
 * side as Int32 values and come back from it by a cast. Copying, cloning, equality and
 * serialization let the base class do its part and then move these two properties. Execute and
 * both Validate overloads rethrow base failures under this class's location text, keeping the
 * error code.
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
        public partial class CFviThinningFilter : CFviImageParser
        {
            /// <summary>
            /// Must match ResizeSrcImages(1) in SetupImages and in the IntPtr constructor.
            /// </summary>
            public const int SrcImageCount = 1;

            /// <summary>
            /// Must match ResizeDstImages(1) in both places.
            /// </summary>
            public const int DstImageCount = 1;

            
            /// <summary>
            /// Sizes the slot lists to the constants above; the IntPtr constructor repeats these
            /// calls inline instead of calling this method.
            /// </summary>
            internal void SetupImages()
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviThinningFilter(IntPtr body)
                : base(body)
            {
                // flag is set only after both resizes succeed; if either throws, the finally block
                // disposes the base object before the exception propagates.
                bool flag = default(bool);
                try
                {
                    ResizeSrcImages(1);
                    ResizeDstImages(1);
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
                base.GetObjectData(info, context);
                // Written after the base data under fixed keys; the enum values are read live from
                // the native object.
                info.AddValue("ObjectColor", ObjectColor);
                info.AddValue("ThinningMode", ThinningMode);
            }

            public override object Clone()
            {
                // The new instance receives every setting through CopyFrom, so it holds its own
                // copy of each parameter.
                CFviThinningFilter cFviThinningFilter = new CFviThinningFilter();
                cFviThinningFilter.CopyFrom(this);
                return cFviThinningFilter;
            }

            public override object CopyFrom(object @object)
            {
                // Self-copy returns immediately without touching the native object.
                if (object.ReferenceEquals(@object, this))
                {
                    return this;
                }
                base.CopyFrom(@object);
                // The cast comes after base.CopyFrom, so an argument of another type throws
                // InvalidCastException with the base part already copied. Either setter can throw
                // INVALID_PARAMETER if the native side refuses the value.
                CFviThinningFilter cFviThinningFilter = (CFviThinningFilter)@object;
                ObjectColor = cFviThinningFilter.ObjectColor;
                ThinningMode = cFviThinningFilter.ThinningMode;
                return this;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public override bool Equals(object @object)
            {
                // False for null, and true for this runtime type or a type derived from it.
                if (!GetType().IsInstanceOfType(@object))
                {
                    return false;
                }
                try
                {
                    CFviThinningFilter cFviThinningFilter = (CFviThinningFilter)@object;
                    // The enums are compared first; only when both match does the base comparison
                    // run.
                    if (ObjectColor != cFviThinningFilter.ObjectColor)
                    {
                        return false;
                    }
                    if (ThinningMode != cFviThinningFilter.ThinningMode)
                    {
                        return false;
                    }
                    return base.Equals(@object);
                }
                catch (Exception ex)
                {
                    // Any exception during the comparison yields false instead of propagating.
                    return false;
                }
            }

            public override int GetHashCode()
            {
                // Every instance hashes to 0, which keeps equal objects' hash codes equal.
                return 0;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator ==(CFviThinningFilter ope1, CFviThinningFilter ope2)
            {
                // Null equals only null; otherwise Equals decides, and it returns false for a null
                // right side.
                if (object.ReferenceEquals(ope1, null))
                {
                    return object.ReferenceEquals(ope2, null);
                }
                return ope1.Equals(ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator !=(CFviThinningFilter ope1, CFviThinningFilter ope2)
            {
                // The exact negation of ==.
                return !(ope1 == ope2);
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void SaveToBody()
            {
                // Both parameters live in the native object, so there is nothing extra to save
                // here.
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
                    // The error code is kept, and only the location text is replaced with this
                    // method's name.
                    base.Execute();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviThinningFilter::Execute");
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
                    // Same rewrapping as Execute; the base's error code is kept.
                    base.Validate(option);
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviThinningFilter::Validate");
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
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviThinningFilter::Validate");
                }
            }

            public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
            {
                // Passes the source image's native pointer to the native check and returns its int
                // result as is; it needs no filter instance.
                return Module1.CheckThinningFilterSource(src._fvcl());
            }

            [CFviDescription("P:DRAVELIN.Filter.CFviThinningFilter.ObjectColor")]
            [Category("Parameter")]
            public virtual unsafe ObjectColor ObjectColor
            {
                get
                {
                    // The stored integer is cast to ObjectColor without a check that it names a
                    // defined member.
                    return (ObjectColor)Module1.GetObjectColor((FVCL.Filter.CFvThinningFilter*)Body.ToPointer());
                }
                set
                {
                    // A false return from the native setter becomes INVALID_PARAMETER.
                    if (Module1.SetObjectColor((FVCL.Filter.CFvThinningFilter*)Body.ToPointer(), (Int32)value))
                    {
                        return;
                    }
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviThinningFilter::ObjectColor::set");
                }
            }

            [Category("Parameter")]
            [CFviDescription("P:DRAVELIN.Filter.CFviThinningFilter.ThinningMode")]
            public virtual unsafe ThinningMode ThinningMode
            {
                get
                {
                    return (ThinningMode)Module1.GetThinningMode((FVCL.Filter.CFvThinningFilter*)Body.ToPointer());
                }
                set
                {
                    // Same pattern as ObjectColor: an Int32 goes in, and false becomes
                    // INVALID_PARAMETER.
                    if (Module1.SetThinningMode((FVCL.Filter.CFvThinningFilter*)Body.ToPointer(), (Int32)value))
                    {
                        return;
                    }
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::Filter::CFviThinningFilter::ThinningMode::set");
                }
            }

            internal unsafe FVCL.Filter.CFvThinningFilter* _fvcl()
            {
                // The same typed pointer that the properties build inline, exposed within this
                // assembly.
                return (FVCL.Filter.CFvThinningFilter*)Body.ToPointer();
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
                // For A_0 true, the finally runs base.Dispose(true) even though the try returns;
                // for false, base.Dispose(false) runs.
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
