using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Mars.Common;
using Mars.Common.Controls;
using Mars.inPhoto.Core.Interfaces;
using Mars.inPhoto.Core.Options;
using Mars.inPhoto.Voice;
using Stubs.Speech;

namespace Mars.inPhoto.Core
{
    /// <summary>
    /// The main window's logic that does not depend on its controls.
    /// </summary>
    public class MainFormController
    {
        private readonly IMainForm mainForm;
        private bool commandRunning;

        public MainFormController(IMainForm mainForm)
        {
            this.mainForm = mainForm;
        }

        /// <summary>
        /// One capture at a time: a request while one runs is dropped until CommandCompleted.
        /// </summary>
        public void CaptureImage(ApplicationMode mode)
        {
            if (commandRunning)
                return;
            commandRunning = true;
            if (mainForm.CaptureImage(mode))
                commandRunning = false;
        }

        public void CommandCompleted()
        {
            commandRunning = false;
        }

        /// <summary>
        /// The preview frame's size, the scale at which the live view shows it and the size it
        /// is shown at; all empty while there is no frame.
        /// </summary>
        public void UpdateCommonStatusBar()
        {
            ICommonStatusBarForm form = mainForm as ICommonStatusBarForm;
            if (form == null)
                return;
            Size frame = form.LastPreviewFrameSize;
            if (frame.IsEmpty)
            {
                form.PreviewSizeStatus.Text = string.Empty;
                form.PreviewScaleStatus.Text = string.Empty;
                form.ShotSizeStatus.Text = string.Empty;
                return;
            }
            Rectangle shown = LiveViewSurface.FitRectangle(frame, form.LiveViewSize);
            form.PreviewSizeStatus.Text = string.Format("{0}x{1}", frame.Width, frame.Height);
            form.PreviewScaleStatus.Text = string.Format("{0}%", shown.Width * 100 / frame.Width);
            form.ShotSizeStatus.Text = string.Format("{0}x{1}", shown.Width, shown.Height);
        }

        /// <summary>
        /// Keeps the window's place for the next start; a minimized window keeps the last normal
        /// place and state.
        /// </summary>
        public void StoreWindowProperties()
        {
            if (mainForm.WindowState == FormWindowState.Minimized)
                return;
            mainForm.Settings.MainFormWindowState = mainForm.WindowState;
            if (mainForm.WindowState != FormWindowState.Normal)
                return;
            mainForm.Settings.MainFormLocation = mainForm.Location;
            mainForm.Settings.MainFormSize = mainForm.Size;
        }

        /// <summary>
        /// The processing settings; behind the admin password while locked.
        /// </summary>
        public void ConfigureImageProcessor()
        {
            if (!mainForm.CheckPassword())
                return;
            using (OptionsForm optionsForm = new OptionsForm(OptionPage.Processing))
            {
                optionsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Asks the update server (Core setting UpdateUrl) for the newest version and offers a
        /// newer one; silent, it says nothing else.
        /// </summary>
        public void CheckUpdate(bool silent)
        {
            string newest;
            try
            {
                using (WebClient client = new WebClient())
                    newest = client.DownloadString(Properties.Settings.Default.UpdateUrl).Trim();
            }
            catch (WebException e)
            {
                if (!silent)
                    MessageBox.Show(string.Format(TxtRes.Update_Failed, e.Message), AppInfo.ProductName);
                return;
            }
            Version latest;
            if (Version.TryParse(newest, out latest) && latest > new Version(AppInfo.Version))
                MessageBox.Show(string.Format(TxtRes.Update_Newer, AppInfo.ProductName, latest, AppInfo.Version), AppInfo.ProductName);
            else if (!silent)
                MessageBox.Show(string.Format(TxtRes.Update_Newest, AppInfo.ProductName), AppInfo.ProductName);
        }

        /// <summary>
        /// Voice commands, while the Core setting VoiceEnabled is on: "capture" counts down, then
        /// captures to TWAIN when that is enabled, else to a file; "focus" runs Update AE/AF.
        /// </summary>
        public void SubscribeToVoiceEvents()
        {
            Control form = (Control)mainForm;
            SpeechEngine.Recognized += phrase => form.SafeInvoke(() => OnPhrase(phrase));
            SpeechEngine.Start(new[] { "capture", "focus" });
        }

        private void OnPhrase(string phrase)
        {
            if (!Properties.Settings.Default.VoiceEnabled)
                return;
            if (phrase == "focus" && mainForm.IsUpdateAeAfEnabled)
                mainForm.UpdateAeAf();
            if (phrase != "capture" || !(mainForm.IsCaptureToTwainEnabled || mainForm.IsCaptureToFileEnabled))
                return;
            ApplicationMode mode = mainForm.IsCaptureToTwainEnabled ? ApplicationMode.Twain : ApplicationMode.Standalone;
            Countdown.Start(Properties.Settings.Default.VoiceCountdown, () => CaptureImage(mode));
        }
    }
}
