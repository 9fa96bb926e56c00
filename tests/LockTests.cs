/*
 * Drives the program's lock mode through its menus and password window and checks which admin
 * items are available. Each test sets the shared static state directly: the LockedMode setting and
 * the encrypted password in LockData. The constructor and Dispose put both back to unlocked with
 * an empty password, so no test inherits a lock from another. Type and Locked are the two helpers
 * every test combines: one answers the password window a menu item opens, the other reads the lock
 * from the menu.
 */
using System;
using System.Windows.Forms;
using Mars.Common.Tools;
using Mars.inPhoto.Core;
using Mars.inPhoto.Core.Controls;
using Mars.inPhoto.Core.Protection;
using Mars.inPhoto.PS.Gui;
using Xunit;
using CoreSettings = Mars.inPhoto.Core.Properties.Settings;
using Res = Mars.inPhoto.PS.Gui.Properties.Resources;

namespace inPhoto.Tests
{
    public class LockTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and
        /// Dispose runs after it.
        /// </summary>
        public LockTests()
        {
            CoreSettings.Default.LockedMode = false;
            LockData.Password = string.Empty;
        }

        public void Dispose()
        {
            CoreSettings.Default.LockedMode = false;
            LockData.Password = string.Empty;
        }

        /// <summary>
        /// Types into the password window the item opens: password, confirmation, old password.
        /// </summary>
        private static void Type(AppRunner app, string menuItem, DialogResult result, string password, string confirm = null, string old = null)
        {
            // The item is posted rather than clicked, so the password window can open without
            // holding up the test thread, which then waits for it.
            app.Post(menuItem);
            FormPassword form = AppRunner.Open<FormPassword>();
            // The fields are filled on the window's own thread; BeginInvoke returns at once, so
            // the caller goes on to collect any message box the answer produces.
            form.BeginInvoke(new Action(() =>
            {
                AppRunner.Field<TextBox>(form, "txtPassword").Text = password;
                AppRunner.Field<TextBox>(form, "txtConfirm").Text = confirm ?? string.Empty;
                AppRunner.Field<TextBox>(form, "txtOld").Text = old ?? string.Empty;
                // OK goes through the accept button so the window's own checks run; any other
                // result closes the window without them.
                if (result == DialogResult.OK)
                    ((Button)form.AcceptButton).PerformClick();
                else
                    form.DialogResult = result;
            }));
        }

        /// <summary>
        /// Locked mode is read from the menu: the lock is on exactly when both the lock item and
        /// the admin password item are hidden.
        /// </summary>
        private static bool Locked(AppRunner app)
        {
            return app.Ui(() => !app.Get<ToolStripMenuItem>("mnuLockSettings").Available && !app.Get<ToolStripMenuItem>("mnuAdminPassword").Available);
        }

        [Fact]
        public void LockingAsksForANewPasswordFirstAndTheLockOutlivesARestart()
        {
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                // An empty password is refused with a message, and the window stays open
                // afterwards, so the test cancels it itself and the program must still be
                // unlocked.
                Type(app, "mnuLockSettings", DialogResult.OK, "", "");
                Assert.Equal(TxtRes.Password_Empty, AppRunner.Answer(DialogResult.OK));
                FormPassword form = AppRunner.Open<FormPassword>();
                form.Invoke(new Action(() => form.DialogResult = DialogResult.Cancel));
                Assert.False(Locked(app));

                Type(app, "mnuLockSettings", DialogResult.OK, "pw", "pw");
                AppRunner.Wait(() => Locked(app), "the lock");
                // The stored password carries the locked-mode prefix in front of what was typed,
                // as the decrypted value shows.
                Assert.Equal("[inPhoto_LOCKED_MODE]pw", CryptServices.Decrypt(LockData.Password));
            }
            // Reload rereads the saved settings, so the second start sees the lock only if it was
            // written out.
            CoreSettings.Default.Reload();
            using (AppRunner app = new AppRunner())
            {
                Assert.True(Locked(app));
                Type(app, "mnuAdmin", DialogResult.OK, "pw");
                AppRunner.Wait(() => !Locked(app), "the unlock");
                // After an unlock, a plain click on the lock item locks again at once, with no
                // password window answered.
                app.Click("mnuLockSettings");
                Assert.True(Locked(app));
            }
        }

        [Fact]
        public void LockedTheCameraListsAndTheProcessingSettingsAreClosed()
        {
            // The test starts already locked, with the stored password in its prefixed form.
            LockData.Password = CryptServices.Encrypt("[inPhoto_LOCKED_MODE]pw");
            CoreSettings.Default.LockedMode = true;
            using (AppRunner app = AppRunner.WithCamera())
            {
                app.Click("mnuCameraSettings");
                // While locked, the camera settings window opens but its lists cannot be changed.
                Assert.False(app.Ui(() => AppRunner.Field<ComboBox>(app.Get<ParametersForm>("cameraSettingsForm"), "cbWhiteBalance").Enabled));
                app.Click("mnuCameraSettings");
                // Processing settings ask for the password first; a wrong one brings a message and
                // leaves the lock on.
                Type(app, "mnuProcessingSettings", DialogResult.OK, "wrong");
                Assert.Equal(Res.Main_WrongPassword, AppRunner.Answer(DialogResult.OK));
                Assert.True(Locked(app));
            }
        }

        [Fact]
        public void AdminAsksForThePasswordWhileLocked()
        {
            LockData.Password = CryptServices.Encrypt("[inPhoto_LOCKED_MODE]pw");
            CoreSettings.Default.LockedMode = true;
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                // Cancelling the password window changes nothing.
                Type(app, "mnuAdmin", DialogResult.Cancel, "pw");
                Assert.True(Locked(app));
                Type(app, "mnuAdmin", DialogResult.OK, "nope");
                Assert.Equal(Res.Main_WrongPassword, AppRunner.Answer(DialogResult.OK));
                Assert.True(Locked(app));
                Type(app, "mnuAdmin", DialogResult.OK, "pw");
                AppRunner.Wait(() => !Locked(app), "the unlock");
                // A correct password clears LockedMode and stores the password again without the
                // locked-mode prefix.
                Assert.False(CoreSettings.Default.LockedMode);
                Assert.Equal("pw", CryptServices.Decrypt(LockData.Password));
            }
        }

        [Fact]
        public void AdminPasswordChangesThePasswordGivenTheOldOne()
        {
            // Unlocked start with an admin password stored without the prefix.
            LockData.Password = CryptServices.Encrypt("pw");
            AppRunner.Attach();
            using (AppRunner app = new AppRunner())
            {
                // New password and confirmation match but the old one is wrong, so only the old
                // password check can refuse it; the window stays open and is cancelled below.
                Type(app, "mnuAdminPassword", DialogResult.OK, "new", "new", "bad");
                Assert.Equal(TxtRes.Password_WrongOld, AppRunner.Answer(DialogResult.OK));
                FormPassword form = AppRunner.Open<FormPassword>();
                form.Invoke(new Action(() => form.DialogResult = DialogResult.Cancel));
                Type(app, "mnuAdminPassword", DialogResult.OK, "new", "new", "pw");
                // The change is written asynchronously, so the test polls the decrypted password
                // instead of reading it once.
                AppRunner.Wait(() => CryptServices.Decrypt(LockData.Password) == "new", "the new password");
                Assert.False(Locked(app));
            }
        }
    }
}
