/*
 * Wraps a native GP440 video object that is reached through the inherited Body pointer, and
 * forwards each operation to CFviVideo. Most forwarding members catch CFviException and throw a
 * new one that keeps only the error code and adds a label naming this class and member, so callers
 * see which wrapper call failed. The constructor also builds a continuous-grab helper over the
 * same Body and exposes it through ContinuousGrab. Dispose(true) runs Cleanup and then the base
 * disposal, which sits in a finally block.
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
    public partial class CFviVideoGP440 : CFviVideo
    {
        /// <summary>
        /// The helper is built once in the constructor over this object's Body, and ContinuousGrab
        /// hands out this same instance.
        /// </summary>
        protected CFviContinuousGrabGP440 m_continuous_grab;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviVideoGP440(IntPtr body)
            : base(body)
        {
            // Stays false until the helper exists. If CreateContinuousGrab throws, the finally
            // block calls base.Dispose(true), so what the base constructor set up is released
            // before the exception leaves.
            bool succeeded = false;
            try
            {
                m_continuous_grab = CreateContinuousGrab();

                succeeded = true;
            }
            finally
            {
                if (!succeeded) base.Dispose(true);
            }
        }

        /// <summary>
        /// Has no statements. Dispose(true) calls it before base.Dispose(true), so code placed here
        /// runs while Body is still held.
        /// </summary>
        private void Cleanup()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator ==(CFviVideoGP440 ope1, CFviVideoGP440 ope2)
        {
            // Two nulls compare equal, and a null left operand against a non-null right one is
            // unequal. Otherwise Equals decides, and it returns false for a null right operand.
            if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
            return ope1.Equals(ope2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(CFviVideoGP440 ope1, CFviVideoGP440 ope2)
        {
            // The negation of ==, so the same null rules carry over: null != non-null is true.
            return (ope1 == ope2) ? false : true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object @object)
        {
            if (ReferenceEquals(@object, this)) return true;
            if (ReferenceEquals(@object, null)) return false;
            // The test uses this object's runtime type, so an argument of this type or a derived
            // type passes. Any other object is unequal without reaching the base comparison.
            if (!GetType().IsInstanceOfType(@object)) return false;
            // Any exception from the base comparison is swallowed and reported as not equal, so
            // Equals does not throw.
            try { return base.Equals(@object); }
            catch (Exception) { }
            return false;
        }

        public override Int32 GetHashCode()
        {
            // Every instance gets the same hash, which stays consistent with Equals whatever it
            // compares but puts all instances into one bucket.
            return 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Forwards without the try/catch used elsewhere, so a CFviException from the base
            // reaches the caller unchanged.
            base.SaveToBody();
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // As with SaveToBody, base exceptions pass through without relabeling.
            base.LoadFromBody();
        }

        /// <summary>
        /// Passes id and ch straight through. On failure only ErrorCode survives in the new
        /// exception, which is labeled Open.
        /// </summary>
        public override void Open(Int32 id, Int32 ch)
        {
            try
            {
                base.Open(id, ch);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Open");
            }
        }

        public override void Open(Int32 id)
        {
            try
            {
                // Fills the channel argument with -1 and forwards to the two-argument base Open.
                base.Open(id, -1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Open");
            }
        }

        public override void Open()
        {
            try
            {
                // Passes -1 for both id and channel. All three Open overloads share one label, so
                // the label does not show which overload failed.
                base.Open(-1, -1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Open");
            }
        }

        public override void Close()
        {
            try
            {
                base.Close();
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Close");
            }
        }

        public override void LoadIniFile(String paramfile)
        {
            try
            {
                // paramfile is passed on untouched, and this override does no check of its own on
                // it.
                base.LoadIniFile(paramfile);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::LoadIniFile");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.DeviceType")]
        public override DeviceType DeviceType
        {
            get
            {
                try
                {
                    // Read-only here, and base errors are relabeled with a ::get suffix.
                    return base.DeviceType;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::DeviceType::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.DeviceID")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::DeviceID::get");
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
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::IsOpen");
            }
        }

        public override void GrabImageSync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // Both images go to the base in the order given. The one-image and two-image
                // overloads report failures under the same GrabImageSync label.
                base.GrabImageSync(image0, image1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabImageSync");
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
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabImageSync");
            }
        }

        public override void GrabImageASync(CFviImage image0, CFviImage image1)
        {
            try
            {
                // Follows the same pattern as GrabImageSync, with the GrabImageASync label for
                // both overloads.
                base.GrabImageASync(image0, image1);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabImageASync");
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
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabImageASync");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.GrabStatus")]
        public override Int32 GrabStatus
        {
            get
            {
                try
                {
                    return base.GrabStatus;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabStatus::get");
                }
            }
        }

        public override void GrabWait()
        {
            try
            {
                // Failures are relabeled GrabWait, and nothing else is done in this override.
                base.GrabWait();
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::GrabWait");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.InputChannel")]
        public override UInt32 InputChannel
        {
            get
            {
                try
                {
                    // The getter and setter carry separate ::get and ::set labels, so the error
                    // source shows which accessor failed. SimGrab, Trigger, ExposureTime,
                    // VideoOffset and Binarize below work the same way.
                    return base.InputChannel;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::InputChannel::get");
                }
            }

            set
            {
                try
                {
                    // The value reaches the base as given, with no range check here.
                    base.InputChannel = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::InputChannel::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.SimGrab")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::SimGrab::get");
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::SimGrab::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.Trigger")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Trigger::get");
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Trigger::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.ExposureTime")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ExposureTime::get");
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ExposureTime::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.VideoOffset")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::VideoOffset::get");
                }
            }

            set
            {
                try
                {
                    base.VideoOffset = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::VideoOffset::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.Binarize")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Binarize::get");
                }
            }

            set
            {
                try
                {
                    // The CFviVideoBinarize value goes to the base setter without any check here.
                    base.Binarize = value;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::Binarize::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.ImageSize")]
        public override Size ImageSize
        {
            get
            {
                try
                {
                    // ImageSize, ImageHorz and ImageVert have only getters in this class.
                    return base.ImageSize;
                }
                catch(CFviException ex)
                {
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ImageSize::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.ImageHorz")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ImageHorz::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.ImageVert")]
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
                    throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ImageVert::get");
                }
            }
        }

        public override void ChangeImageSize(CFviImage image)
        {
            try
            {
                // The image argument is passed on unchanged, and failures get the ChangeImageSize
                // label.
                base.ChangeImageSize(image);
            }
            catch(CFviException ex)
            {
                throw new CFviException(ex.ErrorCode, "FVIL::Video::CFviVideoGP440::ChangeImageSize");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoGP440.ContinuousGrab")]
        public virtual CFviContinuousGrabGP440 ContinuousGrab
        {
            get
            {
                // Returns the helper created in the constructor. The field is never reassigned, so
                // every call yields the same object.
                return m_continuous_grab;
            }
        }

        public virtual CFviContinuousGrabGP440 CreateContinuousGrab()
        {
            // This method is virtual and called from the constructor, so an override runs before
            // any derived constructor body and cannot rely on derived fields being set.
            CFviContinuousGrabGP440 continuous_grab = new CFviContinuousGrabGP440(Body);
            // The helper is built on the very Body pointer this object holds, and DenyDisposeBody
            // is set to true on it before the caller receives it.
            continuous_grab.DenyDisposeBody = true;

            return continuous_grab;
        }

        unsafe private FVCL.Video.CFvVideoGP440* _fvcl()
        {
            // Reinterprets Body as a native GP440 pointer without a type check, so the result is
            // only meaningful while Body refers to such an object.
            return (FVCL.Video.CFvVideoGP440*)Body.ToPointer();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When true, Cleanup runs first. When false, Cleanup is skipped and only
            // base.Dispose(false) is called.
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    // In a finally block so that base disposal still runs when Cleanup throws.
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
