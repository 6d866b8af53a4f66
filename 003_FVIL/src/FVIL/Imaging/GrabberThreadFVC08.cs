/*
 * Runs a CFviVideoFVC08 controller as a single-channel grabber that offers a free-running thread
 * mode, a staged asynchronous single grab and a locked continuous grab. Construction validates the
 * controller type and buffer count, then Setup creates BufferNum images and sizes them if the
 * controller is open. Each GrabFunction call fills the next buffer in rotation and raises an event
 * with either the image or the caught exception. The explicit interface members hand caller images
 * to the controller and pass capture control through. SendCommand maps "name=args" text to
 * controller settings and actions, and Dispose closes the controller before releasing the buffers.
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
    internal class GrabberThreadFVC08 : GrabberThread, IGrabImageSync, IGrabImageASync, IContinuousGrab
    {
        /// <summary>
        /// Single channel; returned by Channels.
        /// </summary>
        public const int CHANNEL_MAX = 1;

        /// <summary>
        /// Buffer chosen by IGrabImageASync.Lock for the next Start. It is set or cleared only
        /// while the controller reports GrabStatus 0.
        /// </summary>
        CFviImage GrabImageASync_Buffer = null;
        /// <summary>
        /// Buffers owned and disposed by this grabber and filled in turn by GrabFunction. The list
        /// is empty between BufferFree and the next BufferAlloc.
        /// </summary>
        protected List<CFviImage> Images = new List<CFviImage>();

        /// <summary>
        /// Throws EFVILFORMS_ARGINCORRECT when the controller is null or of another type, and
        /// EFVILFORMS_ARGUNDER when buffer_num is 0 or negative. Otherwise it stores both and runs
        /// Setup, so buffers exist as soon as construction ends.
        /// </summary>
        public GrabberThreadFVC08(
            object controller,
            int buffer_num,
            bool is_attach)
        {
            if ((controller as CFviVideoFVC08) == null)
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

        ~GrabberThreadFVC08()
        {
            // The finalizer performs a full Dispose.
            Dispose();
        }

        /// <summary>
        /// Returns Controller typed as CFviVideoFVC08; this matches the type checked in the
        /// constructor.
        /// </summary>
        public virtual CFviVideoFVC08 GetController()
        {
            return (CFviVideoFVC08)Controller;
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
        /// Returns at once if already set up, so buffers are allocated once. BufferValidate must
        /// follow BufferAlloc because it sizes the images just created.
        /// </summary>
        protected override void Setup()
        {
            if (IsSetuped == true) return;
            base.Setup();

            BufferAlloc(BufferNum);
            BufferValidate();
        }

        /// <summary>
        /// An open controller is closed first. base.Dispose runs before BufferFree, which throws
        /// EFVILFORMS_GRABBERBUSY while IsBusy is true.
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
        /// Calls BufferFree before adding, so the result always holds exactly buffer_num fresh
        /// images, whatever the list held before.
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
        /// Sizing is skipped when the controller is missing or closed; the images stay as
        /// constructed until a later Validate.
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
        /// Throws while busy rather than dispose images a grab may still be filling. Slots are
        /// disposed and nulled one by one, then the list is cleared to Count 0.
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
        /// Grabs synchronously into the caller's image; the internal buffers play no part.
        /// </summary>
        void IGrabImageSync.Grab(CFviImage image)
        {
            GetController().GrabImageSync(image);
        }

        /// <summary>
        /// Records the target image without capturing. Throws EFVILDEVICE_ALREADYGRAB if a grab is
        /// in progress, so the target cannot change mid-capture. Call Lock before Start and Unlock
        /// after Wait or Abort.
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
        /// Guarded like Lock: clearing the target during a capture throws.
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
        /// Starts an asynchronous grab into the image staged by Lock, which is null if Lock was not
        /// called or Unlock followed it.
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
        /// The images are copied into a new list held by ContinuousGrab, and its count sizes
        /// MemoryLock; three images lock three.
        /// </summary>
        void IContinuousGrab.Lock(IEnumerable<CFviImage> images)
        {
            GetController().ContinuousGrab.Images = new List<CFviImage>(images);
            uint images_size = (uint)
                GetController().ContinuousGrab.Images.Count;
            GetController().ContinuousGrab.MemoryLock(images_size);
        }

        /// <summary>
        /// Memory is unlocked first, and then the list is set to null, so Start throws
        /// EFVILDEVICE_HAVENOTIMAGE until Lock is called again.
        /// </summary>
        void IContinuousGrab.Unlock()
        {
            GetController().ContinuousGrab.MemoryUnlock();
            GetController().ContinuousGrab.Images = null;
        }

        /// <summary>
        /// Throws if no images are locked. A negative num becomes the locked image count, e.g. 6
        /// images and Start(-1) give GrabASync(6); non-negative values pass through as they are.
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
        /// Sizes every internal buffer through ChangeImageSize, with no check that the controller
        /// is open, unlike BufferValidate.
        /// </summary>
        public override void Validate()
        {
            CFviVideoFVC08 controller = GetController();
            foreach (CFviImage image in Images)
            {
                controller.ChangeImageSize(image);
            }
        }

        /// <summary>
        /// Applies ChangeImageSize to any caller image, not only the internal buffers.
        /// </summary>
        public override void Validate(CFviImage image)
        {
            CFviVideoFVC08 controller = GetController();
            controller.ChangeImageSize(image);
        }

        public override void Validate(IEnumerable<CFviImage> images)
        {
            CFviVideoFVC08 controller = GetController();
            foreach (CFviImage image in images)
            {
                controller.ChangeImageSize(image);
            }
        }

        /// <summary>
        /// True for any GrabStatus other than 0.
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
        /// Setter cases return the value just assigned, boxed; action cases return null; names with
        /// no case throw EFVILFORMS_CMNDUNRESOLVED. The split at '=' is limited to two parts, so
        /// later '=' signs stay in the argument text.
        /// </summary>
        public override Object SendCommand(
            String command)
        {
            if (Controller == null)
                throw new CFviException((int)EFviException.EFVILFORMS_NOTCONTROL,
                    MethodInfo.GetCurrentMethod().Name);

            String[] buf_cmd = command.Split(new char[] { '=' }, 2);
            String name = buf_cmd[0];
            // Without an '=' there are no arguments. Short or malformed argument lists throw from
            // indexing or Parse.
            String[] arg = (buf_cmd.Length > 1) ? buf_cmd[1].Split(new char[] { ',' }) : new String[0];

            switch (name)
            {
                // "Binarize=10,200" yields CFviVideoBinarize(10, 200), which is assigned and
                // returned.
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
                // EncoderActMode, SendCommandEnable, IntTriggerCH and ExtTriggerCH each take one
                // signed integer, so negative values parse here.
                case "EncoderActMode":
                    {
                        var val = int.Parse(arg[0]);
                        return GetController().EncoderActMode = val;
                    }
                case "SendCommandEnable":
                    {
                        var val = int.Parse(arg[0]);
                        return GetController().SendCommandEnable = val;
                    }
                case "IntTriggerCH":
                    {
                        var val = int.Parse(arg[0]);
                        return GetController().IntTriggerCH = val;
                    }        
                case "ExtTriggerCH":
                    {
                        var val = int.Parse(arg[0]);
                        return GetController().ExtTriggerCH = val;
                    }   
                // Needs ten values: the fifth is a signed int and the other nine are unsigned.
                // Fewer than ten throws on indexing.
                case "EncoderParam":
                    {
                        var obj = new CFviEncoderParam3(
                        uint.Parse(arg[0]),
                        uint.Parse(arg[1]),
                        uint.Parse(arg[2]),
                        uint.Parse(arg[3]),
                        int.Parse(arg[4]),
                        uint.Parse(arg[5]),
                        uint.Parse(arg[6]),
                        uint.Parse(arg[7]),
                        uint.Parse(arg[8]),
                        uint.Parse(arg[9]));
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
                // One double, parsed with the current culture's decimal separator.
                case "TriggerCycleTime":
                    {
                        var obj = double.Parse(arg[0]);
                        return GetController().TriggerCycleTime = obj;
                    }
                case "TriggerRetry":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().TriggerRetry = obj;
                    }
                // CC1 to CC4 and EXP take a bool and two unsigned integers, e.g. "CC2=false,1,3";
                // bool.Parse accepts "true" or "false" in any case.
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
                case "ExTriggerSrcSel":
                    {
                        var obj = uint.Parse(arg[0]);
                        return GetController().ExTriggerSrcSel = obj;
                    }
                // Action commands take no arguments.
                case "ForcedTrigger":
                    GetController().ForcedTrigger();
                    return null;
                case "ResetPG":
                    GetController().ResetPG();
                    return null;
                case "StopPG":
                    GetController().StopPG();
                    return null;
                case "ClearTriggerMask":
                    GetController().ClearTriggerMask();
                    return null;
                case "StartEncoder":
                    GetController().StartEncoder();
                    return null;
                case "StopEncoder":
                    GetController().StopEncoder();
                    return null;
                case "ResetEncoder":
                    GetController().ResetEncoder();
                    return null;
            }

            throw new CFviException((int)EFviException.EFVILFORMS_CMNDUNRESOLVED,
                MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// These three overrides only call GrabberThread.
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
        /// Grabs one frame into buffer ThreadLoopCount modulo BufferNum; with BufferNum 2, counts
        /// 0, 1, 2 and 3 give buffers 0, 1, 0 and 1.
        /// </summary>
        protected override void GrabFunction()
        {
            if (ThreadOrder == ThreadOrder.Terminate) return;

            // Wait at entry is changed to GrabExceedingRate; any other status is kept.
            if (ThreadStatus == ThreadStatus.Wait)
                ThreadStatus = ThreadStatus.GrabExceedingRate;
            try
            {
                int buffer_no = ThreadLoopCount % BufferNum;
                CFviImage image = Images[buffer_no];
                GetController().GrabImageSync(image);

                // If a Terminate or Stop order arrived during the grab, the method returns without
                // raising the event and without advancing ThreadLoopCount.
                if (ThreadOrder == ThreadOrder.Terminate) return;
                if (ThreadOrder == ThreadOrder.Stop) return;

                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, image);
                DoEvent(this, args);
            }
            catch (Exception e)
            {
                // The exception becomes the event payload. SafeSleep(10) then delays the next
                // cycle, and the count still advances.
                GrabberEventArgs args = new GrabberEventArgs(DateTime.Now, e);
                DoEvent(this, args);
                SafeSleep(10);
            }

            // With ThreadLoopMax 3, the third completed cycle raises the count to 3 and orders
            // Stop. Zero or a negative limit never stops the thread, and Terminate is left
            // untouched.
            ThreadLoopCount++;
            if ((0 < ThreadLoopMax) &&
                (ThreadLoopMax <= ThreadLoopCount) &&
                (ThreadOrder != ThreadOrder.Terminate))
            {
                ThreadOrder = ThreadOrder.Stop;
            }
            // An increment past int.MaxValue wraps negative in unchecked arithmetic; resetting to
            // 0 keeps the modulo index valid.
            if (ThreadLoopCount < 0)
            {
                ThreadLoopCount = 0;
            }
        }
    }
}
