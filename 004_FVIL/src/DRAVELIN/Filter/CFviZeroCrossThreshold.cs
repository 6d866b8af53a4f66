/*
 * Wraps a native filter object, reached through Body, that has one source and one destination
 * image slot, and carries three settings, Neib, Color and Threshold, through cloning, copying,
 * equality and serialization. Static checks pass a source or a destination image's native pointer
 * to Module1 and return the integer verdict. The constructor sizes the slots and frees the native
 * body if that fails. Execute keeps the base error code, while Validate maps every base failure to
 * NOT_SUPPORTED.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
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
        public partial class CFviZeroCrossThreshold : CFviFilter
        {
            /// <summary>
            /// Must match ResizeSrcImages(1) in SetupImages.
            /// </summary>
            public const int SrcImageCount = 1;

            public const int DstImageCount = 1;

            
            /// <summary>
            /// The constructor relies on this method to size both slot lists.
            /// </summary>
            internal void SetupImages()
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }

            internal unsafe FVCL.Filter.CFvZeroCrossThreshold* _fvcl()
            {
                return (FVCL.Filter.CFvZeroCrossThreshold*)Body.ToPointer();
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviZeroCrossThreshold(IntPtr body)
                : base(body)
            {
                // A SetupImages failure first calls _free_body and rethrows; flag then stays
                // false, so base.Dispose(true) also runs in the finally block.
                bool flag = default(bool);
                try
                {
                    try
                    {
                        SetupImages();
                    }
                    catch (Exception ex)
                    {
                        _free_body();
                        throw ex;
                    }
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
                // The base data first, then the three settings under keys of the same names.
                base.GetObjectData(info, context);
                info.AddValue("Neib", Neib);
                info.AddValue("Color", Color);
                info.AddValue("Threshold", Threshold);
            }

            public override object Clone()
            {
                // A fresh instance filled through CopyFrom, so it holds its own copy of every
                // setting.
                CFviZeroCrossThreshold cFviZeroCrossThreshold = new CFviZeroCrossThreshold();
                cFviZeroCrossThreshold.CopyFrom(this);
                return cFviZeroCrossThreshold;
            }

            public override object CopyFrom(object @object)
            {
                // Self-copy returns without doing any work.
                if (object.ReferenceEquals(@object, this))
                {
                    return this;
                }
                // The cast precedes base.CopyFrom, so a wrong-typed argument fails before anything
                // is copied; the three assignments then run in order, and a setter that throws
                // leaves the later settings uncopied.
                CFviZeroCrossThreshold cFviZeroCrossThreshold = (CFviZeroCrossThreshold)@object;
                base.CopyFrom(cFviZeroCrossThreshold);
                Neib = cFviZeroCrossThreshold.Neib;
                Color = cFviZeroCrossThreshold.Color;
                Threshold = cFviZeroCrossThreshold.Threshold;
                return this;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator ==(CFviZeroCrossThreshold ope1, CFviZeroCrossThreshold ope2)
            {
                // Null equals only null; otherwise the left operand's Equals decides.
                if (object.ReferenceEquals(ope1, null))
                {
                    return object.ReferenceEquals(ope2, null);
                }
                return ope1.Equals(ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator !=(CFviZeroCrossThreshold ope1, CFviZeroCrossThreshold ope2)
            {
                return !(ope1 == ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public override bool Equals(object @object)
            {
                // Null and unrelated types return false; an object of this runtime type or a
                // derived type goes on.
                if (!GetType().IsInstanceOfType(@object))
                {
                    return false;
                }
                try
                {
                    CFviZeroCrossThreshold cFviZeroCrossThreshold = (CFviZeroCrossThreshold)@object;
                    // The three settings are checked in order and the first mismatch returns
                    // false; the base comparison runs last.
                    if (Neib != cFviZeroCrossThreshold.Neib)
                    {
                        return false;
                    }
                    if (Color != cFviZeroCrossThreshold.Color)
                    {
                        return false;
                    }
                    if (Threshold != cFviZeroCrossThreshold.Threshold)
                    {
                        return false;
                    }
                    return base.Equals(@object);
                }
                catch (Exception ex)
                {
                    // Any exception in the comparison is reported as not equal.
                    return false;
                }
            }

            public override int GetHashCode()
            {
                // Every instance returns 0, which keeps hashing consistent with Equals.
                return 0;
            }

            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override void SaveToBody()
            {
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
                    // The base error code is kept, and the location becomes this method's name.
                    base.Execute();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviZeroCrossThreshold::Execute");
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
                    // Every base CFviException is reported as NOT_SUPPORTED, and the original code
                    // is dropped.
                    base.Validate(option);
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviZeroCrossThreshold::Validate");
                }
            }

            public override void Validate()
            {
                try
                {
                    base.Validate();
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviZeroCrossThreshold::Validate");
                }
            }

            public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
            {
                // Checks a source image through its raw Body pointer and returns the native int
                // result.
                return Module1.CheckZeroCrossThresholdSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }

            public static unsafe int CheckValidityDst(FVIL.Data.CFviImage dst)
            {
                // A separate native check for the destination image, whose result is returned
                // unchanged.
                return Module1.CheckZeroCrossThresholdDestination((FVCL.Data.CFvImage*)dst.Body.ToPointer());
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
                // For A_0 true, base.Dispose(true) runs in the finally as the try returns;
                // otherwise base.Dispose(false) runs.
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
