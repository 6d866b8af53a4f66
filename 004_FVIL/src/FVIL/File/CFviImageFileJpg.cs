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
    /// A class storing information about file handling of images of JPEG file type.
    /// </summary>
    [Serializable]
    public partial class CFviImageFileJpg : CFviImageFile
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
            // The base data, including PixelMode, is written first, and Quality is then added
            // under its own key.
            base.GetObjectData(info, context);

            object tmp1;
            tmp1 = this.Quality; info.AddValue("Quality", tmp1);
        }

        // ==================================
        //     construct/destruct
        // ==================================
        /// <summary>
        /// Initializes a new instance of the CFviImageFileJpg class.
        /// </summary>
        /// <param name="body">Unmanaged CFviImageFileJpg object pointer.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviImageFileJpg(IntPtr body) : base(body) { }

        void _dispose()
        {
        }

        /// <summary>
        /// Makes a deep copy of the current Object instance.
        /// </summary>
        /// <returns>Copy of the current CFviImageFileJpg object instance.</returns>
        public override object Clone()
        {
            // The new instance is built by the parameterless constructor and then filled through
            // CopyFrom, so Clone copies only what CopyFrom copies.
            var new_object = new CFviImageFileJpg();
            new_object.CopyFrom(this);
            return new_object;
        }

        /// <summary>
        /// Copies the set values of the object instance in the argument to the current instance of Object.
        /// </summary>
        /// <param name="object">Copying source object instance</param>
        /// <returns>Returns the current instance that the value was copied.</returns>
        /// <exception cref="FVIL.CFviException">The argument 'object' is null.</exception>
        public override object CopyFrom(object @object)
        {
            // The self check must come before base.CopyFrom, which would also just return for the
            // same object.
            if (object.ReferenceEquals(@object, this)) return this;
            // The base call throws for null before the cast below, and it copies PixelMode and the
            // scan-line settings.
            base.CopyFrom(@object);
            // This cast throws InvalidCastException when the source is another CFviImageFile
            // subclass.
            CFviImageFileJpg src_object = (CFviImageFileJpg)@object;
            // Setting Quality can throw if the native side rejects the value, which would leave
            // the base fields already copied.
            Quality = src_object.Quality;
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
            // Objects of other file types never get past this check.
            if (this.GetType().IsInstanceOfType(@object) == false) return false;
            try
            {
                CFviImageFileJpg target_object = (CFviImageFileJpg)@object;
                if (Quality != target_object.Quality) return false;
                return base.Equals(@object);
            }
            catch (Exception)
            {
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
        public static bool operator ==(CFviImageFileJpg ope1, CFviImageFileJpg ope2)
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
        public static bool operator !=(CFviImageFileJpg ope1, CFviImageFileJpg ope2)
        {
            return (ope1 == ope2) == false;
        }

        /// <summary>
        /// Reflects the value of the managed area to the unmanaged area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            base.SaveToBody();
        }

        /// <summary>
        /// Reflects the value of the unmanaged area to the managed area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>
        /// Acquires the size of the image by reading only the header portion of the image.
        /// </summary>
        /// <param name="strFileName">Name of read file.</param>
        /// <returns>ImageSize structure containing pixel size and pixel depth.</returns>
        /// <exception cref="FVIL.CFviException">Any error has occurred.</exception>
        public override ImageSize CheckInfo(string strFileName)
        {
            try
            {
                // Only CFviException is caught, and it is rethrown with the same error code but
                // this class as the source.
                return base.CheckInfo(strFileName);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::File::CFviImageFileJpg::CheckInfo");
            }
        }

        /// <summary>
        /// Loads the image of the file into the CFviImage object.
        /// </summary>
        /// <param name="strFileName">Name of read file.</param>
        /// <param name="image">A CFviImage object for reading an image.</param>
        /// <exception cref="FVIL.CFviException">Any error has occurred.</exception>
        public override void Load(string strFileName, FVIL.Data.CFviImage image)
        {
            try
            {
                // Load errors keep their native error code and are reported with this class as the
                // source.
                base.Load(strFileName, image);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::File::CFviImageFileJpg::Load");
            }
        }

        /// <summary>
        /// Writes the CFviImage object to a file.
        /// </summary>
        /// <param name="strFileName">Save filename.</param>
        /// <param name="image">A CFviImage object for saving an image.</param>
        /// <exception cref="FVIL.CFviException">Any error has occurred.</exception>
        public override void Save(string strFileName, FVIL.Data.CFviImage image)
        {
            try
            {
                // Save errors keep their native error code and are reported with this class as the
                // source.
                base.Save(strFileName, image);
            }
            catch (CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::File::CFviImageFileJpg::Save");
            }
        }



        /// <summary>
        /// Property representing the quality of image storage.
        /// </summary>
        /// <exception cref="FVIL.CFviException">An invalid value is set.</exception>
        [CFviDescription("P:FVIL.File.CFviImageFileJpg.Quality"),
        Category("Parameter")]
        public virtual unsafe int Quality
        {
            get
            {
                // The value is read from the native object on every access.
                return FviCLmaster.FviFvFile_Quality_get_CFvImageFileJpg(this._fvcl());
            }
            set
            {
                // The range check is done by the native setter; a value it rejects returns false
                // and is raised as code 11.
                if (FviCLmaster.FviFvFile_Quality_set_CFvImageFileJpg_INT(this._fvcl(), value) == false)
                {
                    throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::File::CFviImageFileJpg::Quality::set");
                }
            }
        }

        /// <summary>
        /// This hides the base _fvcl and reinterprets the same Body pointer as the JPEG native
        /// type.
        /// </summary>
        internal unsafe FVCL.File.CFvImageFileJpg* _fvcl()
        {
            return (FVCL.File.CFvImageFileJpg*)Body.ToPointer();
        }

        /// <summary>
        /// Nothing is released here; both paths just forward to the base class.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Free other state (managed objects).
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
