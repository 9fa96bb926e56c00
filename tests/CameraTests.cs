/*
 * Drives the whole program with a camera attached and checks what the user sees: the live-view
 * frame size and status texts, rotation kept across a restart, a capture written to the capture
 * folder with the demo text drawn on it, and the shoot button with close-on-capture. The last two
 * tests exercise RotateProcessor and Worker directly. New captures are found by comparing the
 * capture folder's file list before and after an action.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Controls;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Processors;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;

namespace inPhoto.Tests
{
    public class CameraTests
    {
        private static Size LiveViewImageSize(AppRunner app)
        {
            Size size = Size.Empty;
            // The condition holds once a non-empty frame is seen. An ArgumentException while
            // reading the image counts as no frame yet, so the wait goes on.
            AppRunner.Wait(() =>
            {
                try
                {
                    Image image = app.Get<LiveViewSurface>("liveViewSurface").Image;
                    size = image == null ? Size.Empty : image.Size;
                    return !size.IsEmpty;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }, "a live-view frame");
            return size;
        }

        private static string[] Captures()
        {
            // Empty before the folder is first created.
            return Directory.Exists(AppRunner.CaptureFolder) ? Directory.GetFiles(AppRunner.CaptureFolder) : new string[0];
        }

        private static string WaitForNewCapture(string[] before)
        {
            AppRunner.Wait(() => Captures().Except(before).Any(), "a captured file");
            // Single makes the test fail if the action produced more than one new file.
            return Captures().Except(before).Single();
        }

        [Fact]
        public void WithACameraTheLiveViewRunsAndTheStatusBarTellsOfIt()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                Assert.Equal("Connected to Simulated Pro cam1", app.Ui(() => app.Get<ToolStripStatusLabel>("txtStatusbar").Text));
                // 320x240 is the unrotated frame size that the rotation test compares against.
                Assert.Equal(new Size(320, 240), LiveViewImageSize(app));
                AppRunner.Wait(() => app.Ui(() => app.Form.PreviewSizeStatus.Text) == "320x240", "the preview size");
                Assert.EndsWith("%", app.Ui(() => app.Form.PreviewScaleStatus.Text));
                Assert.True(app.Ui(() => app.Form.IsCaptureToFileEnabled));
            }
        }

        [Fact]
        public void RotationTurnsTheLiveViewAndIsThereAfterARestart()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                // Resetting first makes the check independent of a rotation saved by an earlier
                // run.
                app.Click("mnuRotationReset");
                app.Ui(() => app.Get<CommandLink>("btnRotateRight").PerformClick());
                // One quarter turn swaps width and height, so 320x240 becomes 240x320.
                AppRunner.Wait(() => LiveViewImageSize(app) == new Size(240, 320), "a turned frame");
            }
            using (AppRunner app = AppRunner.WithCamera())
            {
                // A new program run still shows the turned frame, so the rotation was stored;
                // turning left then undoes it.
                AppRunner.Wait(() => LiveViewImageSize(app) == new Size(240, 320), "a turned frame after the restart");
                app.Click("mnuRotateLeft");
                AppRunner.Wait(() => LiveViewImageSize(app) == new Size(320, 240), "the frame turned back");
            }
        }

        [Fact]
        public void CaptureToFileSavesTheImageWithTheDemoText()
        {
            using (AppRunner app = AppRunner.WithCamera())
            {
                string[] before = Captures();
                app.Ui(() => app.Get<CommandLink>("btnCaptureFile").PerformClick());
                string file = WaitForNewCapture(before);
                // The new file is opened only after the first child of the live-view surface is
                // hidden, which is the progress message named in the wait.
                AppRunner.Wait(() => app.Ui(() => !app.Get<Control>("liveViewSurface").Controls[0].Visible), "the progress message to close");
                using (Bitmap image = new Bitmap(file))
                {
                    Assert.Equal(new Size(1600, 1200), image.Size);
                    // Scans 80 rows around the middle, rows 560 to 639 of 1200, counting strongly
                    // red pixels: red above 200, green between 50 and 120, and blue within 20 of
                    // green.
                    int row = image.Height / 2, demoTextPixels = 0;
                    for (int y = row - 40; y < row + 40; y++)
                        for (int x = 0; x < image.Width; x++)
                        {
                            Color c = image.GetPixel(x, y);
                            if (c.R > 200 && c.G > 50 && c.G < 120 && Math.Abs(c.G - c.B) < 20)
                                demoTextPixels++;
                        }
                    // More than 500 such pixels is taken to mean the demo text was drawn.
                    Assert.True(demoTextPixels > 500, demoTextPixels + " demo text pixels");
                }
            }
        }

        [Fact]
        public void TheCameraShootButtonCapturesAndCloseOnCaptureEndsTheProgram()
        {
            // Restored in finally so that later tests run with the program staying open after a
            // capture.
            CoreSettings.Default.CloseOnCapture = true;
            try
            {
                using (AppRunner app = AppRunner.WithCamera())
                {
                    string[] before = Captures();
                    AppRunner.Camera("shoot cam1");
                    WaitForNewCapture(before);
                    // With CloseOnCapture set, a capture from the camera's own button closes the
                    // main window.
                    AppRunner.Wait(() => app.Form.IsDisposed, "the window to close");
                }
            }
            finally
            {
                CoreSettings.Default.CloseOnCapture = false;
            }
        }

        [Fact]
        public void WithoutACameraCapturingStartsNothing()
        {
            // Attach with no names leaves no camera for the program to find.
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                Assert.True(app.Ui(() => app.Form.CaptureImage(ApplicationMode.Standalone)));
            }
        }

        [Fact]
        public void RotationGoesRoundInQuarterTurns()
        {
            RotateProcessor<ImageInfo> rotation = new RotateProcessor<ImageInfo>();
            rotation.RotateLeft();
            // From None, one left turn gives 270; two right turns from 270 give 90; three more
            // give 360, which is None again.
            Assert.Equal(Rotation.Rotate270, rotation.RotateFlip);
            rotation.RotateRight();
            rotation.RotateRight();
            Assert.Equal(Rotation.Rotate90, rotation.RotateFlip);
            rotation.RotateRight();
            rotation.RotateRight();
            rotation.RotateRight();
            Assert.Equal(Rotation.None, rotation.RotateFlip);
        }

        [Fact]
        public void ProcessorsWorkOnlyOnTheImagesOfTheirMode()
        {
            Worker<object, ImageInfo> worker = new Worker<object, ImageInfo>();
            // Rotation runs only in Show and Detector modes and the demo text only in Capture
            // mode, so a captured image is marked but not turned.
            worker.AddProcessor(new RotateProcessor<ImageInfo> { RotateFlip = Rotation.Rotate90, Mode = ProcessorMode.Show | ProcessorMode.Detector });
            worker.AddProcessor(new DemoTextProcessor<ImageInfo> { Text = "DEMO", Mode = ProcessorMode.Capture });
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            using (Bitmap white = new Bitmap(200, 100))
            {
                using (Graphics graphics = Graphics.FromImage(white))
                    graphics.Clear(Color.White);
                white.Save(file);
            }
            string[] before = Captures();
            Assert.True(worker.ProcessCaptured(file, ApplicationMode.Standalone, null));
            using (Bitmap captured = new Bitmap(WaitForNewCapture(before)))
            {
                // Still 200 by 100; a 90-degree turn would have made it 100 by 200.
                Assert.Equal(new Size(200, 100), captured.Size);
                // Row 50 of the white image must hold at least one reddish pixel from the demo
                // text.
                Assert.Contains(Enumerable.Range(0, 200).Select(x => captured.GetPixel(x, 50)), c => c.R > 200 && c.G < 200);
            }
            // ProcessCaptured removes the source file, so a second call on the same path returns
            // false.
            Assert.False(File.Exists(file));
            Assert.False(worker.ProcessCaptured(file, ApplicationMode.Standalone, null));
        }
    }
}
