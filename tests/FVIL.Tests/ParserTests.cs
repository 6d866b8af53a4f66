/*
 * Exercises the networking, form and parser layers from end to end. A TCP server and client trade
 * one message each way over loopback. The pattern form's detect button marks two bright
 * rectangles, and the login form's OK button follows the password text. A parser configuration
 * must survive a save and reload, and a parser thread must report a failing second pass. Private
 * controls are reached through the reflection helper Field, and waits on other threads are capped
 * near five seconds, so a missing event fails the test instead of hanging it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FVIL.Net;
using Xunit;

namespace FVIL.Tests
{
    public partial class ParserTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port, which is read back and then
        /// released; another process could take it before the test binds it again.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static T Field<T>(object o, string name)
        {
            // Reads a non-public instance field by name; a wrong name makes GetField return null,
            // and the call then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void TcpClientAndServerExchangeOverLoopback()
        {
            var info = new IPInfo("127.0.0.1", FreePort());
            var server = new TcpServerThread(info);
            var client = new TcpClientThread(info);
            try
            {
                server.Start();
                client.Start();
                var accepted = new System.Threading.ManualResetEvent(false);
                TcpClientEventArgs received = null;
                // The handler stores the event before signalling, so received is already set once
                // WaitOne returns true.
                server.Notify += (s, e) => { received = e; accepted.Set(); };
                // Polls up to 500 × 10 ms, about five seconds, until the client reports a
                // connection, so the send does not go out before the connection exists.
                for (int i = 0; i < 500 && !client.Client.Connected; i++) System.Threading.Thread.Sleep(10);
                client.Send(Encoding.ASCII.GetBytes("ping"));
                Assert.True(accepted.WaitOne(5000));
                Assert.Equal("ping", Encoding.ASCII.GetString(received.Data.ToArray()));

                // The server's client thread answers; the client's Wait returns the data.
                server.Clients[0].Send(Encoding.ASCII.GetBytes("pong"));
                var reply = client.Wait(5000);
                Assert.Equal("pong", Encoding.ASCII.GetString(reply.Data.ToArray()));
            }
            finally
            {
                client.Dispose();
                server.Dispose();
            }
        }

        [Fact]
        public void AutoDetectMarksTheBrightRectanglesAsCandidates()
        {
            var img = new FVIL.Data.CFviImage(320, 240, FVIL.ImageType.UC8, 1);
            var sc = img.GetPixelScanner(0);
            var r1 = new System.Drawing.Rectangle(40, 30, 60, 50);
            var r2 = new System.Drawing.Rectangle(180, 120, 80, 70);
            for (int y = 0; y < 240; y++)
                for (int x = 0; x < 320; x++)
                    sc.SetPixelI32(x, y, r1.Contains(x, y) || r2.Contains(x, y) ? 220 : 20);
            using (var host = new Form { ClientSize = new System.Drawing.Size(320, 240) })
            {
                var view = new FVIL.Forms.CFviImageView { Dock = DockStyle.Fill };
                host.Controls.Add(view);
                view.Image = img;
                host.Show();
                var form = new FVIL.Forms.PatternRegistForm(view);
                form.Show(host);
                Field<Button>(form, "buttonDetect1").PerformClick();

                // Each blob's box with a 20-pixel margin.
                var boxes = new System.Collections.Generic.List<string>();
                foreach (FVIL.GDI.CFviGdiFigure fig in Field<FVIL.GDI.CFviDrawFigure>(form, "DetectOverlay").Figures)
                {
                    var r = ((FVIL.GDI.CFviGdiRectangle)fig).ToCFviRectangle();
                    boxes.Add(string.Format("{0},{1}-{2},{3}", r.St.X, r.St.Y, r.Ed.X, r.Ed.Y));
                }
                boxes.Sort();
                // Worked from the rectangles: r1 covers x 40–99, y 30–79, so with the margin it
                // becomes 20,10-119,99; r2 covers x 180–259, y 120–189, giving 160,100-279,209.
                // Sorting removes any dependence on detection order, and "160…" sorts before
                // "20…".
                Assert.Equal(new[] { "160,100-279,209", "20,10-119,99" }, boxes.ToArray());
                form.Close();
            }
        }

        [Fact]
        public void LoginEnablesOkOnlyOnThePassword()
        {
            // LoginForm is looked up by name in the assembly that holds PropertyEditForm, and
            // "secret" is passed as its constructor argument.
            using (var form = (Form)Activator.CreateInstance(typeof(FVIL.Forms.PropertyEditForm).Assembly.GetType("FVIL.Forms.LoginForm"), "secret"))
            {
                form.Show();
                var ok = Field<Button>(form, "buttonOK");
                var text = Field<TextBox>(form, "textPassword");
                Assert.False(ok.Enabled);
                // A prefix of the password must still leave OK disabled; only the exact text
                // enables it.
                text.Text = "secre";
                Assert.False(ok.Enabled);
                text.Text = "secret";
                Assert.True(ok.Enabled);
            }
        }
    }
}

// The configuration needs the grabber threads (parser.props and devices.props, -p:FvilGrabbers=true);
// until they are in the build FVIL_GRABBERS is not defined.
namespace FVIL.Tests
{
    using FVIL.Imaging;
    using FVIL.Parser;
    using FVIL.Ports;

    public partial class ParserTests
    {
        [Fact]
        public void ConfigurationSavedAsXmlLoadsBackEqual()
        {
            var cfg = new ParserInfo();
            cfg.Description = "line 1";
            ((IAuxTcpServer)cfg).Add(new IPInfo("127.0.0.1", 50010), null);
            ((IAuxUdpClient)cfg).Add(new IPInfo("127.0.0.1", 50011) { Port2 = 50012, Text = "udp" }, null);
            ((IAuxSerialPort)cfg).Add(new SerialPortInfo("/dev/ttyS9", 19200, System.IO.Ports.Parity.Even, 7, System.IO.Ports.StopBits.Two), null);
            ((IAuxCamera)cfg).Params = new[] { new CameraParam(new[] { "GAIN 3" }, "ACK", 500, CommunicationType.SerialPort, 0, true) };
            string file = Path.GetTempFileName();
            try
            {
                cfg.Save(file);
                var back = new ParserInfo(file);
                Assert.True(back.Equals(cfg));
                Assert.Equal(50012, ((IAuxUdpClient)back).Infos[0].Port2);
                ((IAuxUdpClient)back).Infos[0].Port2 = 1;
                Assert.False(back.Equals(cfg));
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// The first Execute call on an instance succeeds with a ProgressChanged result, and the
        /// second throws; pass counts the calls.
        /// </summary>
        class FailsOnPassTwo : ParserNode
        {
            int pass;
            public override void Execute(object sender, EventArgs e)
            {
                if (++pass == 2) throw new InvalidOperationException("pass 2");
                ((System.ComponentModel.DoWorkEventArgs)e).Result = new ParserEventArgs("pass 1", EventReason.ProgressChanged);
            }
        }

        [Fact]
        public void ParserThreadReportsAFailureAfterASuccessfulPass()
        {
            // Setup runs before Start. The test then waits for two notifications, one per pass,
            // which are collected in a concurrent queue because Notify may be raised off the test
            // thread.
            var thread = new ParserThread { ParserNode = new FailsOnPassTwo() };
            var results = new System.Collections.Concurrent.ConcurrentQueue<ParserEventArgs>();
            thread.Notify += (s, e) => results.Enqueue(e);
            thread.Setup();
            thread.Start(2);
            for (int i = 0; i < 500 && results.Count < 2; i++) System.Threading.Thread.Sleep(10);
            // The queue keeps arrival order, so element 1 is the second pass, and it must carry
            // the thrown InvalidOperationException.
            Assert.IsType<InvalidOperationException>(results.ToArray()[1].Exception);
            thread.Dispose();
        }
    }
}
