/*
 * Exposes one kind of video device over the shared CFviVideo base and adds a grab-event callback
 * path. Most overrides forward to the base member. When the base throws a CFviException, they
 * throw a new CFviException with the same ErrorCode and a string naming this class and member, so
 * callers see where the failure surfaced but not the original exception object. _translator has
 * the TranslatorDelegate signature and forwards each event, total count and last frame number to
 * GrabEventHanlder together with GrabEventParam. Close clears m_delg before closing the base, and
 * Dispose(true) closes, then disposes the base, then disposes m_delg.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using FVCL.Video;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace FVIL.Video
{
    public partial class CFviVideoFHC3313 : CFviVideo
    {
        /// <summary>
        /// Helper returned by ContinuousGrab; as a reference field it stays null until assigned.
        /// </summary>
        protected CFviContinuousGrabFHC3313 m_continuous_grab;
        /// <summary>
        /// Returned as stored by GrabEventMask; as a uint field it reads 0 until assigned.
        /// </summary>
        private uint m_event_mask;

        /// <summary>
        /// The bool result is marshalled as one byte (U1) instead of the default four-byte Win32
        /// BOOL, so an unmanaged caller must read a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private delegate bool TranslatorDelegate(uint @event, uint total_count, uint last_frameno);

        /// <summary>
        /// Handler that _translator calls; when null, _translator reports true without calling
        /// anything.
        /// </summary>
        private GrabEventDelegate m_event_method;
        /// <summary>
        /// Passed unchanged as the fourth argument of every GrabEventHanlder call made by
        /// _translator.
        /// </summary>
        private object m_event_param;
        /// <summary>
        /// Owned by this instance: Close clears it, and Dispose(true) disposes it last, after base
        /// disposal.
        /// </summary>
        private readonly CDelegateConverter<TranslatorDelegate> m_delg = new CDelegateConverter<TranslatorDelegate>();

        /// <summary>
        /// Called from Dispose(true), so disposing also runs Close, including the converter clear.
        /// </summary>
        private void _detach()
        {
            this.Close();
        }

        /// <summary>
        /// A null left side is resolved by reference: null == null is true, and null == x is false.
        /// Otherwise Equals decides, and it returns false for a null right side.
        /// </summary>
        public static bool operator ==(CFviVideoFHC3313 ope1, CFviVideoFHC3313 ope2)
        {
            if (object.ReferenceEquals(ope1, null))
            {
                return object.ReferenceEquals(ope2, null);
            }
            return (ope1.Equals(ope2));
        }

        public static bool operator !=(CFviVideoFHC3313 ope1, CFviVideoFHC3313 ope2)
        {
            return (!(ope1 == ope2));
        }

        /// <summary>
        /// Checks run in this order: same reference, then null, then type filtering, and only then
        /// base.Equals. Any exception from the base comparison is swallowed and reported as not
        /// equal.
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
            // Passes only when the argument's type is this instance's runtime type or derives from
            // it. So a.Equals(b) can be true while b.Equals(a) is false when b is a subclass
            // instance.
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
        /// Constant for every instance, so objects that compare equal always hash alike, and hashed
        /// collections rely wholly on Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Pass-through to the base without the CFviException translation that most members here
        /// use.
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
        /// m_delg is cleared before base.Close, so it is already emptied if the base close throws.
        /// A base CFviException is rethrown with the same ErrorCode and this method's name.
        /// </summary>
        public override void Close()
        {
            try
            {
                m_delg.Clear();
                base.Close();
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::Close");
            }
        }

        public override void LoadIniFile(String paramfile)
        {
            try
            {
                base.LoadIniFile(paramfile);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::LoadIniFile");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.DeviceType")]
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
                    // Same rethrow pattern as the other wrappers: the ErrorCode survives, and the
                    // message becomes this getter's location string.
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::DeviceType::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.DeviceID")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::DeviceID::get");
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
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::IsOpen");
            }
        }

        /// <summary>
        /// Both images go straight to the base. Only CFviException is translated; other exception
        /// types pass through unchanged.
        /// </summary>
        public override void GrabImageSync(FVIL.Data.CFviImage image0, FVIL.Data.CFviImage image1)
        {
            try
            {
                base.GrabImageSync(image0, image1);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabImageSync");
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
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabImageSync");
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
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabImageASync");
            }
        }

        /// <summary>
        /// Single-image asynchronous variant; as with every wrapper here, exceptions other than
        /// CFviException propagate untouched.
        /// </summary>
        public override void GrabImageASync(FVIL.Data.CFviImage image)
        {
            try
            {
                base.GrabImageASync(image);
            }
            catch (CFviException e)
            {
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabImageASync");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.GrabStatus")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabStatus::get");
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
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabWait");
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.InputChannel")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::InputChannel::get");
                }
            }
            // Setter failures get a distinct ::set suffix, so the location string tells a failed
            // write from a failed read.
            set
            {
                try
                {
                    base.InputChannel = value;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::InputChannel::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.SimGrab")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::SimGrab::get");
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::SimGrab::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.Trigger")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::Trigger::get");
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::Trigger::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.ExposureTime")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ExposureTime::get");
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ExposureTime::set");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.VideoOffset")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::VideoOffset::get");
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::VideoOffset::set");
                }
            }
        }

        /// <summary>
        /// The CFviVideoBinarize value passes through unchanged in both directions; only error
        /// reporting differs from the base.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.Binarize")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::Binarize::get");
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::Binarize::set");
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden here; ImageHorz and ImageVert below wrap the single
        /// dimensions the same way.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.ImageSize")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ImageSize::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.ImageHorz")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ImageHorz::get");
                }
            }
        }

        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.ImageVert")]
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
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ImageVert::get");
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
                throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::ChangeImageSize");
            }
        }

        /// <summary>
        /// Virtual and read-only; returns m_continuous_grab as is, with no rethrow wrapper.
        /// </summary>
        [CFviDescription("P:FVIL.Video.CFviVideoFHC3313.ContinuousGrab")]
        public virtual CFviContinuousGrabFHC3313 ContinuousGrab
        {
            get
            {
                return this.m_continuous_grab;
            }
        }
        
        /// <summary>
        /// Plain field access without the rethrow wrapper. Assigning null makes _translator return
        /// true for every event.
        /// </summary>
        public GrabEventDelegate GrabEventHanlder
        {
            get
            {
                return this.m_event_method;
            }
            set
            {
                this.m_event_method = value;
            }
        }

        public uint GrabEventMask
        {
            get
            {
                try
                {
                    return this.m_event_mask;
                }
                catch (CFviException e)
                {
                    throw new CFviException(e.ErrorCode, "FVIL::Video::CFviVideoFHC3313::GrabEventMask::get");
                }
            }
        }

        /// <summary>
        /// Stored as given and never inspected here; _translator only passes it along.
        /// </summary>
        public object GrabEventParam
        {
            get
            {
                return this.m_event_param;
            }
            set
            {
                this.m_event_param = value;
            }
        }

        /// <summary>
        /// Casts Body to a typed native pointer without copying, so the result is usable only as
        /// long as Body is.
        /// </summary>
        unsafe CFvVideoFHC3313* _fvcl() { return (CFvVideoFHC3313*)(this.Body.ToPointer()); }

        /// <summary>
        /// With no handler this returns true; otherwise it returns whatever the handler returns.
        /// Example: event 1, total 10 and last frame 9 with handler h become h(1, 10, 9,
        /// GrabEventParam), and h's bool is the result.
        /// </summary>
        bool _translator(uint @event, uint total_count, uint last_frameno)
        {
            if (object.ReferenceEquals(this.GrabEventHanlder,null)) 
            {
                return true;
            }
            return this.GrabEventHanlder(@event, total_count, last_frameno, this.GrabEventParam);
        }

        /// <summary>
        /// Disposing path runs Close first. The nested finally blocks make base.Dispose(true) run
        /// even if Close throws, and make m_delg's Dispose run even if base disposal throws.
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
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((IDisposable)m_delg).Dispose();
                    }
                }
                return;
            }
            // Finalizer path releases only the base; m_delg is not touched here.
            base.Dispose(false);
        }
    }
}
