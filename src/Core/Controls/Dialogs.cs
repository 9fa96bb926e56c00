using System;
using System.Windows.Forms;

namespace Mars.inPhoto.Core.Controls
{
    public class FormPassword : Form
    {
        public FormPassword()
        {
            throw new NotImplementedException("The admin password comes with issue 7.");
        }

        public string Password { get; private set; }

        public bool AllowEmptyPassword { get; set; }

        public void SetPasswordMode(bool newPassword, string current)
        {
        }
    }

    public class AboutForm : Form
    {
        public AboutForm()
        {
            throw new NotImplementedException("Help > About comes with issue 9.");
        }
    }
}
