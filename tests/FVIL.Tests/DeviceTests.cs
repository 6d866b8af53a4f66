using System;
using FVIL;
using FVIL.Dio;
using FVIL.IO;
using Xunit;

namespace FVIL.Tests
{
    public class DeviceTests
    {
        static CFviDio Ctrl(DioThread t) => (CFviDio)t.Controller;

        [Fact]
        public void DioBoardIsNotFoundAndAutoFallsBackToTheSimulator()
        {
            var ex = Assert.Throws<CFviException>(() => new CFviDioII320().Open(0));
            Assert.Equal(Dio.ErrorCode.NOT_FOUND_DEVICE, ex.ErrorCode);

            DioThread t = DioThread.Create(new DioInfo(DioKind.FIO01, 11, SimulatorOption.Auto));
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
        public void DioDisableMeansTheBoardOnly()
        {
            var ex = Assert.Throws<CFviException>(() => DioThread.Create(new DioInfo(DioKind.FIO01, 12, SimulatorOption.Disable)));
            Assert.Equal(Dio.ErrorCode.NOT_FOUND_DEVICE, ex.ErrorCode);
        }

        [Fact]
        public void DioCommandsReachTheSimulatorAndInstancesShareBits()
        {
            DioThread a = DioThread.Create(new DioInfo(DioKind.II320, 13, SimulatorOption.Enable));
            DioThread b = DioThread.Create(new DioInfo(DioKind.II320, 13, SimulatorOption.Enable));
            try
            {
                a.SendCommand("DO=2147483649");
                a.SendCommand("DI=6");
                Assert.Equal(0x80000001u, b.DO);
                Assert.Equal(6u, b.DI);
                a.SendCommand("Timeout=250");
                Assert.Equal(250, Ctrl(a).Timeout);
                a.SendCommand("InterruptEdge=Fall");
                Assert.Equal(InterruptEdge.Fall, Ctrl(a).InterruptEdge);
                var ctrl = (CFviInterruptCtrl)a.SendCommand("InterruptCtrlDi=0x10,3");
                Assert.Equal(16u, ctrl.Edge);
                Assert.Equal(3u, ctrl.Enable);
                Assert.Throws<CFviException>(() => a.SendCommand("Unknown=1"));
            }
            finally { a.Dispose(); b.Dispose(); }
        }

        [Fact]
        public void DioInterruptFromAnotherInstanceThenTimeout()
        {
            DioThread waiter = DioThread.Create(new DioInfo(DioKind.FIO01, 14, SimulatorOption.Enable));
            DioThread other = DioThread.Create(new DioInfo(DioKind.FIO01, 14, SimulatorOption.Enable));
            try
            {
                waiter.SendCommand("Timeout=300");
                waiter.Start();
                System.Threading.Thread.Sleep(100);
                other.DI = 0x0104;
                other.Controller.GetType().GetProperty("InterruptStatus").SetValue(other.Controller, true);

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
    }
}
