/*
 * Replaces board grab and serial objects with versions that report IsSimulator true and touch no
 * hardware. Each grab class is built from a controller, shares that controller's Body, and on
 * GrabSync walks its own image lists by frame counter. It hands each image to the controller's
 * GrabImageSync. GrabASync just runs GrabSync, so the wait, abort and stop calls have nothing left
 * to act on. Memory lock calls set a flag that only IsMemoryLocked reports, except that two
 * classes also remember one target image that then receives every frame. Serial classes accept
 * every call and return empty data and fixed values, and equality is by reference.
 */
using System.Collections.Generic;
using FVIL.Data;
using System.ComponentModel;


namespace FVIL.Video.Simulator
{
    /// <summary>
    /// Simulator grab object that lets the board API run with no hardware: grabs play the
    /// controller's image list into the locked image or into Images.
    /// </summary>
    internal class CFviContinuousGrabFHC3312 : FVIL.Video.CFviContinuousGrabFHC3312
    {
        /// <summary>
        /// The controller whose GrabImageSync fills each image; GrabSync calls it once per frame.
        /// </summary>
        public CFviVideoFHC3312 Controller;
        /// <summary>
        /// The base is constructed over the controller's Body, so this grab object and the
        /// controller share one Body.
        /// </summary>
        public CFviContinuousGrabFHC3312(CFviVideoFHC3312 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        /// <summary>
        /// Frames cycle through this list by index when no image is locked; the setter replaces the
        /// list object itself, so changes to a previously obtained list no longer affect grabs.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }

        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        /// <summary>
        /// A constant hash agrees with reference Equals, since equal references give equal hashes,
        /// but every instance falls into the same bucket of a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        /// <summary>
        /// Empty like SaveToBody: the simulator keeps its lists and lock state in its own fields,
        /// and none of it is written to or read from the Body.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;
        /// <summary>
        /// Set only by MemoryLock(CFviImage) and cleared only by MemoryUnlock; while it is
        /// non-null, every frame of GrabSync goes into it and Images is skipped.
        /// </summary>
        private CFviImage m_LockedImage;
        public override void MemoryLock(CFviImage image)
        {
            this.m_LockedImage = image;
            this.m_IsMemoryLocked = true;
        }

        /// <summary>
        /// Sets the flag without touching m_LockedImage, so an image locked earlier stays the grab
        /// target; num is not used.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_LockedImage = null;
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Plays capture_num frames from the controller's image list into the locked image (or
        /// into Images in turn), each taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // Frame i uses index i % Count, so 3 images and capture_num 5 give images 0, 1, 2, 0,
            // 1. With no locked image and an empty list the loop runs without grabbing, and
            // capture_num 0 grabs nothing. The modulo keeps the index below Count, so the cast to
            // int cannot overflow.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_LockedImage != null) this.Controller.GrabImageSync(this.m_LockedImage);
                else if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// A new CFviWaitFrame on each call, built with no data from this object, since no capture
        /// count is kept here.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// Empty, as are StopCapture and GrabWait, because GrabASync has already run its frames
        /// before returning, so nothing is pending.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }

        /// <summary>
        /// Empty here, as is SimGrabASync below: neither target nor capture_num is used.
        /// </summary>
        public override void SimGrabSync(FVIL.Video.CFviContinuousGrabFHC3312 target, uint capture_num)
        {
        }

        public override void SimGrabASync(FVIL.Video.CFviContinuousGrabFHC3312 target, uint capture_num)
        {
        }

        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
    }


    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------

