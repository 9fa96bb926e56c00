using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.inPhoto.Voice
{
    /// <summary>
    /// Counts down the seconds before a capture started by voice: Tick(seconds left) each second,
    /// then the action.
    /// </summary>
    public static class Countdown
    {
        public static event Action<int> Tick;

        public static void Start(int seconds, Action done)
        {
            Tick?.Invoke(seconds);
            if (seconds <= 0)
            {
                done();
                return;
            }
            Timer timer = new Timer { Interval = 1000 };
            timer.Tick += (sender, e) =>
            {
                Tick?.Invoke(--seconds);
                if (seconds > 0)
                    return;
                timer.Dispose();
                done();
            };
            timer.Start();
        }
    }

    /// <summary>
    /// Shows the countdown before a capture started by voice.
    /// </summary>
    public class InformantCountdownControl : UserControl
    {
        private readonly Label lblCount = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public InformantCountdownControl()
        {
            lblCount.Font = new Font(lblCount.Font.FontFamily, 28f, FontStyle.Bold);
            Controls.Add(lblCount);
        }

        /// <summary>
        /// Hidden until a countdown runs.
        /// </summary>
        public void Initialize()
        {
            Visible = false;
            Countdown.Tick += ShowCount;
        }

        private void ShowCount(int seconds)
        {
            lblCount.Text = seconds.ToString();
            Visible = seconds > 0;
        }

        protected override void Dispose(bool disposing)
        {
            Countdown.Tick -= ShowCount;
            base.Dispose(disposing);
        }
    }
}
