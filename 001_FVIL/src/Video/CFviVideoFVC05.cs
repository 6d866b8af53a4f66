/*
 * Exposes another kind of video device over the CFviVideo base and keeps one continuous-grab
 * helper built on the same Body. The constructor wraps the body and immediately creates that
 * helper through the virtual CreateContinuousGrab, disposing the base if creation fails. Most
 * overrides forward to the base. When the base throws a CFviException, they throw a new
 * CFviException carrying the same ErrorCode and a string naming this class and member. The three
 * Open overloads all reach base.Open(id, option), filling in 0 for a missing option and -1 for a
 * missing id.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using FVCL.Video;
using System.Runtime.ExceptionServices;

namespace FVIL.Video
{
    public partial class CFviVideoFVC05 : CFviVideo
    {
        /// <summary>
        /// Set once in the constructor and returned by ContinuousGrab; it shares this video's Body.
        /// </summary>
        protected CFviContinuousGrabFVC05 m_continuous_grab;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviVideoFVC05(IntPtr body)
            : base(body)
        {
            // success stays false if CreateContinuousGrab throws, so the finally block disposes
            // the base before the exception leaves the constructor. This matters because the
            // caller never receives an object it could dispose.
            bool success = false;
            try
            {
                // A virtual call from the constructor: an override in a derived class runs before
                // that class's constructor body, so it must not rely on fields that constructor
                // sets.
                this.m_continuous_grab = this.CreateContinuousGrab();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Has no body; Dispose(true) still calls it before base disposal.
        /// </summary>
        private void _detach()
        {
        }

        /// <summary>
        /// A null left side is resolved by reference check; otherwise Equals decides, and it
        /// returns false for a null right side.
        /// </summary>
        public static bool operator ==(CFviVideoFVC05 ope1, CFviVideoFVC05 ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return (ope1.Equals(ope2));
        }

        public static bool operator !=(CFviVideoFVC05 ope1, CFviVideoFVC05 ope2)
        {
            return (!(ope1 == ope2));
        }

        /// <summary>
        /// Checks run in this order: same reference, then null, then runtime-type compatibility,
        /// then base.Equals. An exception from the base comparison yields false instead of
        /// propagating.
        /// </summary>
        public override bool Equals(object @object)
        {
            if (object.ReferenceEquals(@object, this))
            {
                return true;
            }
            if (object.ReferenceEquals(@object, null))
            {
                return false;
            }
            // Accepts the argument only if it is of this instance's runtime type or a subtype, so
            // equality between a base and a derived instance need not be symmetric.
            if (!this.GetType().IsInstanceOfType(@object))
            {
                return false;
            }
            try
            {
                return base.Equals(@object);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Constant hash, so any two equal instances hash alike, and hashed collections rely wholly
        /// on Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Forwarded without the CFviException translation used by most members here.
        /// </summary>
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

        /// <summary>
        /// Every Open path ends in base.Open with an explicit id and option. A base CFviException
        /// is rethrown with the same ErrorCode and this method's name.
        /// </summary>
        public override void Open(int id, int option)
        {
            try
            {
                base.Open(id, option);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Open");
            }
        }

        /// <summary>
        /// Equivalent to Open(id, 0): the option defaults to 0.
        /// </summary>
        public override void Open(int id)
        {
            try
            {
                base.Open(id, 0);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Open");
            }
        }

        /// <summary>
        /// Equivalent to Open(-1, 0): calling Open() and Open(-1, 0) pass identical arguments to
        /// the base.
        /// </summary>
        public override void Open()
        {
            try
            {
                base.Open(-1, 0);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Open");
            }
        }

        /// <summary>
        /// Only the base close runs; unlike Dispose, it does not call _detach.
        /// </summary>
        public override void Close()
        {
            try
            {
                base.Close();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Close");
            }
        }

        /// <summary>
        /// The path is passed on as given; a CFviException raised by the base is renamed with this
        /// method's location.
        /// </summary>
        public override void LoadIniFile(String paramfile)
        {
            try
            {
                base.LoadIniFile(paramfile);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::LoadIniFile");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.DeviceType")]
        public override DeviceType DeviceType
        {
            get
            {
                try
                {
                    return base.DeviceType;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::DeviceType::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.DeviceID")]
        public override int DeviceID
        {
            get
            {
                try
                {
                    return base.DeviceID;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::DeviceID::get");
                }
            }
        }

        public override bool IsOpen()
        {
            try
            {
                return base.IsOpen();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::IsOpen");
            }
        }

        /// <summary>
        /// Both images go straight to the base. Only CFviException is renamed; other exceptions
        /// pass through.
        /// </summary>
        public override void GrabImageSync(FVIL.Data.CFviImage image0, FVIL.Data.CFviImage image1)
        {
            try
            {
                base.GrabImageSync(image0, image1);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabImageSync");
            }
        }

        public override void GrabImageSync(FVIL.Data.CFviImage image)
        {
            try
            {
                base.GrabImageSync(image);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabImageSync");
            }
        }

        public override void GrabImageASync(FVIL.Data.CFviImage image0, FVIL.Data.CFviImage image1)
        {
            try
            {
                base.GrabImageASync(image0, image1);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabImageASync");
            }
        }

        public override void GrabImageASync(FVIL.Data.CFviImage image)
        {
            try
            {
                base.GrabImageASync(image);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabImageASync");
            }
        }

        /// <summary>
        /// Returns the base status value unchanged; only a CFviException from the read is renamed.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.GrabStatus")]
        public override int GrabStatus
        {
            get
            {
                try
                {
                    return base.GrabStatus;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabStatus::get");
                }
            }
        }

        /// <summary>
        /// Adds nothing to the base wait except the renamed CFviException.
        /// </summary>
        public override void GrabWait()
        {
            try
            {
                base.GrabWait();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::GrabWait");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.InputChannel")]
        public override uint InputChannel
        {
            get
            {
                try
                {
                    return base.InputChannel;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::InputChannel::get");
                }
            }
            // Reads and writes use distinct ::get and ::set location strings, so a failure's
            // direction stays visible.
            set
            {
                try
                {
                    base.InputChannel = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::InputChannel::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.SimGrab")]
        public override uint SimGrab
        {
            get
            {
                try
                {
                    return base.SimGrab;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::SimGrab::get");
                }
            }
            set
            {
                try
                {
                    base.SimGrab = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::SimGrab::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.Trigger")]
        public override uint Trigger
        {
            get
            {
                try
                {
                    return base.Trigger;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Trigger::get");
                }
            }
            set
            {
                try
                {
                    base.Trigger = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Trigger::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.ExposureTime")]
        public override uint ExposureTime
        {
            get
            {
                try
                {
                    return base.ExposureTime;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ExposureTime::get");
                }
            }
            set
            {
                try
                {
                    base.ExposureTime = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ExposureTime::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.VideoOffset")]
        public override int VideoOffset
        {
            get
            {
                try
                {
                    return base.VideoOffset;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::VideoOffset::get");
                }
            }
            set
            {
                try
                {
                    base.VideoOffset = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::VideoOffset::set");
                }
            }
        }

        /// <summary>
        /// The CFviVideoBinarize value passes through unchanged in both directions; only error
        /// reporting differs from the base.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.Binarize")]
        public override CFviVideoBinarize Binarize
        {
            get
            {
                try
                {
                    return base.Binarize;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Binarize::get");
                }
            }
            set
            {
                try
                {
                    base.Binarize = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::Binarize::set");
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden here; ImageHorz and ImageVert below wrap the single
        /// dimensions the same way.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.ImageSize")]
        public override System.Drawing.Size ImageSize
        {
            get
            {
                try
                {
                    return base.ImageSize;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ImageSize::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.ImageHorz")]
        public override uint ImageHorz
        {
            get
            {
                try
                {
                    return base.ImageHorz;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ImageHorz::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.ImageVert")]
        public override uint ImageVert
        {
            get
            {
                try
                {
                    return base.ImageVert;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ImageVert::get");
                }
            }
        }

        /// <summary>
        /// The image goes to the base resize unchecked, so null or invalid images are handled, or
        /// rejected, by the base.
        /// </summary>
        public override void ChangeImageSize(FVIL.Data.CFviImage image)
        {
            try
            {
                base.ChangeImageSize(image);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFVC05::ChangeImageSize");
            }
        }

        /// <summary>
        /// Returns the helper made in the constructor; it has no rethrow wrapper because it only
        /// reads a field.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFVC05.ContinuousGrab")]
        public virtual CFviContinuousGrabFVC05 ContinuousGrab
        {
            get
            {
                return this.m_continuous_grab;
            }
        }

        /// <summary>
        /// Builds the helper on this video's own Body rather than on a new one, and sets
        /// DenyDisposeBody to true on it before returning. Because the constructor calls this
        /// method, any override runs before a derived constructor body.
        /// </summary>
        public virtual CFviContinuousGrabFVC05 CreateContinuousGrab()
        {
            CFviContinuousGrabFVC05 object2;
            object2 = new CFviContinuousGrabFVC05(this.Body);
            object2.DenyDisposeBody = true;
            return object2;
        }

        /// <summary>
        /// Casts Body to a typed native pointer without copying, so the result is usable only as
        /// long as Body is.
        /// </summary>
        unsafe CFvVideoFVC05* _fvcl() { return (CFvVideoFVC05*)(this.Body.ToPointer()); }

        /// <summary>
        /// On the disposing path, the finally block guarantees base.Dispose(true) even if _detach
        /// throws; the finalizer path goes straight to base.Dispose(false).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    this._detach();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }
    }
}
