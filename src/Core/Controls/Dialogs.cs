/*
 * Two small modal dialogs. FormPassword lays out label-and-box rows in a two-column table.
 * SetPasswordMode decides which rows are visible, and OkClick checks the input before it sets
 * DialogResult, so a failed check keeps the dialog open. The caller reads Password after OK.
 * AboutForm builds its text once, in the constructor, from the product name, the version and the
 * demo flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Controls
{
    /// <summary>
    /// Asks for the admin password; in new-password mode for a new one, typed twice, and for the
    /// old one when there is one.
    /// </summary>
    public class FormPassword : Form
    {
        private readonly TextBox txtOld = new TextBox { PasswordChar = '*' };
        private readonly TextBox txtPassword = new TextBox { PasswordChar = '*' };
        private readonly TextBox txtConfirm = new TextBox { PasswordChar = '*' };
        /// <summary>
        /// With two columns, each AddRow call fills one row with a label and its box; the OK and
        /// Cancel buttons then fill the last row.
        /// </summary>
        private readonly TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        private readonly Label lblOld;
        private readonly Label lblConfirm;
        private bool newPassword;
        /// <summary>
        /// Kept for OkClick, which compares the typed old password with it.
        /// </summary>
        private string current = string.Empty;

        public FormPassword()
        {
            Text = TxtRes.Password_Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 130);
            // Empty passwords are allowed by default; the caller may set this to false before
            // showing the dialog.
            AllowEmptyPassword = true;

            // OK has no DialogResult of its own, so clicking it does not close the form; OkClick
            // sets the result only after the checks pass.
            Button btnOk = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOk.Click += OkClick;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.Add(layout);
            // The old-password and confirm labels are kept, so SetPasswordMode can hide them
            // together with their boxes.
            lblOld = AddRow(TxtRes.Password_Old, txtOld);
            AddRow(TxtRes.Password_Password, txtPassword);
            lblConfirm = AddRow(TxtRes.Password_Confirm, txtConfirm);
            layout.Controls.Add(btnOk);
            layout.Controls.Add(btnCancel);
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public bool AllowEmptyPassword { get; set; }

        /// <summary>
        /// newPassword: a new password is set; current: the one stored now.
        /// </summary>
        public void SetPasswordMode(bool newPassword, string current)
        {
            this.newPassword = newPassword;
            this.current = current ?? string.Empty;
            // The old-password row shows only when a new password is being set and one is stored
            // now. For example, a null current becomes empty, which hides the row and skips the
            // old-password check.
            lblOld.Visible = txtOld.Visible = newPassword && this.current.Length > 0;
            // The confirm row shows only when a new password is being set.
            lblConfirm.Visible = txtConfirm.Visible = newPassword;
        }

        private Label AddRow(string text, TextBox textBox)
        {
            Label label = new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
            textBox.Width = 170;
            layout.Controls.Add(label);
            layout.Controls.Add(textBox);
            return label;
        }

        private void OkClick(object sender, EventArgs e)
        {
            string error = null;
            // The checks run in order: old password, then match with the confirmation, then
            // emptiness. Only the first failure is reported, and the old password is checked only
            // while its row is visible.
            if (newPassword && txtOld.Visible && txtOld.Text != current)
                error = TxtRes.Password_WrongOld;
            else if (newPassword && txtPassword.Text != txtConfirm.Text)
                error = TxtRes.Password_Mismatch;
            else if (!AllowEmptyPassword && txtPassword.Text.Length == 0)
                error = TxtRes.Password_Empty;
            if (error != null)
            {
                // Returning without setting DialogResult leaves the dialog open, so the user can
                // try again.
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The product's name, version and licence state.
    /// </summary>
    public class AboutForm : Form
    {
        private readonly Label lblAbout = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public AboutForm()
        {
            Text = AppInfo.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 130);
            // The version is placed through the About_Version format; the demo line is added only
            // while DemoMode is true.
            lblAbout.Text = AppInfo.ProductName + Environment.NewLine + string.Format(TxtRes.About_Version, AppInfo.Version)
                + (Protection.ProtectionStatus.DemoMode ? Environment.NewLine + TxtRes.DemoMode : string.Empty);
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(lblAbout);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            // Enter and Esc both close the window through the same OK button.
            CancelButton = btnOk;
        }
    }
}
