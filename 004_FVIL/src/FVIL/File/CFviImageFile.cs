using System;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using XmlSerialization = System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace FVIL.File
{
    /// <summary>
    /// An abstract class representing basic functions for loading and saving files of an image.
    /// </summary>
    [Serializable]
    public abstract partial class CFviImageFile : CFviObject, ICloneable, IFviCopyable
    {
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the object.
        /// </summary>
        /// <param name="info">A System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext) for this serialization.</param>
        [SecurityPermissionAttribute(
            SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, and PixelMode is then added under the key
            // "PixelMode"; deserialization must read the same key name.
            base.GetObjectData(info, context);

            object tmp1;
            // PixelMode is read from the native object, so the serialized value is whatever the
            // native side currently holds.
            tmp1 = this.PixelMode; info.AddValue("PixelMode", tmp1);
        }

        // ==================================
        //     construct/destruct
        // ==================================
        /// <summary>
        /// Initializes a new instance of the CFviImageFile class.
        /// </summary>
        /// <param name="body">Unmanaged CFviImageFile object pointer.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviImageFile(IntPtr body) : base(body) { }

        void _dispose()
        {
        }

        /// <summary>
        /// Makes a deep copy of the current Object instance.
        /// </summary>
        /// <returns>Copy of the current CFviImageFile object instance.</returns>
        public abstract object Clone();

        /// <summary>
        /// Copies the set values of the object instance in the argument to the current instance of Object.
        /// </summary>
        /// <param name="object">Copying source object instance</param>
        /// <returns>Returns the current instance that the value was copied.</returns>
        /// <exception cref="FVIL.CFviException">The argument 'object' is null.</exception>
        public virtual object CopyFrom(object @object)
        {
            // Copying onto itself returns at once, so self-copy never reaches the null check or
            // the casts.
            if (object.ReferenceEquals(@object, this)) return this;
            if (object.ReferenceEquals(@object, null)) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::File::CFviImageFile::CopyFrom", "object is null");
            // This cast throws InvalidCastException, not CFviException, when the argument is not a
            // CFviImageFile.
            CFviImageFile src_object = (CFviImageFile)@object;
            this.PixelMode = src_object.PixelMode;
            // The handler and its parameter are copied by reference, so both instances then share
            // the same delegate and the same parameter object.
            ScanLineHandler = src_object.ScanLineHandler;
            ScanLineParam = src_object.ScanLineParam;
            return this;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="object">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object;
        /// otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object @object)
        {
            // IsInstanceOfType is false for null and for base-type objects, so a.Equals(b) can
            // differ from b.Equals(a) when one is a subclass of the other.
            if (this.GetType().IsInstanceOfType(@object) == false) return false;
            try
            {
                CFviImageFile target_object = (CFviImageFile)@object;
                if (PixelMode != target_object.PixelMode) return false;
                // The handler and its parameter are compared by reference, so two separately built
                // but equivalent delegates count as different.
                if (object.ReferenceEquals(ScanLineHandler, target_object.ScanLineHandler) == false)
                    return false;
                if (object.ReferenceEquals(ScanLineParam, target_object.ScanLineParam) == false)
                    return false;
                // base.Equals is only reached once every field checked here matches.
                return base.Equals(@object);
            }
            catch (Exception)
            {
                // Any exception thrown during the comparison, including one from a native getter,
                // is treated as "not equal".
                return false;
            }
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>Hash code of the current instance</returns>
        public override int GetHashCode()
        {
            // A constant hash keeps objects that are equal under Equals on matching hashes, but
            // every instance falls into the same hash bucket.
            return 0;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the object.
        /// </summary>
        /// <param name="ope1">The object to compare operand1.</param>
        /// <param name="ope2">The object to compare operand2.</param>
        /// <returns>True if the specified object is equal to the object; otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(CFviImageFile ope1, CFviImageFile ope2)
        {
            // Two nulls are equal and null never equals an instance; this check stops ope1.Equals
            // from being called on null.
            if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        /// <summary>
        /// Determines whether the specified object is not equal to the object.
        /// </summary>
        /// <param name="ope1">The object to compare operand1.</param>
        /// <param name="ope2">The object to compare operand2.</param>
        /// <returns>True if the specified object is not equal to the object; otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(CFviImageFile ope1, CFviImageFile ope2)
        {
            // The result is defined as the negation of ==, so both operators always agree.
            return (ope1 == ope2) == false;
        }

        /// <summary>
        /// Reflects the value of the managed area to the unmanaged area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
        }

        /// <summary>
        /// Reflects the value of the unmanaged area to the managed area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
        }

        /// <summary>
        /// A property representing the image format of the file to be loaded or written.
        /// </summary>
        /// <exception cref="FVIL.CFviException">An invalid value is set.</exception>
        [Category("Parameter"),
        CFviDescription("P:FVIL.File.CFviImageFile.PixelMode")]
        public virtual unsafe PixelMode PixelMode
        {
            get
            {
                // The value is read from the native object on every access and is not cached in
                // managed state.
                return (PixelMode)FviCLmaster.FviFvFile_PixelMode_get_CFvImageFile(this._fvcl());
            }
            set
            {
                // The native setter returns false for a value it rejects; this is then raised as
                // code 11.
                if (FviCLmaster.FviFvFile_PixelMode_set_CFvImageFile_PixelMode(this._fvcl(), (int)value) == false)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::File::CFviImageFile::PixelMode::set");
                }
            }
        }

        /// <summary>
        /// A property representing the global setting of the image format of the file to be read or written.
        /// </summary>
        public static PixelMode DefaultPixelMode
        {
            get
            {
                // This is a process-wide native setting and is not tied to this instance.
                return (PixelMode)FviCLmaster.FviFvFile_DefaultPixelMode_get();
            }
            set
            {
                // The value is not checked here, and any result from the native call is ignored.
                FviCLmaster.FviFvFile_DefaultPixelMode_set_PixelMode((int)value);
            }
        }

        /// <summary>
        /// Property representing the processing to be performed for each line
        /// </summary>
        [XmlSerialization.XmlIgnore]
        [Category("Parameter"),
        CFviDescription("P:FVIL.File.CFviImageFile.ScanLineHandler")]
        public virtual ScanLineDelegate ScanLineHandler
        {
            get
            {
                return _scan_line_handler;
            }
            set
            {
                _scan_line_handler = value;
            }
        }
        /// <summary>
        /// This is kept only in managed memory and is not serialized, because it is marked
        /// XmlIgnore and left out of GetObjectData.
        /// </summary>
        private ScanLineDelegate _scan_line_handler;

        /// <summary>
        /// Property representing the argument of the setting processing of each line
        /// </summary>
        [Category("Parameter"),
        XmlSerialization.XmlIgnore,
        CFviDescription("P:FVIL.File.CFviImageFile.ScanLineParam")]
        public virtual object ScanLineParam
        {
            get
            {
                return _scan_line_param;
            }
            set
            {
                _scan_line_param = value;
            }
        }
        /// <summary>
        /// This is handed to ScanLineHandler unchanged, as its first argument, for each line.
        /// </summary>
        private object _scan_line_param;

        internal unsafe FVCL.File.CFvImageFile* _fvcl()
        {
            // This reinterprets Body as the native object pointer; the result is only usable while
            // Body refers to a live native object.
            return (FVCL.File.CFvImageFile*)Body.ToPointer();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe bool _translator(FVCL.File.CFvImageFile* sender)
        {
            // With no handler set the callback returns true, which is the same result a handler
            // gives to keep processing.
            if (object.ReferenceEquals(ScanLineHandler, null)) return true;
            // The sender's current line buffer is passed to the handler, and the handler's bool
            // result goes straight back to the native caller.
            return ScanLineHandler(ScanLineParam, FviCLmaster.FviFvFile_LineBuffer_get_CFvImageFile(sender));
        }

        /// <summary>
        /// This attribute lets corrupted-state exceptions raised during disposal reach the handlers
        /// here instead of ending the process unseen.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed cleanup runs only when disposing is true; the finally block makes sure the
            // base release still happens if that cleanup throws.
            if (disposing)
            {
                try
                {
                    // Free other state (managed objects).
                    this._dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Release unmanaged resources. If disposing is false,
                // only the following code is executed.
                base.Dispose(false);
            }
        }
    }
}
