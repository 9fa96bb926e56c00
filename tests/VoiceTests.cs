/*
 * Checks voice control by appending spoken phrases as lines to AppRunner.VoiceFile and counting
 * the files in the capture folder. Voice settings are static and shared between tests, so each
 * test sets them and then turns voice off again in a finally block.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Mars.inPhoto.Voice;
using Stubs.Camera;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;

namespace inPhoto.Tests
{
    public class VoiceTests
    {
        private static void Say(string phrase)
        {
            File.AppendAllText(AppRunner.VoiceFile, phrase + "\n");
        }

        private static int Captures()
        {
            // A missing folder counts as zero captures, so the count works before the first
            // capture creates the folder.
            return Directory.Exists(AppRunner.CaptureFolder) ? Directory.GetFiles(AppRunner.CaptureFolder).Length : 0;
        }

        [Fact]
        public void ACapturePhraseCountsDownThenCapturesAndAFocusPhraseRunsAeAf()
        {
            CoreSettings.Default.VoiceEnabled = true;
            // With a countdown of 1, the informant shows "1" before the capture fires, and it is
            // hidden again once the new file appears.
            CoreSettings.Default.VoiceCountdown = 1;
            try
            {
                using (AppRunner app = AppRunner.WithCamera())
                {
                    InformantCountdownControl informant = app.Get<InformantCountdownControl>("informantCountdown");
                    int before = Captures();
                    Say("capture");
                    AppRunner.Wait(() => app.Ui(() => informant.Visible && informant.Controls[0].Text == "1"), "the countdown");
                    AppRunner.Wait(() => Captures() == before + 1, "the capture");
                    Assert.False(app.Ui(() => informant.Visible));

                    // Sets zoom on the stub device first; the focus phrase is then expected to
                    // leave Focus at 1 on that device.
                    AppRunner.Device("cam1").Set(DeviceProperty.Zoom, 3);
                    Say("focus");
                    AppRunner.Wait(() => AppRunner.Device("cam1").Focus == 1, "AE/AF");
                }
            }
            finally
            {
                CoreSettings.Default.VoiceEnabled = false;
            }
        }

        [Fact]
        public void PhrasesDoNothingWithVoiceOffOrWithoutACamera()
        {
            // This first run relies on voice being off. An absent capture cannot be waited for, so
            // a fixed 1.5 second window stands in for "nothing happened".
            CoreSettings.Default.VoiceCountdown = 0;
            using (AppRunner app = AppRunner.WithCamera())
            {
                int before = Captures();
                Say("capture");
                Thread.Sleep(1500);
                Assert.Equal(before, Captures());
            }
            CoreSettings.Default.VoiceEnabled = true;
            AppRunner.Attach();
            try
            {
                // Voice is on but no camera is attached, so the phrase must neither capture nor
                // show the countdown.
                using (AppRunner app = new AppRunner())
                {
                    int before = Captures();
                    Say("capture");
                    Thread.Sleep(1500);
                    Assert.Equal(before, Captures());
                    Assert.False(app.Ui(() => app.Get<InformantCountdownControl>("informantCountdown").Visible));
                }
            }
            finally
            {
                CoreSettings.Default.VoiceEnabled = false;
            }
        }
    }
}
