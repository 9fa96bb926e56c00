/*
 * An options window that builds one tab for each flagged page, loads the current values from
 * Settings.Default into its controls, and writes them back only when it closes with OK. Values are
 * kept within each control's range when loaded, because NumericUpDown rejects values outside its
 * Minimum and Maximum. Storing happens in OnFormClosed, so every way of closing is handled in one
 * place: DialogResult OK stores the values, and any other result leaves the settings untouched.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mars.inPhoto.Core.Properties;
using GuiResources = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace Mars.inPhoto.Core.Options
{
    /// <summary>
    /// Each value is a distinct bit, so pages can be combined; for example General | CaptureToFile
    /// is 9 and gives two tabs.
    /// </summary>
    [Flags]
    public enum OptionPage
    {
        General = 1,
        Processing = 2,
        LiveView = 4,
        CaptureToFile = 8,
        TWAIN = 16,
        VoiceSettings = 32
    }

    /// <summary>
    /// Edits the Core settings of the pages asked for; OK stores them, Cancel leaves them.
    /// LiveView and TWAIN have no Core settings of their own and show no page.
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// Settings.Default is a shared instance, so values written here are seen everywhere else
        /// that reads Default.
        /// </summary>
        private readonly Settings settings = Settings.Default;
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ComboBox cbLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        private readonly CheckBox chkHideToTray = new CheckBox { Text = "Hide to the tray on close", AutoSize = true };
        private readonly CheckBox chkCloseOnCapture = new CheckBox { Text = "Close after a capture", AutoSize = true };
        private readonly CheckBox chkImageProcessing = new CheckBox { Text = "Image processing", AutoSize = true };
        private readonly CheckBox chkFaceDetection = new CheckBox { Text = "Face detection", AutoSize = true };
        private readonly CheckBox chkFaceTracking = new CheckBox { Text = "Face tracking", AutoSize = true };
        /// <summary>
        /// The range 1 to 10 matches the clamping applied when the stored value is loaded.
        /// </summary>
        private readonly NumericUpDown numTrackingSpeed = new NumericUpDown { Minimum = 1, Maximum = 10 };
        private readonly TextBox txtCaptureFolder = new TextBox { Width = 260 };
        private readonly CheckBox chkVoice = new CheckBox { Text = "Voice commands (capture, focus)", AutoSize = true };
        private readonly NumericUpDown numCountdown = new NumericUpDown { Minimum = 0, Maximum = 10 };

        public OptionsForm(OptionPage pages)
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 240);

            // Each test checks one bit; the LiveView and TWAIN bits are never tested, so they add
            // no tab.
            if ((pages & OptionPage.General) != 0)
                AddPage("General", new Label { Text = "Language", AutoSize = true }, cbLanguage, chkHideToTray, chkCloseOnCapture);
            if ((pages & OptionPage.Processing) != 0)
                AddPage("Processing", chkImageProcessing, chkFaceDetection, chkFaceTracking, new Label { Text = "Face tracking speed", AutoSize = true }, numTrackingSpeed);
            if ((pages & OptionPage.CaptureToFile) != 0)
                AddPage("Capture to file", new Label { Text = "Capture folder (empty: the pictures folder)", AutoSize = true }, txtCaptureFolder);
            if ((pages & OptionPage.VoiceSettings) != 0)
                AddPage("Voice", chkVoice, new Label { Text = "Countdown before a capture, seconds", AutoSize = true }, numCountdown);

            // On a click, each button copies its DialogResult to the form, and OnFormClosed reads
            // that result to decide whether to store the values.
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // With right-to-left flow, Cancel, added first, ends up rightmost and OK sits to its
            // left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Shown without ShowDialog, as the face detector settings are, the buttons close it.
            btnOk.Click += (sender, e) => Close();
            btnCancel.Click += (sender, e) => Close();

            cbLanguage.Items.AddRange(Languages.List.ToArray());
            // Selects the language whose Id matches the stored one, else the first in the list;
            // with an empty list nothing is selected.
            cbLanguage.SelectedItem = Languages.List.FirstOrDefault(l => l.Id == settings.Language) ?? Languages.List.FirstOrDefault();
            chkHideToTray.Checked = settings.HideToTray;
            chkCloseOnCapture.Checked = settings.CloseOnCapture;
            chkImageProcessing.Checked = settings.EnableImageProcessing;
            chkFaceDetection.Checked = settings.EnableFaceDetection;
            chkFaceTracking.Checked = settings.EnableFaceTracking;
            // Assigning Value outside Minimum and Maximum throws, so the stored value is clamped
            // first: 0 becomes 1, and 15 becomes 10.
            numTrackingSpeed.Value = Math.Max(1, Math.Min(10, settings.FaceTrackingSpeed));
            txtCaptureFolder.Text = settings.CaptureFolder;
            chkVoice.Checked = settings.VoiceEnabled;
            // Clamped the same way to 0 to 10; for example, -2 becomes 0.
            numCountdown.Value = Math.Max(0, Math.Min(10, settings.VoiceCountdown));
        }

        private void AddPage(string text, params Control[] controls)
        {
            // Top-down flow stacks the given controls vertically, in the order passed.
            FlowLayoutPanel page = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            page.Controls.AddRange(controls);
            TabPage tab = new TabPage(text);
            tab.Controls.Add(page);
            tabs.TabPages.Add(tab);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Base runs first, so FormClosed subscribers still see the old setting values.
            base.OnFormClosed(e);
            // Any result other than OK, such as Cancel, stores nothing.
            if (DialogResult != DialogResult.OK)
                return;
            Language language = cbLanguage.SelectedItem as Language;
            // Only a real change of language is stored and announced with the message box.
            if (language != null && language.Id != settings.Language)
            {
                settings.Language = language.Id;
                MessageBox.Show(this, GuiResources.Options_LanguageSelected, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            settings.HideToTray = chkHideToTray.Checked;
            settings.CloseOnCapture = chkCloseOnCapture.Checked;
            settings.EnableImageProcessing = chkImageProcessing.Checked;
            settings.EnableFaceDetection = chkFaceDetection.Checked;
            settings.EnableFaceTracking = chkFaceTracking.Checked;
            // Value is a decimal; with the default of zero decimal places the control holds whole
            // numbers, so the cast drops nothing.
            settings.FaceTrackingSpeed = (int)numTrackingSpeed.Value;
            // Surrounding spaces are trimmed, so a folder of only spaces is stored as empty, which
            // the page's label describes as the pictures folder.
            settings.CaptureFolder = txtCaptureFolder.Text.Trim();
            settings.VoiceEnabled = chkVoice.Checked;
            settings.VoiceCountdown = (int)numCountdown.Value;
        }
    }
}