    internal class CFviContinuousGrabFHC3313 : FVIL.Video.CFviContinuousGrabFHC3313
    {
        /// <summary>
        /// Receives every image GrabSync hands out, one GrabImageSync call per frame.
        /// </summary>
        public CFviVideoFHC3313 Controller;
        /// <summary>
        /// Takes the controller's Body for the base; nothing is locked until MemoryLock is called.
        /// </summary>
        public CFviContinuousGrabFHC3313(CFviVideoFHC3313 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        /// <summary>
        /// Like the other simulators, this list starts out empty.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }

        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        /// <summary>
        /// Returns 0 for every instance, which stays consistent with the reference comparison in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;
        private CFviImage m_LockedImage;
        /// <summary>
        /// Passing null sets the flag but leaves no target image, so GrabSync then falls back to
        /// cycling Images.
        /// </summary>
        public override void MemoryLock(CFviImage image)
        {
            this.m_LockedImage = image;
            this.m_IsMemoryLocked = true;
        }

        /// <summary>
        /// Leaves any earlier locked image in place; num is ignored.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        /// <summary>
        /// Clears both the target image and the flag, after which GrabSync cycles Images again.
        /// </summary>
        public override void MemoryUnlock()
        {
            this.m_LockedImage = null;
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Plays capture_num frames from the controller's image list into the locked image (or
        /// into Images in turn), each taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // Each iteration grabs once, into the locked image if there is one, else into Images[i
            // % Count]; for example 2 images and capture_num 3 give 0, 1, 0.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_LockedImage != null) this.Controller.GrabImageSync(this.m_LockedImage);
                else if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// Returns a new object on each call, as QueryCaptureNo does, so two calls never return the
        /// same instance.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// No-ops, like StopCapture and GrabWait, since the grabs have already finished inside
        /// GrabASync.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }
    }

    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviContinuousGrabFVC05 : FVIL.Video.CFviContinuousGrabFVC05
    {
        /// <summary>
        /// Its four-image GrabImageSync receives one entry from each list on every frame.
        /// </summary>
        public CFviVideoFVC05 Controller;
        /// <summary>
        /// The base shares the controller's Body; all four image lists start empty.
        /// </summary>
        public CFviContinuousGrabFVC05(CFviVideoFVC05 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Bin1Images, Bin0Images and Gray1Images are indexed in step with Gray0Images; an entry is
        /// passed only when the list reaches index n.
        /// </summary>
        private List<CFviImage> m_Bin1Images = new List<CFviImage>();
        public override List<CFviImage> Bin1Images
        {
            get { return (this.m_Bin1Images); }
            set { this.m_Bin1Images = value; }
        }

        private List<CFviImage> m_Bin0Images = new List<CFviImage>();
        public override List<CFviImage> Bin0Images
        {
            get { return (this.m_Bin0Images); }
            set { this.m_Bin0Images = value; }
        }

        private List<CFviImage> m_Gray1Images = new List<CFviImage>();
        public override List<CFviImage> Gray1Images
        {
            get { return (this.m_Gray1Images); }
            set { this.m_Gray1Images = value; }
        }
        /// <summary>
        /// Sets the cycle length: frames use index i % Gray0Images.Count, and when this list is
        /// empty no frame is grabbed at all, whatever the other lists hold.
        /// </summary>
        private List<CFviImage> m_Gray0Images = new List<CFviImage>();
        public override List<CFviImage> Gray0Images
        {
            get { return (this.m_Gray0Images); }
            set { this.m_Gray0Images = value; }
        }
        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;

        /// <summary>
        /// There is no image-lock overload in this class; the flag is set, num is ignored, and
        /// GrabSync never reads the lock state.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        /// <summary>
        /// Plays capture_num frames from the controller's image list into Gray0Images,
        /// Gray1Images, Bin0Images and Bin1Images in turn, as the controller's four-image
        /// GrabImageSync fills them, each taking one simulated frame time; GrabStatus stays 0.
        /// A list that has no image at index n hands GrabImageSync a null there, which its image
        /// buffers skip without taking a frame, so only the images that are there are filled.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            for (uint i = 0; i < capture_num; i++)
            {
                // Checked inside the loop, so an empty Gray0Images lets all capture_num iterations
                // pass without a grab.
                if (this.m_Gray0Images.Count == 0) continue;
                // Example: Gray0Images with 3 images, Gray1Images with 1 and capture_num 4 give n
                // = 0, 1, 2, 0. Gray1Images[0] is passed only on the frames where n is 0, and null
                // is passed for it otherwise.
                int n = (int)(i % (uint)this.m_Gray0Images.Count);
                this.Controller.GrabImageSync(this.m_Gray0Images[n],
                    (n < this.m_Gray1Images.Count) ? this.m_Gray1Images[n] : null,
                    (n < this.m_Bin0Images.Count) ? this.m_Bin0Images[n] : null,
                    (n < this.m_Bin1Images.Count) ? this.m_Bin1Images[n] : null);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// A fresh CFviWaitFrame with nothing filled in by this object; no capture number is
        /// tracked.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// Empty along with StopCapture and GrabWait; GrabASync returns only after its frames are
        /// done.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }
    }
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviContinuousGrabFVC06 : FVIL.Video.CFviContinuousGrabFVC06
    {
        /// <summary>
        /// The controller that GrabSync calls for each image it takes from Images.
        /// </summary>
        public CFviVideoFVC06 Controller;
        /// <summary>
        /// Builds the base on the controller's Body, sharing it with the controller.
        /// </summary>
        public CFviContinuousGrabFVC06(CFviVideoFVC06 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        /// <summary>
        /// The only image source for this class; an empty list makes GrabSync grab nothing.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }
        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;

        /// <summary>
        /// Only the flag changes; num is ignored, and GrabSync grabs the same way whether or not
        /// memory is locked.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Plays capture_num frames from the controller's image list into Images in turn, each
        /// taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // The count check runs on every iteration, and the index i % Count repeats the list in
            // order; 4 images with capture_num 6 give 0, 1, 2, 3, 0, 1.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// New instance per call, with no frame number taken from the grabs done here.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// Nothing to abort, stop or wait for, because every grab has already completed
        /// synchronously.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }
    }
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviContinuousGrabFVC07 : FVIL.Video.CFviContinuousGrabFVC07
    {
        /// <summary>
        /// Controller used by GrabSync for each frame.
        /// </summary>
        public CFviVideoFVC07 Controller;
        /// <summary>
        /// The controller's Body is passed to the base, so both objects work on the same Body.
        /// </summary>
        public CFviContinuousGrabFVC07(CFviVideoFVC07 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Frames cycle through this list; the setter replaces the list object GrabSync reads from.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }

        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;

        /// <summary>
        /// Only records that memory is locked; num has no effect on which images are grabbed.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        /// <summary>
        /// Plays capture_num frames from the controller's image list into Images in turn, each
        /// taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // Images are taken in order and wrap around: with 2 images and capture_num 5 the order
            // is 0, 1, 0, 1, 0.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// Each call returns a new CFviWaitFrame carrying nothing from this object.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// No-ops, together with StopCapture and GrabWait, since grabs never run in the background
        /// here.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }
    }
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviContinuousGrabFVC08 : FVIL.Video.CFviContinuousGrabFVC08
    {
        /// <summary>
        /// Controller whose GrabImageSync is called once per frame by GrabSync.
        /// </summary>
        public CFviVideoFVC08 Controller;
        /// <summary>
        /// The base is built on the controller's Body.
        /// </summary>
        public CFviContinuousGrabFVC08(CFviVideoFVC08 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Source list for GrabSync, cycled by frame index.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }

        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;

        /// <summary>
        /// Sets the flag only; num is not used and GrabSync does not consult the flag.
        /// </summary>
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        /// <summary>
        /// Plays capture_num frames from the controller's image list into Images in turn, each
        /// taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // Same cycling as the other single-list simulators: index i % Images.Count, and
            // nothing happens when the list is empty.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// The timeout is ignored and a new CFviWaitFrame is returned immediately.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo(int timeout)
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }

        /// <summary>
        /// Returns at once whatever the timeout, as there is no pending grab to wait for.
        /// </summary>
        public override void GrabWait(int timeout)
        { }
    }
    internal class CFviContinuousGrabGP440 : FVIL.Video.CFviContinuousGrabGP440
    {
        /// <summary>
        /// Controller that GrabSync hands each image to.
        /// </summary>
        public CFviVideoGP440 Controller;
        /// <summary>
        /// Shares the controller's Body through the base constructor.
        /// </summary>
        public CFviContinuousGrabGP440(CFviVideoGP440 controller)
            : base(controller.Body)
        {
            this.Controller = controller;
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }

        /// <summary>
        /// Images cycled by GrabSync; the setter swaps in a new list object.
        /// </summary>
        private List<CFviImage> m_Images = new List<CFviImage>();
        public override List<CFviImage> Images
        {
            get { return (this.m_Images); }
            set { this.m_Images = value; }
        }

        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        private bool m_IsMemoryLocked = false;
        /// <summary>
        /// All three MemoryLock overloads only set the flag; the positions and num are ignored.
        /// </summary>
        public override void MemoryLock(List<FVIL.Data.CFviPoint> pos, uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryLock(FVIL.Data.CFviPoint pos, uint num)
        {
            this.m_IsMemoryLocked = true;
        }
        public override void MemoryLock(uint num)
        {
            this.m_IsMemoryLocked = true;
        }

        public override void MemoryUnlock()
        {
            this.m_IsMemoryLocked = false;
        }

        public override bool IsMemoryLocked()
        {
            return (this.m_IsMemoryLocked);
        }
        //---------------------------------------------------------------------------------
        private int m_GrabStatus = 0;
        public override int GrabStatus
        {
            get { return (this.m_GrabStatus); }
        }

        /// <summary>
        /// Plays capture_num frames from the controller's image list into Images in turn, each
        /// taking one simulated frame time; GrabStatus stays 0.
        /// </summary>
        public override void GrabSync(uint capture_num)
        {
            // Uses index i % Images.Count per frame, so the list repeats in order; an empty list
            // means no grabs.
            for (uint i = 0; i < capture_num; i++)
            {
                if (this.m_Images.Count > 0) this.Controller.GrabImageSync(this.m_Images[(int)(i % (uint)this.m_Images.Count)]);
            }
        }

        /// <summary>
        /// The simulated frames are complete when this returns.
        /// </summary>
        public override void GrabASync(uint capture_num)
        {
            GrabSync(capture_num);
        }

        /// <summary>
        /// New CFviWaitFrame per call, as QueryCaptureNo also returns.
        /// </summary>
        public override FVIL.Video.CFviWaitFrame NotifyCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        public override FVIL.Video.CFviWaitFrame QueryCaptureNo()
        {
            return (new FVIL.Video.CFviWaitFrame());
        }

        /// <summary>
        /// Empty, like StopCapture and GrabWait, since GrabASync finishes before returning.
        /// </summary>
        public override void AbortCapture()
        { }

        public override void StopCapture()
        { }

        public override void GrabWait()
        { }
    }

    //_---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviSioFVC06 : FVIL.Video.CFviSioFVC06
    {
        public CFviVideoFVC06 Controller;
        /// <summary>
        /// The controller is used only to supply the Body for the base.
        /// </summary>
        public CFviSioFVC06(CFviVideoFVC06 controller)
            : base(controller.Body)
        {
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }
        /// <summary>
        /// Never changed from 0, so SizeInTxQueue reports 0 however much is sent.
        /// </summary>
        private uint m_SizeInTxQueue = 0;
        // 送信リングバッファ
        public override uint SizeInTxQueue
        {
            get { return (this.m_SizeInTxQueue); }
        }
        /// <summary>
        /// Never changed from 0, so SizeInRxQueue reports 0 whatever SetData receives.
        /// </summary>
        private uint m_SizeInRxQueue = 0;
        // 受信リングバッファ
        public override uint SizeInRxQueue
        {
            get { return (this.m_SizeInRxQueue); }
        }
        /// <summary>
        /// Stored and returned as given; no send or receive method reads it.
        /// </summary>
        private byte m_DataByte = 0;
        public override byte DataByte
        {
            get { return (this.m_DataByte); }
            set { this.m_DataByte = value; }
        }


        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        public override void Open()
        { }

        /// <summary>
        /// Open, Close and PurgeBuff do nothing, so they can be called in any order.
        /// </summary>
        public override void Close()
        { }

        public override void PurgeBuff(bool rx, bool tx)
        { }

        /// <summary>
        /// Ignores tx and option and returns a new empty list on every call.
        /// </summary>
        public override List<byte> SendData(List<byte> tx, uint option)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }

        /// <summary>
        /// datas is discarded, so GetData never returns it.
        /// </summary>
        public override void SetData(List<byte> datas)
        { }

        /// <summary>
        /// Returns an empty list whatever length is requested.
        /// </summary>
        public override List<byte> GetData(uint length)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }

        public override void Abort()
        { }

        /// <summary>
        /// Returns the fixed value 4 at once, as QueryEvent does, independent of anything sent or
        /// set.
        /// </summary>
        public override uint NotifyEvent()
        {
            return (4u);
        }

        public override uint QueryEvent()
        {
            return (4u);
        }
        //---------------------------------------------------------------------------------

    }

    internal class CFviSioFVC07 : FVIL.Video.CFviSioFVC07
    {
        public CFviVideoFVC07 Controller;
        /// <summary>
        /// Uses the controller only for the Body passed to the base.
        /// </summary>
        public CFviSioFVC07(CFviVideoFVC07 controller)
            : base(controller.Body)
        {
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }
        /// <summary>
        /// Stays 0, so the transmit queue size always reads 0.
        /// </summary>
        private uint m_SizeInTxQueue = 0;
        // 送信リングバッファ
        public override uint SizeInTxQueue
        {
            get { return (this.m_SizeInTxQueue); }
        }
        private uint m_SizeInRxQueue = 0;
        // 受信リングバッファ
        public override uint SizeInRxQueue
        {
            get { return (this.m_SizeInRxQueue); }
        }
        /// <summary>
        /// A plain stored byte that the send and receive methods do not use.
        /// </summary>
        private byte m_DataByte = 0;
        public override byte DataByte
        {
            get { return (this.m_DataByte); }
            set { this.m_DataByte = value; }
        }


        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        public override void Open()
        { }

        public override void Close()
        { }

        public override void PurgeBuff(bool rx, bool tx)
        { }

        /// <summary>
        /// tx and option are not read; the result is always a new empty list.
        /// </summary>
        public override List<byte> SendData(List<byte> tx, uint option)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }

        public override void SetData(List<byte> datas)
        { }

        /// <summary>
        /// length is not used; the returned list is empty.
        /// </summary>
        public override List<byte> GetData(uint length)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }

        public override void Abort()
        { }

        /// <summary>
        /// The same fixed 4 is returned here and by QueryEvent, whatever has happened before.
        /// </summary>
        public override uint NotifyEvent()
        {
            return (4u);
        }

        public override uint QueryEvent()
        {
            return (4u);
        }
        //---------------------------------------------------------------------------------

    }

    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    //---------------------------------------------------------------------------------
    internal class CFviSioFVC08 : FVIL.Video.CFviSioFVC08
    {
        public CFviVideoFVC08 Controller;
        /// <summary>
        /// The base is built on the controller's Body; no other controller state is read.
        /// </summary>
        public CFviSioFVC08(CFviVideoFVC08 controller)
            : base(controller.Body)
        {
            this.DenyDisposeBody = true;
        }


