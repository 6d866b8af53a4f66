/*
 * Drives a CFviVideoFVC07 controller as a single-channel grabber that offers three ways to
 * capture. The constructor checks its arguments and runs Setup, which fills Images with BufferNum
 * blank images and sizes them through the controller when it is open. GrabFunction grabs into
 * those buffers in rotation and reports each image or exception as a grabber event. The explicit
 * IGrabImageASync and IContinuousGrab members instead stage caller-supplied images and pass the
 * start, wait, abort and stop calls through to the controller. SendCommand turns "name=arg,arg"
 * strings into controller property writes or actions, and Dispose closes an open controller before
 * freeing the buffers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using FVIL.Data;
using FVIL.Video;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace FVIL.Imaging
{
    internal class GrabberThreadFVC07 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
    {
        /// <summary>
        /// Fixed channel count, which Channels reports.
        /// </summary>
        public const int CHANNEL_MAX = 1;

        /// <summary>
        /// Image staged by IGrabImageASync.Lock and handed to the controller by Start. Unlock
        /// resets it to null, and both of them change it only while GrabStatus is 0.
        /// </summary>
        CFviImage GrabImageASync_Buffer = null;
        /// <summary>
        /// Ring of grab targets owned by this object: BufferAlloc creates them, BufferFree disposes
        /// them, and GrabFunction picks one per cycle from ThreadLoopCount.
        /// </summary>
        protected List<CFviImage> Images = new List<CFviImage>();

        /// <summary>
        /// Rejects a controller that is not a CFviVideoFVC07 (null included, since the as-cast then
        /// yields null) and a buffer count below 1. It then stores both and allocates the buffers
        /// through Setup.
        /// </summary>
        public GrabberThreadFVC07(
            object controller,
            int buffer_num,
            bool is_attach)
        {
            if ((controller as CFviVideoFVC07) == null)
                throw new CFviException(
                        (int)EFviException.EFVILFORMS_ARGINCORRECT,
                        GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);

            if (buffer_num <= 0)
                throw new CFviException(
                        (int)EFviException.EFVILFORMS_ARGUNDER,
                        GetType().FullName + "." + MethodInfo.GetCurrentMethod().Name);

            Controller = controller;
            BufferNum = buffer_num;
            Setup();
        }

        ~GrabberThreadFVC07()
        {
            // The finalizer runs the full Dispose, which closes the controller and frees buffers.
            Dispose();
        }

        /// <summary>
        /// Casts the stored Controller back to its concrete type; the constructor's type check
        /// makes this cast hold for the controller set there.
        /// </summary>
        public virtual CFviVideoFVC07 GetController()
        {
            return (CFviVideoFVC07)Controller;
        }

        [XmlIgnore()]
        public override int Channels
        {
            get
            {
                return (CHANNEL_MAX);
            }
        }

        /// <summary>
        /// The IsSetuped guard keeps a repeated call from reallocating the buffers. Allocation
        /// comes first so that BufferValidate has images to size.
        /// </summary>
        protected override void Setup()
        {
            if (IsSetuped == true) return;
            base.Setup();

            BufferAlloc(BufferNum);
            BufferValidate();
        }

        /// <summary>
        /// Closes the controller only if it is open. The buffers are freed last, after
        /// base.Dispose, and BufferFree throws EFVILFORMS_GRABBERBUSY whenever IsBusy is true.
        /// </summary>
        public override void Dispose()
        {
            if (GetController() != null)
            {
                if (GetController().IsOpen() == true)
                    GetController().Close();
            }

            base.Dispose();

            BufferFree();
        }

        /// <summary>
        /// Frees the existing buffers first, so a second call replaces the set instead of appending
        /// to it: BufferAlloc(3) on a list of 2 leaves exactly 3 new images.
        /// </summary>
        protected virtual void BufferAlloc(int buffer_num)
        {
            BufferFree();

            for (int buffer_count = 0; buffer_count < buffer_num; buffer_count++)
            {
                Images.Add(new CFviImage());
            }
        }

        /// <summary>
        /// With no controller or a closed one, the images keep their default size until Validate is
        /// called.
        /// </summary>
        protected virtual void BufferValidate()
        {
            if (GetController() != null)
            {
                if (GetController().IsOpen() == true)
                {
                    foreach (CFviImage image in Images)
                    {
                        GetController().ChangeImageSize(image);
                    }
                }
            }
        }

        /// <summary>
        /// Refuses to run while the grabber is busy, so buffers are not disposed under a running
        /// grab. Each image is disposed and its slot nulled before the list is emptied, which
        /// leaves Count at 0.
        /// </summary>
        protected virtual void BufferFree()
        {
            if (IsBusy == true)
                throw new CFviException(
                    (int)EFviException.EFVILFORMS_GRABBERBUSY,
                    MethodInfo.GetCurrentMethod().Name);

            for (int buffer_count = 0; buffer_count < Images.Count; buffer_count++)
            {
                if (Images[buffer_count] != null) Images[buffer_count].Dispose();
                Images[buffer_count] = null;
            }

            Images.Clear();
        }

        /// <summary>
        /// Passes the caller's image straight to the controller's synchronous grab; Images is not
        /// used.
        /// </summary>
        void IGrabImageSync.Grab(CFviImage image)
        {
            GetController().GrabImageSync(image);
        }

        /// <summary>
        /// Only stages the image, and nothing is captured until Start. Swapping the staged image
        /// while GrabStatus is nonzero throws EFVILDEVICE_ALREADYGRAB. Intended order: Lock, Start,
        /// Wait or Abort, Unlock.
        /// </summary>
        void IGrabImageASync.Lock(CFviImage image)
        {
            if (GetController().GrabStatus != 0)
                throw new CFviException(
                    (int)EFviException.EFVILDEVICE_ALREADYGRAB,
                    MethodInfo.GetCurrentMethod().Name);

            GrabImageASync_Buffer = image;
        }

        /// <summary>
        /// Clearing the staged image is refused during a capture, for the same reason as in Lock.
        /// </summary>
        void IGrabImageASync.Unlock()
        {
            if (GetController().GrabStatus != 0)
                throw new CFviException(
                    (int)EFviException.EFVILDEVICE_ALREADYGRAB,
                    MethodInfo.GetCurrentMethod().Name);

            GrabImageASync_Buffer = null;
        }

        /// <summary>
        /// Uses whatever Lock staged; without a Lock, or after Unlock, this field is null.
        /// </summary>
        void IGrabImageASync.Start()
        {
            GetController().GrabImageASync(GrabImageASync_Buffer);
        }

        void IGrabImageASync.Abort()
        {
            GetController().AbortCapture();
        }

        void IGrabImageASync.Wait()
        {
            GetController().GrabWait();
        }

        /// <summary>
        /// Copies the caller's sequence into a new list on the controller's ContinuousGrab and then
        /// locks memory for that many images; four images give MemoryLock(4). Later changes to the
        /// caller's collection do not reach the copied list.
        /// </summary>
        void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
        {
            GetController().ContinuousGrab.Images = new List<CFviImage>(images);
            uint images_size = (uint)
                GetController().ContinuousGrab.Images.Count;
            GetController().ContinuousGrab.MemoryLock(images_size);
        }

        /// <summary>
        /// Undoes Lock in reverse order: the memory is unlocked before the list is dropped. The
        /// null list then makes Start throw until the next Lock.
        /// </summary>
        void IContinuousGrab.Unlock()
        {
            GetController().ContinuousGrab.MemoryUnlock();
            GetController().ContinuousGrab.Images = null;
        }

        /// <summary>
        /// Requires a prior Lock. A negative num means one pass over all locked images, so with 4
        /// locked, Start(-1) calls GrabASync(4); zero or a positive count is passed through
        /// unchanged.
        /// </summary>
        void IContinuousGrab.Start(int num)
        {
            if (GetController().ContinuousGrab.Images == null)
                throw new CFviException(
                    (int)EFviException.EFVILDEVICE_HAVENOTIMAGE,
                    MethodInfo.GetCurrentMethod().Name);

            if (num < 0)
                num = GetController().ContinuousGrab.Images.Count;

            GetController().ContinuousGrab.GrabASync((uint)num);
        }

        void IContinuousGrab.Stop()
        {
            GetController().ContinuousGrab.StopCapture();
        }

        void IContinuousGrab.Abort()
        {
            GetController().ContinuousGrab.AbortCapture();
        }

        void IContinuousGrab.Wait()
        {
            GetController().ContinuousGrab.GrabWait();
        }

        /// <summary>
        /// Unlike BufferValidate, this calls ChangeImageSize on every buffer without checking that
        /// the controller is open.
        /// </summary>
        public override void Validate()
        {
            CFviVideoFVC07 controller = GetController();
            foreach (CFviImage image in Images)
            {
                controller.ChangeImageSize(image);
            }
        }

        /// <summary>
        /// Sizes a caller-supplied image, which need not belong to Images.
        /// </summary>
        public override void Validate(CFviImage image)
        {
            CFviVideoFVC07 controller = GetController();
            controller.ChangeImageSize(image);
        }

        public override void Validate(IEnumerable<CFviImage> images)
        {
            CFviVideoFVC07 controller = GetController();
            foreach (CFviImage image in images)
            {
                controller.ChangeImageSize(image);
            }
        }

        /// <summary>
        /// Any nonzero GrabStatus counts as grabbing.
        /// </summary>
        public override bool IsGrabbing
        {
            get
            {
                return
                    (GetController().GrabStatus == 0) ?
                    (false) : (true);
            }
        }

        /// <summary>
        /// Setters return the assigned value boxed, actions return null, and an unknown name throws
        /// EFVILFORMS_CMNDUNRESOLVED. Only the first '=' splits the command, so "X=a=b" yields the
        /// single argument "a=b".
        /// </summary>
        public override Object SendCommand(
            String command)
        {
            if (Controller == null)
                throw new CFviException((int)EFviException.EFVILFORMS_NOTCONTROL,
                    MethodInfo.GetCurrentMethod().Name);

            String[] buf_cmd = command.Split(new char[] { '=' }, 2);
            String name = buf_cmd[0];
            // A command with no '=' gets no arguments. Missing or unparsable arguments throw from
            // indexing or Parse.
            String[] arg = (buf_cmd.Length > 1) ? buf_cmd[1].Split(new char[] { ',' }) : new String[0];

            switch (name)
            {
                // "Binarize=10,200" builds CFviVideoBinarize(10, 200), assigns it and returns it.
                case "Binarize":
                    {
                        var obj = new CFviVideoBinarize(uint.Parse(arg[0]), uint.Parse(arg[1]));
                        return GetController().Binarize = obj;
                    }
                case "VideoOffset":
                    {
                        var obj = int.Parse(arg[0]);
                        return GetController().VideoOffset = obj;
                    }
                case "ExposureTime":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().ExposureTime = obj;
                    }
                case "Trigger":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().Trigger = obj;
                    }
                case "SimGrab":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().SimGrab = obj;
                    }
                case "PackingMode":
                    {
                        var val = uint.Parse(arg[0]);
                        return GetController().PackingMode = val;
                    }
                // Needs nine values. The fifth is parsed as signed and the rest as unsigned, so a
                // negative number is accepted only in the fifth place.
                case "EncoderParam":
                    {
                        var obj = new CFviEncoderParam2(
                        uint.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]),
                        uint.Parse(arg[3]),
                        int.Parse(arg[4]),
                        uint.Parse(arg[5]),
                        uint.Parse(arg[6]),
                        uint.Parse(arg[7]),
                        uint.Parse(arg[8]));
                        return GetController().EncoderParam = obj;
                    }
                case "LSDelayLine":
                    {
                        var obj = new CFviLSDelayLine(
                        uint.Parse(arg[0]),
                        uint.Parse(arg[1]));
                        return GetController().LSDelayLine = obj;
                    }
                case "LineSensorMode":
                    {
                        var obj = new CFviLineSensorMode(
                        uint.Parse(arg[0]),
                        uint.Parse(arg[1]));
                        return GetController().LineSensorMode = obj;
                    }
                // An unsigned integer followed by a double; double.Parse uses the current
                // culture's decimal separator.
                case "TriggerCycleTime":
                    {
                        var obj = new CFviTriggerCycleTime(
                        uint.Parse(arg[0]),
                        double.Parse(arg[1]));
                        return GetController().TriggerCycleTime = obj;
                    }
                case "TriggerRetry":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().TriggerRetry = obj;
                    }
                case "SimTrigger":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().SimTrigger = obj;
                    }
                // The CC and EXP cases share one format: a bool for bool.Parse ("true" or "false",
                // in any case) and two unsigned values, e.g. "CC1=true,5,10".
                case "CC1":
                    {
                        var obj = new CFviVideoCC(
                        bool.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]));
                        return GetController().CC1 = obj;
                    }
                case "CC2":
                    {
                        var obj = new CFviVideoCC(
                        bool.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]));
                        return GetController().CC2 = obj;
                    }
                case "CC3":
                    {
                        var obj = new CFviVideoCC(
                        bool.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]));
                        return GetController().CC3 = obj;
                    }
                case "CC4":
                    {
                        var obj = new CFviVideoCC(
                        bool.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]));
                        return GetController().CC4 = obj;
                    }
                case "EXP":
                    {
                        var obj = new CFviVideoCC(
                        bool.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]));
                        return GetController().EXP = obj;
                    }
                case "LateDMA":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().LateDMA = obj;
                    }
                case "ExTriggerSrcSel":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().ExTriggerSrcSel = obj;
                    }
                // Action commands ignore their arguments.
                case "ForcedTrigger":
                    GetController().ForcedTrigger();
                    return null;
                case "ClearEncdCounter":
                    GetController().ClearEncdCounter();
                    return null;
                case "ClearMatchCount":
                    GetController().ClearMatchCount();
                    return null;
                case "ClearOverFlow":
                    GetController().ClearOverFlow();
                    return null;
                case "ClearUnderFlow":
                    GetController().ClearUnderFlow();
                    return null;
                // This action does read an argument, a bool, e.g. "StartAbsEncoder=true"; without
                // one, arg[0] throws.
                case "StartAbsEncoder":
                    GetController().StartAbsEncoder(bool.Parse(arg[0]));
                    return null;
            }

            throw new CFviException((int)EFviException.EFVILFORMS_CMNDUNRESOLVED,
                MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Start, Stop and Abort only forward to GrabberThread.
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        public override void Stop()
        {
            base.Stop();
        }

        public override void Abort()
        {
            base.Abort();
        }

        /// <summary>
        /// Runs one grab cycle. The buffer index is ThreadLoopCount modulo BufferNum, so with three
        /// buffers, counts 0, 1, 2, 3 and 4 use buffers 0, 1, 2, 0 and 1.
        /// </summary>
        protected override void GrabFunction()
        {
            if (ThreadOrder == ThreadOrder.Terminate) return;

            // A Wait status at entry is replaced by GrabExceedingRate; other statuses are left as
            // they are.
            if (ThreadStatus == ThreadStatus.Wait)
                ThreadStatus = ThreadStatus.GrabExceedingRate;
            try
            {
                int buffer_no = ThreadLoopCount % BufferNum;
                CFviImage image = Images[buffer_no];
                GetController().GrabImageSync(image);

                // A Terminate or Stop order that arrives during the grab returns before the event
                // is raised and before ThreadLoopCount advances, so that frame is neither reported
                // nor counted.
                if (ThreadOrder == ThreadOrder.Terminate) return;
                if (ThreadOrder == ThreadOrder.Stop) return;

                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, image);
                DoEvent(this, args);
            }
            catch (Exception e)
            {
                // A failed grab is reported as an event carrying the exception. SafeSleep(10) then
                // pauses before the count advances, so a lasting error does not retry without a
                // break.
                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, e);
                DoEvent(this, args);
                SafeSleep(10);
            }

            // A positive ThreadLoopMax stops the thread after that many cycles: with 5, the fifth
            // completed cycle brings the count to 5 and sets Stop. A value of 0 or less means no
            // limit, and a Terminate order is never overwritten.
            ThreadLoopCount++;
            if ((0 < ThreadLoopMax) &&
                (ThreadLoopMax <= ThreadLoopCount) &&
                (ThreadOrder != ThreadOrder.Terminate))
            {
                ThreadOrder = ThreadOrder.Stop;
            }
            // In unchecked arithmetic, an increment past int.MaxValue wraps negative; resetting to
            // 0 keeps the buffer index from going negative.
            if (ThreadLoopCount < 0)
            {
                ThreadLoopCount = 0;
            }
        }
    }
}
