/*
 * Keeps one shared progress window as a hidden child of a parent control and shows a message in it
 * as its title text, centred on the parent. Init must run before ShowProgressMessage or
 * CloseProgressMessage, which use the form without checks. DeInit detaches the handlers and
 * disposes the form.
 */
using System;
using System.Windows.Forms;
using Mars.inPhoto.PS.Gui.Controls;

namespace Mars.inPhoto.PS.Gui
{
    internal static class ProgressControl
    {
        private static ProgressForm form;
        private static Control parent;

        /// <summary>
        /// Инициализация ProgressControl
        /// </summary>
        /// <param name="parentForm"> Форма, являющаяся owner-ом для создаваемой внутренней формы.</param>
        internal static void Init(Control parentForm)
        {
            if (parentForm == null)
                throw new ArgumentNullException("parentForm");

            // Setting Parent makes the form a child control of parentForm rather than a separate
            // window.
            form = new ProgressForm
            {
                Parent = parentForm,
                Text = string.Empty,
                TabStop = false
            };

            form.Hide();
            form.SizeChanged += new EventHandler(OnSizeChanged);
            // Both size events re-centre the form. For a parent of 800×600 and a form of 200×100,
            // OnSizeChanged places it at (300, 250).
            parentForm.SizeChanged += new EventHandler(OnSizeChanged);

            parent = parentForm;
        }

        /// <summary>
        /// Деинициализация ProgressControl.
        /// </summary>
        internal static void DeInit()
        {
            if (parent != null)
            {
                // The parent outlives this helper, so its subscription must be removed before the
                // reference is dropped.
                parent.SizeChanged -= new EventHandler(OnSizeChanged);
                parent = null;
            }

            if (form == null)
                return;

            form.SizeChanged -= new EventHandler(OnSizeChanged);
            form.Dispose();
            form = null;
        }

        static void OnSizeChanged(Object sender, EventArgs e)
        {
            form.Location = new System.Drawing.Point(
                (parent.Width - form.Width) / 2,
                (parent.Height - form.Height) / 2);
        }

        /// <summary>
        /// Показывает окно с сообщением.
        /// </summary>
        public static void ShowProgressMessage(string message)
        {
            form.Text = message;
            form.BringToFront();
            form.Show();
            // DoEvents processes pending messages, so the form is painted before the caller
            // continues on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Закрывает окно с сообщением, если оно открыто.
        /// </summary>
        public static void CloseProgressMessage()
        {
            form.Hide();
            form.Text = string.Empty;
            form.SendToBack();
            Application.DoEvents();
        }
    }
}
