/*
 * Wraps a native FVCL FPM2 template object, reached through the base Body pointer, as a managed
 * CFviDataObject with data ID 1801, and adds static checks on input images. Disposal with
 * disposing set frees the native body and then, inside finally, always runs base disposal, even
 * when Free throws. Clone, equality and the empty SaveToBody and LoadFromBody follow the feature
 * class; no managed fields need moving to or from Body. The validity checks pass the image's
 * native pointer to FVCL.Proc and return the int they produce.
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
        using FVIL;
        using FVIL.Data;

        /// <summary>
        /// Represents the feature vector for registration on FPM2.
        /// </summary>
        #region class CFviFPM2Template
        [Serializable]
        public partial class CFviFPM2Template : CFviDataObject
        {
            /// <summary>
            /// Casts Body to the native FPM2 template type; the pointer can be used only while Body
            /// is nonzero.
            /// </summary>
            internal		unsafe FVCL.FPM2.CFvFPM2Template*	_fvcl() { return (FVCL.FPM2.CFvFPM2Template*)this.Body.ToPointer(); }
            internal		void								_Constructor() {}

            #region DataID members
            /// <summary>
            /// Identifier reported by GetDataID, distinct from the feature class's 1800.
            /// </summary>
            public		const		int					DataID			= 1801;
            public		override	int					GetDataID()		{ return DataID; }
            #endregion
            #region Constructor
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
            public										CFviFPM2Template(IntPtr body) : base(body) {}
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
                    // Finalizer path: _FreeManaged is skipped and only base cleanup runs.
                    base.Dispose(false);
                }
            }
            void		_FreeManaged()
            {
                // Skips Free when there is no native body, so an object with a zero Body is not
                // freed again.
                if (this.Body != System.IntPtr.Zero)
                {
                    this.Free();
                }
            }

            #endregion

            #region Common processes
            [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
            public		override	void				GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);
            }
            public		override		object		Clone()
            {
                // The new instance starts empty and receives this template's contents through
                // CopyFrom.
                var	newObject	= new CFviFPM2Template();
                newObject.CopyFrom(this);
                return newObject;
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public static bool operator ==(CFviFPM2Template ope1, CFviFPM2Template ope2)
            {
                // The object casts compare references, so this operator is not re-entered; null
                // equals only null, and otherwise Equals decides.
                if ((object)ope1 == null)	return ((object)ope2 == null);
                return ope1.Equals(ope2);
            }
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public static bool operator !=(CFviFPM2Template ope1, CFviFPM2Template ope2)
            {
                return !(ope1 == ope2);
            }
            public		override		int			GetHashCode()
            {
                // Every instance returns the same hash, which cannot contradict Equals but makes
                // hashed lookups linear.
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
        #region class CFviFPM2Template
        public partial class CFviFPM2Template
        {
            #region Member methods
            static unsafe int FPM2Template_CheckValidity(IntPtr src) { return FVCL.Proc.CheckScalar((FVCL.Data.CFvImage*)src); }
            public		static		unsafe int  CheckValidity(FVIL.Data.CFviImage src)
            {
                // src must be non-null. Its Body goes to FVCL.Proc.CheckScalar as a native image
                // pointer, and that call's int result is returned.
                return FPM2Template_CheckValidity(src.Body);
            }
            static unsafe int FPM2Template_CheckValidityMask(IntPtr src) { return FVCL.Proc.CheckBinary((FVCL.Data.CFvImage*)src); }
            public		static		unsafe int  CheckValidityMask(FVIL.Data.CFviImage src)
            {
                // Same as CheckValidity except that the image is checked with
                // FVCL.Proc.CheckBinary.
                return FPM2Template_CheckValidityMask(src.Body);
            }
            #endregion
        }
        #endregion
    }
}
