/*
 * Drives the running program's TWAIN link from the test side. The nested Host connects over local
 * TCP and exchanges newline-ended ASCII commands with the program, plus images sent as an "IMAGE
 * <length>" header followed by that many raw bytes. Each test starts the program through
 * AppRunner, opens a Host, sends OPEN, CLOSE or FOREGROUND, and then waits for the window or the
 * capture state to react. The tests check a second start, a capture round trip, shutdown when
 * launched with /twain, and the HIDDEN and FOREGROUND notices.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.Common.Tools;
using Xunit;

namespace inPhoto.Tests
{
    public class TwainTests
    {
        /// <summary>
        /// The test as the TWAIN host.
        /// </summary>
        private sealed class Host : System.IDisposable
        {
            /// <summary>
            /// Connects as soon as a Host is built, so the program must already be listening on
            /// TwainPort; a read that stalls for 20 seconds throws instead of hanging the test.
            /// </summary>
            private readonly TcpClient client = new TcpClient("127.0.0.1", UnmanagedUtilities.TwainPort) { ReceiveTimeout = 20000 };

            public void Send(string line)
            {
                byte[] data = Encoding.ASCII.GetBytes(line + "\n");
                client.GetStream().Write(data, 0, data.Length);
            }

            public string ReadLine()
            {
                StringBuilder line = new StringBuilder();
                int c;
                // Reads one byte at a time so that nothing after the newline is pulled off the
                // stream, which leaves any image bytes that follow for ReadImage.
                while ((c = client.GetStream().ReadByte()) != '\n')
                    line.Append((char)c);
                return line.ToString();
            }

            public Bitmap ReadImage()
            {
                string[] header = ReadLine().Split(' ');
                Assert.Equal("IMAGE", header[0]);
                byte[] data = new byte[int.Parse(header[1])];
                // Read may return fewer bytes than asked, so the loop moves the offset until the
                // buffer is full; with a header of "IMAGE 5000", reads of 4096 and 904 bytes fill
                // the buffer.
                for (int read = 0; read < data.Length;)
                    read += client.GetStream().Read(data, read, data.Length - read);
                return new Bitmap(new MemoryStream(data));
            }

            public void Dispose()
            {
                client.Close();
            }
        }

        [Fact]
        public void ASecondStartEndsAtOnce()
        {
            // Starts a second process from the same assembly while the first instance is running,
            // and expects it to quit on its own within 15 seconds with exit code 0.
            AppRunner.Attach();
            using (new AppRunner())
            using (Process second = Process.Start(new ProcessStartInfo("mono", typeof(Mars.inPhoto.PS.Gui.FormMain).Assembly.Location) { UseShellExecute = false }))
            {
                Assert.True(second.WaitForExit(15000));
                Assert.Equal(0, second.ExitCode);
            }
        }

        [Fact]
        public void AnOpenSourceTakesCapturesUntilTheHostClosesIt()
        {
            using (AppRunner app = AppRunner.WithCamera())
            using (Host host = new Host())
            {
                Assert.False(app.Ui(() => app.Form.IsCaptureToTwainEnabled));
                host.Send("OPEN");
                // OPEN must enable both the form flag and the camera menu item before the capture
                // button is clicked.
                AppRunner.Wait(() => app.Ui(() => app.Form.IsCaptureToTwainEnabled && app.Get<ToolStripMenuItem>("mnuCameraCaptureToTWAIN").Enabled), "TWAIN capture");
                app.Ui(() => app.Get<CommandLink>("btnCaptureTWAIN").PerformClick());
                using (Bitmap image = host.ReadImage())
                    Assert.Equal(new Size(1600, 1200), image.Size);
                host.Send("CLOSE");
                AppRunner.Wait(() => app.Ui(() => !app.Form.IsCaptureToTwainEnabled), "TWAIN capture disabled");
                // Unlike the /twain start below, CLOSE only turns capture off here and leaves the
                // window open.
                Assert.False(app.Form.IsDisposed);
            }
        }

        [Fact]
        public void StartedByTheHostTheProgramEndsWhenTheSourceCloses()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner("/twain"))
            using (Host host = new Host())
            {
                host.Send("OPEN");
                host.Send("CLOSE");
                AppRunner.Wait(() => app.Form.IsDisposed, "the window to close");
            }
        }

        [Fact]
        public void HidingTellsTheHostAndForegroundShowsTheWindow()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            using (Host host = new Host())
            {
                // Reads the private static host field until it is set, so the connection is
                // registered before the form is hidden and the HIDDEN line has somewhere to go.
                AppRunner.Wait(() => typeof(UnmanagedUtilities).GetField("host", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null) != null, "the host");
                app.Ui(() => app.Form.Hide());
                Assert.Equal("HIDDEN", host.ReadLine());
                host.Send("FOREGROUND");
                AppRunner.Wait(() => app.Ui(() => app.Form.Visible), "the window");
            }
        }
    }
}
