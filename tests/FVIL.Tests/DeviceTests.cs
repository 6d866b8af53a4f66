/*
 * Exercises digital I/O and video grabbing without hardware: opening a board directly throws a
 * not-found code, and the simulator options decide whether DioThread and GrabberThread fall back
 * to a simulator, refuse, or use it directly. Dio simulators opened with the same kind and id
 * share their bits, take text commands and raise interrupts that a waiting thread receives.
 * Grabber tests first write a configuration and a list of three gray frames with Fvc06, then check
 * that synchronous, continuous and asynchronous grabs play those frames in order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using FVIL;
using FVIL.Data;
using FVIL.Imaging;
using FVIL.Video;
using FVIL.Dio;
using FVIL.IO;
using Xunit;
using DioOption = FVIL.IO.SimulatorOption;
using GrabOption = FVIL.Imaging.SimulatorOption;

namespace FVIL.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// The thread exposes its controller as a general type, and the simulator's properties need
        /// the CFviDio cast.
        /// </summary>
        static CFviDio Ctrl(DioThread t) => (CFviDio)t.Controller;

        [Fact]
        public void DioBoardIsNotFoundAndAutoFallsBackToTheSimulator()
        {
            // No board is fitted, so opening one directly throws NOT_FOUND_DEVICE.
            var ex = Assert.Throws<CFviException>(() => new CFviDioII320().Open(0));
            Assert.Equal(Dio.ErrorCode.NOT_FOUND_DEVICE, ex.ErrorCode);

            // Auto falls back to the simulator when the board is missing, and the FIO01 simulator
            // reports 16 input bits.
            DioThread t = DioThread.Create(new DioInfo(DioKind.FIO01, 11, DioOption.Auto));
            try
            {
                Assert.True(Ctrl(t).IsSimulator);
                Assert.Equal(16, t.DIBits);
                // The info's default command was sent to the simulator.
                Assert.Equal(InterruptEdge.Rise, Ctrl(t).InterruptEdge);
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void VideoBoardIsNotFoundDirectlyOrFromItsConfiguration()
        {
            var ex = Assert.Throws<CFviException>(() => new Video.CFviVideoFVC06().Open(0));
            Assert.Equal(Video.ErrorCode.NOT_FOUND_CAMERA, ex.ErrorCode);

            string ini = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fvil-video-board.ini");
            // The configuration names an FHC3312 board; CreateInstance tries to open it and fails
            // with the same code.
            System.IO.File.WriteAllText(ini, "[Device]\nKind=" + (int)Video.DeviceType.FHC3312 + "\nID=0\nCH=0\n");
            ex = Assert.Throws<CFviException>(() => Video.Function.CreateInstance(ini));
            Assert.Equal(Video.ErrorCode.NOT_FOUND_CAMERA, ex.ErrorCode);
        }

        [Fact]
        public void DioDisableMeansTheBoardOnly()
        {
            // Disable means the board only, so without hardware creation throws.
            var ex = Assert.Throws<CFviException>(() => DioThread.Create(new DioInfo(DioKind.FIO01, 12, DioOption.Disable)));
            Assert.Equal(Dio.ErrorCode.NOT_FOUND_DEVICE, ex.ErrorCode);
        }

        [Fact]
        public void DioCommandsReachTheSimulatorAndInstancesShareBits()
        {
            DioThread a = DioThread.Create(new DioInfo(DioKind.II320, 13, DioOption.Enable));
            DioThread b = DioThread.Create(new DioInfo(DioKind.II320, 13, DioOption.Enable));
            try
            {
                // 2147483649 is above the int range and reads as unsigned 0x80000001, with bit 31
                // and bit 0 set.
                a.SendCommand("DO=2147483649");
                a.SendCommand("DI=6");
                // Values written through a are read through b, because both opened kind II320 with
                // id 13.
                Assert.Equal(0x80000001u, b.DO);
                Assert.Equal(6u, b.DI);
                a.SendCommand("Timeout=250");
                Assert.Equal(250, Ctrl(a).Timeout);
                a.SendCommand("InterruptEdge=Fall");
                Assert.Equal(InterruptEdge.Fall, Ctrl(a).InterruptEdge);
                // A command that produces a value returns it; the first number may be hexadecimal,
                // so 0x10 gives Edge 16 and 3 gives Enable 3.
                var ctrl = (CFviInterruptCtrl)a.SendCommand("InterruptCtrlDi=0x10,3");
                Assert.Equal(16u, ctrl.Edge);
                Assert.Equal(3u, ctrl.Enable);
                Assert.Throws<CFviException>(() => a.SendCommand("Unknown=1"));

                // The first instance closes; the bits stay shared among those still open.
                Ctrl(a).Close();
                // After a has closed, c still sees the new 5 and the earlier DI of 6, because b
                // keeps the shared bits open.
                b.DO = 5;
                DioThread c = DioThread.Create(new DioInfo(DioKind.II320, 13, DioOption.Enable));
                try { Assert.Equal(5u, c.DO); Assert.Equal(6u, c.DI); }
                finally { c.Dispose(); }
            }
            finally { a.Dispose(); b.Dispose(); }
        }

        [Fact]
        public void DioInterruptFromAnotherInstanceThenTimeout()
        {
            // Both threads open FIO01 with id 14, so other can raise the interrupt that waiter
            // receives.
            DioThread waiter = DioThread.Create(new DioInfo(DioKind.FIO01, 14, DioOption.Enable));
            DioThread other = DioThread.Create(new DioInfo(DioKind.FIO01, 14, DioOption.Enable));
            try
            {
                waiter.SendCommand("Timeout=300");
                waiter.Start();
                // The sleep gives waiter time to begin waiting before the interrupt is raised.
                System.Threading.Thread.Sleep(100);
                other.DI = 0x0104;
                // InterruptStatus is set by reflection on the controller's runtime type.
                other.Controller.GetType().GetProperty("InterruptStatus").SetValue(other.Controller, true);

                // Wait returns the event with the input bits read at the interrupt, 0x0104.
                DioEventArgs e = waiter.Wait(3000);
                Assert.NotNull(e);
                Assert.Null(e.Exception);
                Assert.Equal(0x0104u, e.DI);

                // No interrupt within Timeout: the wait raises code 53.
                e = waiter.Wait(3000);
                Assert.NotNull(e);
                Assert.Equal(53, ((CFviException)e.Exception).ErrorCode);
            }
            finally { waiter.Dispose(); other.Dispose(); }
        }

        [Fact]
        public void DisposingTheDioNodeClosesItsTestDialog()
        {
            var info = new DioInfo(DioKind.FIO01, 15, DioOption.Enable);
            DioThread t = DioThread.Create(info);
            var node = new FVIL.Parser.DeviceNodeDio(info, t);
            var dialog = node.OpenTestDialog(null);
            try
            {
                node.Dispose(); // as changing or disconnecting the device does
                // Disposing the node hides the dialog and clears the node's reference to it; the
                // dialog object itself is still disposed in the finally.
                Assert.False(dialog.Visible);
                Assert.Null(node.TestDialog);
            }
            finally { dialog.Dispose(); t.Dispose(); }
        }

        // An FVC06 configuration and a list of three gray frames (levels 10, 20, 30).
        static GrabberInfo Fvc06(string dir, GrabOption option, int kind = 2)
        {
            // CreateDirectory accepts an existing folder, so reruns overwrite the same files.
            Directory.CreateDirectory(dir);
            for (int i = 0; i < 3; i++)
                using (var b = new Bitmap(32, 24))
                {
                    // Frame i is cleared to gray level 10 * (i + 1), giving 10, 20 and 30.
                    using (var g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(10 * (i + 1), 10 * (i + 1), 10 * (i + 1)));
                    b.Save(Path.Combine(dir, "f" + i + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
            System.IO.File.WriteAllLines(Path.Combine(dir, "list.txt"), new[] { "f0.png", "f1.png", "f2.png" });
            // The ini sizes the video to 32 by 24 to match the frames and takes the device kind
            // from the argument; the default kind 2 comes out as FVC06.
            System.IO.File.WriteAllText(Path.Combine(dir, "fvc06.ini"), "[Device]\nKind=" + kind + "\nID=0\nCH=0\n[Video]\nHorizontalSize=32\nVerticalSize=24\n[Trigger]\nExposureTime=1000\nCycleTime=5000\n");
            return new GrabberInfo { ConfigFile = Path.Combine(dir, "fvc06.ini"), SimulatorFile = Path.Combine(dir, "list.txt"), SimulatorOption = option, BufferNum = 2 };
        }

        /// <summary>
        /// Each test gets its own temporary folder, so tests do not overwrite each other's frames.
        /// </summary>
        static string Dir(string name) => Path.Combine(Path.GetTempPath(), "fvil-video-" + name);

        [Fact]
        public void GrabberDisableIsTheBoardOnlyAndAutoFallsBackToTheSimulator()
        {
            // Disable with no FVC06 board throws NOT_FOUND_CAMERA, while Auto falls back to the
            // simulator and keeps the configured device type.
            var ex = Assert.Throws<CFviException>(() => GrabberThread.Create(Fvc06(Dir("disable"), GrabOption.Disable)));
            Assert.Equal(Video.ErrorCode.NOT_FOUND_CAMERA, ex.ErrorCode);

            GrabberThread t = GrabberThread.Create(Fvc06(Dir("auto"), GrabOption.Auto));
            try
            {
                var ctrl = (CFviVideo)t.Controller;
                Assert.True(ctrl.IsSimulator);
                Assert.Equal(DeviceType.FVC06, ctrl.DeviceType);
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void UnknownDeviceKindIsRejected()
        {
            // Kind 99 matches no device, so creation throws code 21.
            var ex = Assert.Throws<CFviException>(() => GrabberThread.Create(Fvc06(Dir("kind"), GrabOption.Enable, 99)));
            Assert.Equal(21, ex.ErrorCode);
        }

        [Fact]
        public void SimulatedGrabSequencePlaysTheListThenRunsContinuously()
        {
            GrabberThread t = GrabberThread.Create(Fvc06(Dir("grab"), GrabOption.Enable));
            try
            {
                var image = new CFviImage();
                // Validate sets the image's size and type for this grabber before any grab into
                // it.
                t.Validate(image);
                // The fourth grab reads 10 again, because after the last frame the list starts
                // over.
                foreach (double level in new[] { 10.0, 20.0, 30.0, 10.0 })
                {
                    ((IGrabImageSync)t).Grab(image);
                    // Each frame is a single gray level, so any pixel will do; (3, 3) on channel 0
                    // is read.
                    Assert.Equal(level, image.GetPixelD64(0, 3, 3));
                }

                int frames = 0;
                // The handler runs on the grab thread, so the count goes through Interlocked.
                t.FrameValid += (s, e) => { if (e.Exception == null) Interlocked.Increment(ref frames); };
                // Start(0) keeps grabbing until Stop, so the thread is still busy after 200 ms.
                t.Start(0);
                Thread.Sleep(200);
                Assert.True(t.IsBusy);
                t.Stop();
                // The sleep gives the thread time to finish before IsBusy is checked.
                Thread.Sleep(100);
                Assert.False(t.IsBusy);
                Assert.True(frames > 0);
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void SimulatedContinuousGrabPlaysTheListIntoItsImages()
        {
            GrabberThread t = GrabberThread.Create(Fvc06(Dir("continuous"), GrabOption.Enable));
            try
            {
                // The FVC06 continuous grab fills the images added to its list, one per frame,
                // once they are locked.
                var grab = ((Video.CFviVideoFVC06)t.Controller).CreateContinuousGrab();
                for (int i = 0; i < 3; i++) { var image = new CFviImage(); t.Validate(image); grab.Images.Add(image); }
                grab.MemoryLock(3);
                grab.GrabSync(3);
                // The three frames land in the three images in list order.
                Assert.Equal(new[] { 10.0, 20.0, 30.0 }, grab.Images.ConvertAll(i => i.GetPixelD64(0, 3, 3)));
                grab.MemoryUnlock();
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void SimulatedFvc05GrabberThreadFillsTheImagesItLocks()
        {
            GrabberThread t = GrabberThread.Create(Fvc06(Dir("fvc05"), GrabOption.Enable, (int)Video.DeviceType.FVC05));
            try
            {
                var images = new System.Collections.Generic.List<CFviImage>();
                for (int i = 0; i < 3; i++) { var image = new CFviImage(); t.Validate(image); images.Add(image); }
                var grab = (IContinuousGrab)t;
                // For FVC05 the thread itself is the IContinuousGrab: lock the images, start three
                // frames, wait for them, then unlock.
                grab.Lock(images);
                grab.Start(3);
                grab.Wait();
                grab.Unlock();
                Assert.Equal(new[] { 10.0, 20.0, 30.0 }, images.ConvertAll(i => i.GetPixelD64(0, 3, 3)));
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void SimulatorListNamedWithoutFolderIsLoaded()
        {
            GrabberInfo info = Fvc06(Dir("bare"), GrabOption.Enable);
            string cwd = Directory.GetCurrentDirectory();
            // The list is named without a folder, so it is found through the current directory;
            // that directory is process-wide and is put back in the finally.
            Directory.SetCurrentDirectory(Dir("bare"));
            GrabberThread t = null;
            try
            {
                info.SimulatorFile = "list.txt";
                t = GrabberThread.Create(info);
                var image = new CFviImage();
                t.Validate(image);
                ((IGrabImageSync)t).Grab(image);
                Assert.Equal(10.0, image.GetPixelD64(0, 3, 3));
            }
            finally { Directory.SetCurrentDirectory(cwd); if (t != null) t.Dispose(); }
        }

        [Fact]
        public void Rice001ContinuousGrabWaitsForTheFramesItStarted()
        {
            GrabberThread t = GrabberThread.Create(Fvc06(Dir("rice"), GrabOption.Enable, (int)Video.DeviceType.RICE001));
            try
            {
                var images = new System.Collections.Generic.List<CFviImage>();
                for (int i = 0; i < 3; i++) { var image = new CFviImage(); t.Validate(image); images.Add(image); }
                var grab = (IContinuousGrab)t;
                Thread.Sleep(100); // the continuous worker takes Start only once it runs
                grab.Lock(images);
                grab.Start(3);
                grab.Wait();
                Assert.Equal(new[] { 10.0, 20.0, 30.0 }, images.ConvertAll(i => i.GetPixelD64(0, 3, 3)));
                grab.Unlock();
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void Rice001GrabberThreadDisposedWhileRunningStops()
        {
            GrabberThread t = GrabberThread.Create(Fvc06(Dir("rice-run"), GrabOption.Enable, (int)Video.DeviceType.RICE001));
            t.Start(0);
            Thread.Sleep(100);
            Assert.True(t.IsBusy);
            // Disposing while the thread is busy stops the worker and clears Thread.
            t.Dispose();
            Assert.Null(t.Thread);
        }

        [Fact]
        public void DirectShowConfigurationGrabsTheCamerasFrames()
        {
            var prm = new FVIL.DS.CFviGrabberParam();
            // The parameter names a capture filter, its pin and a 160 by 120 format, and it is
            // saved as XML for GrabberInfo to read.
            prm.FilterInfo.Name = "Stand-in Camera";
            prm.FilterPinInfo.Name = "Capture";
            prm.FilterFormatInfo.VideoSize = new Size(160, 120);
            string xml = Path.Combine(Path.GetTempPath(), "fvil-ds-camera.xml");
            prm.Save(xml);

            GrabberThread t = GrabberThread.Create(new GrabberInfo(xml, 2));
            try
            {
                var image = new CFviImage();
                t.Validate(image);
                Assert.Equal(160, image.HorzSize);
                // The camera's frame n has blue x + n and green y + n.
                ((IGrabImageSync)t).Grab(image);
                Color first = image.GetPixelRGB(0, 5, 3);
                // Both sides equal n modulo 256 (blue minus x, green minus y), masked to a byte to
                // allow for wraparound.
                Assert.Equal((first.B - 5) & 0xFF, (first.G - 3) & 0xFF);
                ((IGrabImageSync)t).Grab(image);
                // The next frame has a different n, so the same pixel changes.
                Assert.NotEqual(first, image.GetPixelRGB(0, 5, 3));

                int frames = 0;
                var done = new ManualResetEvent(false);
                // Only frames with an image and no error are counted, and the third sets the
                // event.
                t.FrameValid += (s, e) => { if (e.Exception == null && e.Images[0] != null && Interlocked.Increment(ref frames) == 3) done.Set(); };
                t.Start(3);
                // WaitOne gives up after 3 seconds instead of hanging the test.
                Assert.True(done.WaitOne(3000));
            }
            finally { t.Dispose(); }
        }

        [Fact]
        public void DirectShowAsyncGrabLeavesTheCallersImageAlive()
        {
            var prm = new FVIL.DS.CFviGrabberParam();
            prm.FilterInfo.Name = "Stand-in Camera";
            prm.FilterPinInfo.Name = "Capture";
            string xml = Path.Combine(Path.GetTempPath(), "fvil-ds-async.xml");
            prm.Save(xml);
            GrabberThread t = GrabberThread.Create(new GrabberInfo(xml, 2));
            var image = new CFviImage();
            var grab = (IGrabImageASync)t;
            // One asynchronous grab into image runs Lock, Start, Wait and Unlock in that order.
            grab.Lock(image);
            grab.Start();
            grab.Wait();
            grab.Unlock();
            t.Dispose();
            // After the grabber is disposed, the caller's image still holds its native body.
            Assert.NotEqual(IntPtr.Zero, image.Body);
        }
    }
}
