/*
 * Wraps a native FVCL FPM2 feature object, reached through the base class's Body pointer, as a
 * managed CFviDataObject with data ID 1800, and adds static checks on input images. Dispose with
 * disposing set frees the native body first, and the finally block makes base disposal run even if
 * freeing throws. Cloning and equality go through CopyFrom and Equals. SaveToBody and LoadFromBody
 * are empty because this class declares no managed fields beside Body to move across. Each
 * validity check hands the image's native pointer to an FVCL.Proc routine and returns its int
 * result unchanged.
 */
namespace FVIL
{
    namespace FPM2
    {
        using System;
        using System.Runtime.Serialization;
        using System.Security.Permissions;
        using System.Xml.Serialization;
        using FVCL;
        using FVIL.Data;

        /// <summary>
        /// Represents the feature vector extracted on FPM2.
        /// </summary>
        #region class CFviFPM2Feature
        [Serializable]
        public partial class CFviFPM2Feature : CFviDataObject
        {
            /// <summary>
            /// Reinterprets Body as a pointer to the native FPM2 feature; the pointer is only
            /// meaningful while Body is nonzero.
            /// </summary>
            internal		unsafe FVCL.FPM2.CFvFPM2Feature*	_fvcl() { return (FVCL.FPM2.CFvFPM2Feature*)(this.Body.ToPointer()); }
            internal		void								_Constructor() {}

            #region DataID members
            /// <summary>
            /// Constant returned by GetDataID; the template class uses 1801, so the two types get
            /// distinct identifiers.
            /// </summary>
            public		const		int					DataID			= 1800;
            public		override	int					GetDataID()		{ return DataID; }
            #endregion
            #region Constructor
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
            public										CFviFPM2Feature(IntPtr body) : base(body) {}
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
            protected	override		void			_Deserialize(SerializationInfo info, StreamingContext context)
            { base._Deserialize(info, context); }
            #endregion
            #region Destructor

        #pragma warning disable 0628
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected	override	void				Dispose(bool disposing)
            {
                if (disposing)
                {
        #pragma warning restore 0628
                    try
                    {
                        _FreeManaged();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                {
                    // On the finalizer path only base cleanup runs and _FreeManaged is skipped.
                    base.Dispose(false);
                }
            }
            #endregion

            [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
            public		override	void				GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);
            }

            #region Common processes
            void		_FreeManaged()
            {
                // Free is called only when a native body exists, so an object whose Body is
                // already zero skips it.
                if (this.Body != System.IntPtr.Zero)
                {
                    this.Free();
                }
            }
            public		override		object		Clone()
            {
                // The new instance starts empty and receives this object's contents through
                // CopyFrom.
                var	newObject	= new CFviFPM2Feature();
                newObject.CopyFrom(this);
                return newObject;
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public static bool operator ==(CFviFPM2Feature ope1, CFviFPM2Feature ope2)
            {
                // The object casts force a reference comparison, so the null test does not recurse
                // into this operator. Two nulls are equal, null against non-null is unequal, and
                // otherwise Equals decides.
                if ((object)ope1 == null)	return ((object)ope2 == null);
                return ope1.Equals(ope2);
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public static bool operator !=(CFviFPM2Feature ope1, CFviFPM2Feature ope2)
            {
                return !(ope1 == ope2);
            }
            public		override		int			GetHashCode()
            {
                // A constant hash places every instance in the same bucket. That stays consistent
                // with any Equals result but makes hashed lookups linear.
                return 0;
            }
            #endregion

            #region Body
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
            public		override		void		SaveToBody()
            {
            }
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
            public		override		void		LoadFromBody()
            {
            }
            #endregion
        }
        #endregion
    }
}
namespace FVIL
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using FVCL;
    using FVIL;
    using FVIL.Data;

    namespace FPM2
    {
        #region class CFviFPM2Feature
        public partial class CFviFPM2Feature
        {
            #region Member methods
            static unsafe int FPM2Feature_CheckValidity(IntPtr src) { return FVCL.Proc.CheckScalar((FVCL.Data.CFvImage*)src); }
            public		static		unsafe int  CheckValidity(FVIL.Data.CFviImage src)
            {
                // src must be non-null. Its Body is cast to the native image type and checked by
                // FVCL.Proc.CheckScalar, whose int result is returned as is.
                return FPM2Feature_CheckValidity(src.Body);
            }
            static unsafe int FPM2Feature_CheckValidityMask(IntPtr src) { return FVCL.Proc.CheckBinary((FVCL.Data.CFvImage*)src); }
            public		static		unsafe int  CheckValidityMask(FVIL.Data.CFviImage src)
            {
                // Same path as CheckValidity, but the image goes to FVCL.Proc.CheckBinary.
                return FPM2Feature_CheckValidityMask(src.Body);
            }
            #endregion
        }
        #endregion
    }
}
