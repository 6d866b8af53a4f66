/*
 * Wraps a native RICE001 video object that is reached through the inherited Body pointer. Each
 * property and method hands the call to CFviVideo, and most of them catch CFviException and throw
 * a fresh one with the same error code and a label naming this class and member. The constructor
 * only passes body to the base and builds nothing of its own, so there is no partly built state to
 * undo. Dispose(true) calls the empty Cleanup and then base disposal from a finally block.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using FVIL.Data;

namespace FVIL.Video
{
    public partial class CFviVideoRICE001 : CFviVideo
    {
        /// <summary>
        /// Creates no members beyond the base, so a failure in the base constructor needs no extra
        /// rollback here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviVideoRICE001(IntPtr body)
            : base(body)
        {
        }

        /// <summary>
        /// Empty. Dispose(true) calls it before base.Dispose(true), so release code put here runs
        /// while Body is still held.
        /// </summary>
        private void Cleanup()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator ==(CFviVideoRICE001 ope1, CFviVideoRICE001 ope2)
        {
            // null == null is true and null == non-null is false. Otherwise the left operand's
            // Equals decides.
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(CFviVideoRICE001 ope1, CFviVideoRICE001 ope2)
        {
            // Defined as the negation of ==, so it follows the same null handling.
            return (ope1 == ope2) ? false : true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object @object)
        {
            // The order is identity, then null, then runtime type, so base.Equals only sees
            // non-null objects of this type or a subtype.
            if (ReferenceEquals(@object, this)) return true;
            if (ReferenceEquals(@object, null))  return false;
            if (!GetType().IsInstanceOfType(@object))  return false;
            // An exception from base.Equals is caught and turned into false instead of reaching
            // the caller.
            try { return base.Equals(@object);}
            catch (Exception) {}
            return false;
        }

        public override Int32 GetHashCode()
        {
            // Every instance hashes to 0, which keeps the hash consistent with Equals but puts all
            // instances into one bucket.
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // No relabeling here: exceptions from the base SaveToBody reach the caller as thrown,
            // and LoadFromBody below behaves the same.
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>
        /// The second argument is called option here and is passed through unchanged. If the base
        /// throws, only ErrorCode is kept.
        /// </summary>
        public override void Open(Int32 id, Int32 option)
        {
            try
            {
                base.Open(id, option);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Open");
            }
        }

        public override void Open(Int32 id)
        {
            try
            {
                // Fills option with 0, not -1, when only id is given.
                base.Open(id, 0);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Open");
            }
        }

        public override void Open()
        {
            try
            {
                // Uses -1 for id and 0 for option. Every Open overload reports failures under one
                // Open label.
                base.Open(-1, 0);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Open");
            }
        }

        public override void Close()
        {
            try
            {
                // Base failures are relabeled as Close.
                base.Close();
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Close");
            }
        }

        public override void LoadIniFile(String paramfile)
        {
            try
            {
                // paramfile is forwarded as given, and this override does no check of its own.
                base.LoadIniFile(paramfile);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::LoadIniFile");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.DeviceType")]
        public override DeviceType DeviceType
        {
            get
            {
                try
                {
                    // Getter only, and failures carry the ::get suffix in their label.
                    return base.DeviceType;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::DeviceType::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.DeviceID")]
        public override Int32 DeviceID
        {
            get
            {
                try
                {
                    return base.DeviceID;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::DeviceID::get");
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean IsOpen()
        {
            try
            {
                return base.IsOpen();
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::IsOpen");
            }
        }

        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // Both images are forwarded in order. The one-image and two-image overloads share
                // the GrabImageSync label, so the label alone does not say which was used.
                base.GrabImageSync(image0, image1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabImageSync");
            }
        }

        public override void GrabImageSync(CFviImage image)
        {
            try
            {
                base.GrabImageSync(image);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabImageSync");
            }
        }

        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // The asynchronous overloads follow the same pattern under the GrabImageASync
                // label.
                base.GrabImageASync(image0, image1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabImageASync");
            }
        }

        public override void GrabImageASync(CFviImage image)
        {
            try
            {
                base.GrabImageASync(image);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabImageASync");
            }
        }

        public override void GrabWait()
        {
            try
            {
                // Base failures are relabeled as GrabWait, and nothing else happens here.
                base.GrabWait();
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabWait");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.GrabStatus")]
        public override Int32 GrabStatus
        {
            get
            {
                try
                {
                    // The status comes straight from the base getter.
                    return base.GrabStatus;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::GrabStatus::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.InputChannel")]
        public override UInt32 InputChannel
        {
            get
            {
                // Each read/write property in this class uses separate ::get and ::set labels, so
                // a failure shows which accessor raised it.
                try
                {
                    return base.InputChannel;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::InputChannel::get");
                }
            }

            set
            {
                try
                {
                    // The value is handed on unchanged, with no range check here.
                    base.InputChannel = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::InputChannel::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.SimGrab")]
        public override UInt32 SimGrab
        {
            get
            {
                try
                {
                    return base.SimGrab;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::SimGrab::get");
                }
            }

            set
            {
                try
                {
                    base.SimGrab = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::SimGrab::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.Trigger")]
        public override UInt32 Trigger
        {
            get
            {
                try
                {
                    return base.Trigger;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Trigger::get");
                }
            }

            set
            {
                try
                {
                    base.Trigger = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Trigger::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.ExposureTime")]
        public override UInt32 ExposureTime
        {
            get
            {
                try
                {
                    return base.ExposureTime;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ExposureTime::get");
                }
            }

            set
            {
                try
                {
                    base.ExposureTime = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ExposureTime::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.VideoOffset")]
        public override Int32 VideoOffset
        {
            get
            {
                try
                {
                    return base.VideoOffset;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::VideoOffset::get");
                }
            }

            set
            {
                try
                {
                    // VideoOffset is signed, unlike the UInt32 settings around it, and is passed
                    // through as given.
                    base.VideoOffset = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::VideoOffset::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.Binarize")]
        public override CFviVideoBinarize Binarize
        {
            get
            {
                try
                {
                    return base.Binarize;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Binarize::get");
                }
            }

            set
            {
                try
                {
                    // The binarize settings object goes to the base setter without any check here.
                    base.Binarize = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::Binarize::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.ImageSize")]
        public override Size ImageSize
        {
            get
            {
                try
                {
                    // ImageSize is read-only in this class, and ImageHorz and ImageVert below
                    // follow the same getter-only pattern.
                    return base.ImageSize;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ImageSize::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.ImageHorz")]
        public override UInt32 ImageHorz
        {
            get
            {
                try
                {
                    return base.ImageHorz;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ImageHorz::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoRICE001.ImageVert")]
        public override UInt32 ImageVert
        {
            get
            {
                try
                {
                    return base.ImageVert;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ImageVert::get");
                }
            }
        }

        public override void ChangeImageSize(CFviImage image)
        {
            try
            {
                // The image is forwarded unchanged, and failures are labeled ChangeImageSize.
                base.ChangeImageSize(image);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoRICE001::ChangeImageSize");
            }
        }

        unsafe private FVCL.Video.CFvVideoRICE001* _fvcl()
        {
            // Casts Body to a native RICE001 pointer without a type check, so the result is only
            // valid while Body refers to such an object.
            return (FVCL.Video.CFvVideoRICE001*)Body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When true, Cleanup runs and then base.Dispose(true). When false, only
            // base.Dispose(false) is called.
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    // In a finally block so that base disposal runs even if Cleanup throws.
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
