/*
 * Wraps a native filter object, reached through Body, that has one source and one destination
 * image slot, and carries two settings, Neib and Color, through cloning, copying, equality and
 * serialization. Two static checks hand a source or a destination image's native pointer to
 * Module1 and return the integer result. Construction releases the native body if slot setup
 * fails. Execute keeps the base's error code, while both Validate overloads replace it with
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
        public partial class CFviZeroCross : CFviFilter
        {
            /// <summary>
            /// Must match ResizeSrcImages(1) in SetupImages.
            /// </summary>
            public const int SrcImageCount = 1;

            public const int DstImageCount = 1;

            
            /// <summary>
            /// Called by the constructor, so this is the one place that sets the slot counts at
            /// construction.
            /// </summary>
            internal void SetupImages()
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }

            internal unsafe FVCL.Filter.CFvZeroCross* _fvcl()
            {
                return (FVCL.Filter.CFvZeroCross*)Body.ToPointer();
            }

            /// <summary>
            /// If SetupImages throws, _free_body runs and the exception is rethrown; flag stays
            /// false, so the finally block then also calls base.Dispose(true).
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviZeroCross(IntPtr body)
                : base(body)
            {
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
                // Neib and Color are written after the base data under keys of the same names.
                base.GetObjectData(info, context);
                info.AddValue("Neib", Neib);
                info.AddValue("Color", Color);
            }

            public override object Clone()
            {
                // The clone gets its settings only through CopyFrom.
                CFviZeroCross cFviZeroCross = new CFviZeroCross();
                cFviZeroCross.CopyFrom(this);
                return cFviZeroCross;
            }

            public override object CopyFrom(object @object)
            {
                // Self-copy is a no-op that returns this.
                if (object.ReferenceEquals(@object, this))
                {
                    return this;
                }
                // The cast comes before base.CopyFrom, so an argument of the wrong type throws
                // before this object is changed.
                CFviZeroCross cFviZeroCross = (CFviZeroCross)@object;
                base.CopyFrom(cFviZeroCross);
                Neib = cFviZeroCross.Neib;
                Color = cFviZeroCross.Color;
                return this;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator ==(CFviZeroCross ope1, CFviZeroCross ope2)
            {
                // Null equals only null; otherwise Equals decides.
                if (object.ReferenceEquals(ope1, null))
                {
                    return object.ReferenceEquals(ope2, null);
                }
                return ope1.Equals(ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator !=(CFviZeroCross ope1, CFviZeroCross ope2)
            {
                return !(ope1 == ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public override bool Equals(object @object)
            {
                // Null, and any object that is not of this runtime type or a derived type,
                // compares unequal.
                if (!GetType().IsInstanceOfType(@object))
                {
                    return false;
                }
                try
                {
                    CFviZeroCross cFviZeroCross = (CFviZeroCross)@object;
                    // Neib and Color must both match before the base comparison runs.
                    if (Neib != cFviZeroCross.Neib)
                    {
                        return false;
                    }
                    if (Color != cFviZeroCross.Color)
                    {
                        return false;
                    }
                    return base.Equals(cFviZeroCross);
                }
                catch (Exception ex)
                {
                    // Any exception during the comparison yields false.
                    return false;
                }
            }

            public override int GetHashCode()
            {
                // Constant 0 for every instance, so equal objects always share a hash code.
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
                    // A failure keeps its ErrorCode and gets this method's location text.
                    base.Execute();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviZeroCross::Execute");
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
                    // Whatever code the base reported, the caller sees NOT_SUPPORTED.
                    base.Validate(option);
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviZeroCross::Validate");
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
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviZeroCross::Validate");
                }
            }

            public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
            {
                // Checks a candidate source image through its raw Body pointer and returns the
                // native int result unchanged.
                return Module1.CheckZeroCrossSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
            }

            public static unsafe int CheckValidityDst(FVIL.Data.CFviImage dst)
            {
                // The destination image has its own native check, separate from the source check
                // above; the result is returned as is.
                return Module1.CheckZeroCrossDestination((FVCL.Data.CFvImage*)dst.Body.ToPointer());
            }

            [HandleProcessCorruptedStateExceptions]
            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
                // For A_0 true, the finally calls base.Dispose(true) as the try returns; for
                // false, base.Dispose(false) runs.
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