        public override bool IsSimulator
        {
            get { return (true); }
        }
        /// <summary>
        /// Holds whatever was last assigned, with no effect on the other calls.
        /// </summary>
        private byte m_DataByte = 0;
        public override byte DataByte
        {
            get { return (this.m_DataByte); }
            set { this.m_DataByte = value; }
        }


        //IFviCopyable Members
        public override bool Equals(object src)
        {
            return (object.ReferenceEquals(this, src));
        }

        public override int GetHashCode()
        {
            return (0);
        }

        //CFviObject Members
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        { }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        { }

        //---------------------------------------------------------------------------------
        public override void Open()
        { }

        public override void Close()
        { }

        public override void PurgeBuff(bool rx, bool tx)
        { }

        /// <summary>
        /// The parameterless form is empty, like the two-flag form above.
        /// </summary>
        public override void PurgeBuff()
        { }

        public override List<byte> SendData(List<byte> tx, uint option)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }
        /// <summary>
        /// Same empty result as the two-argument SendData; tx is not read.
        /// </summary>
        public override List<byte> SendData(List<byte> tx)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }

        public override void SetData(List<byte> datas)
        { }

        public override List<byte> GetData(uint length)
        {
            List<byte> dmy = new List<byte>();

            return (dmy);
        }
        /// <summary>
        /// value is accepted and dropped; nothing is sent and nothing is stored.
        /// </summary>
        public override void SendCameraMode(string value)
        {
        }


        //---------------------------------------------------------------------------------

    }

}
