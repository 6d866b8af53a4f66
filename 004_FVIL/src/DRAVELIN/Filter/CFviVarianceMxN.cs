/*
 * Wraps a native filter object, reached through Body, that has one source and one destination
 * image slot, and carries two settings, Horz and Vert, through cloning, copying, equality and
 * serialization. Construction sizes the slots and releases the native body if that fails. Execute
 * rethrows base failures with the original error code under its own location text. Both Validate
 * overloads replace whatever code the base reported with NOT_SUPPORTED.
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
        public partial class CFviVarianceMxN : CFviFilter
        {
            /// <summary>
            /// Must match ResizeSrcImages(1) in SetupImages.
            /// </summary>
            public const int SrcImageCount = 1;

            public const int DstImageCount = 1;

            
            /// <summary>
            /// The constructor calls this method, so a change to the slot counts made here reaches
            /// construction too.
            /// </summary>
            internal void SetupImages()
            {
                ResizeSrcImages(1);
                ResizeDstImages(1);
            }

            internal unsafe FVCL.Filter.CFvVarianceMxN* _fvcl()
            {
                return (FVCL.Filter.CFvVarianceMxN*)Body.ToPointer();
            }

            /// <summary>
            /// On a SetupImages failure, _free_body runs first and the exception is rethrown. flag
            /// stays false, so the finally block also calls base.Dispose(true) before the exception
            /// leaves.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviVarianceMxN(IntPtr body)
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
                // The base data comes first, then Horz and Vert under keys of the same names.
                base.GetObjectData(info, context);
                info.AddValue("Horz", Horz);
                info.AddValue("Vert", Vert);
            }

            public override object Clone()
            {
                // Settings reach the new instance only through CopyFrom.
                CFviVarianceMxN cFviVarianceMxN = new CFviVarianceMxN();
                cFviVarianceMxN.CopyFrom(this);
                return cFviVarianceMxN;
            }

            public override object CopyFrom(object @object)
            {
                // Self-copy returns at once.
                if (object.ReferenceEquals(@object, this))
                {
                    return this;
                }
                // Here the cast precedes base.CopyFrom, so an argument of another type throws
                // InvalidCastException before anything on this object changes.
                CFviVarianceMxN cFviVarianceMxN = (CFviVarianceMxN)@object;
                base.CopyFrom(cFviVarianceMxN);
                Horz = cFviVarianceMxN.Horz;
                Vert = cFviVarianceMxN.Vert;
                return this;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static unsafe bool operator ==(CFviVarianceMxN ope1, CFviVarianceMxN ope2)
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
            public static unsafe bool operator !=(CFviVarianceMxN ope1, CFviVarianceMxN ope2)
            {
                return !(ope1 == ope2);
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public override bool Equals(object @object)
            {
                // Rejects null and any object that is not of this runtime type or a type derived
                // from it.
                if (!GetType().IsInstanceOfType(@object))
                {
                    return false;
                }
                try
                {
                    CFviVarianceMxN cFviVarianceMxN = (CFviVarianceMxN)@object;
                    // Horz and Vert are compared before the base part.
                    if (Horz != cFviVarianceMxN.Horz)
                    {
                        return false;
                    }
                    if (Vert != cFviVarianceMxN.Vert)
                    {
                        return false;
                    }
                    return base.Equals(cFviVarianceMxN);
                }
                catch (Exception ex)
                {
                    // Any exception during the comparison counts as not equal.
                    return false;
                }
            }

            public override int GetHashCode()
            {
                // A constant 0 keeps hash codes consistent with Equals for every instance.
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
                    // A failure keeps its ErrorCode; only the location text changes.
                    base.Execute();
                }
                catch (CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "DRAVELIN::Filter::CFviVarianceMxN::Execute");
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
                    // Unlike Execute, the base's error code is discarded: every CFviException from
                    // the base comes out as NOT_SUPPORTED.
                    base.Validate(option);
                }
                catch (CFviException)
                {
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviVarianceMxN::Validate");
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
                    throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "DRAVELIN::Filter::CFviVarianceMxN::Validate");
                }
            }

            public static unsafe int CheckValidity(FVIL.Data.CFviImage src)
            {
                // Unlike the filters that call src._fvcl(), this casts src.Body directly; the int
                // result of the native check is returned as is.
                return Module1.CheckVarianceMxNSource((FVCL.Data.CFvImage*)src.Body.ToPointer());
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
