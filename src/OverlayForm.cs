/*
 * Shows a borderless, topmost overlay window with a chosen color and opacity, and can cut a
 * circular hole around the mouse cursor. While the hole is enabled, a timer reshapes the window
 * every tick, so the hole follows the pointer; disabling it restores the full rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ScMask
{
    public class OverlayForm : Form
    {
        private Timer mouseHoleTimer;
        /// <summary>
        /// Each tick checks this flag, so a tick that is already queued after disabling does
        /// nothing.
        /// </summary>
        private bool mouseHoleEnabled = false;
        private int holeRadius = 100;

        public OverlayForm(Color backColor, double opacity)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;

            BackColor = backColor;
            Opacity = opacity;
        }

        public void EnableMouseHole(bool enable, int radius)
        {
            mouseHoleEnabled = enable;
            holeRadius = radius;

            if (enable)
            {
                // The timer is created only once; later enables reuse it, and a new radius takes
                // effect on the next tick.
                if (mouseHoleTimer == null)
                {
                    mouseHoleTimer = new Timer();
                    mouseHoleTimer.Interval = 30;
                    mouseHoleTimer.Tick += (s, e) => UpdateMouseHole();
                    // Otherwise the timer outlives the form, ticking and keeping it reachable.
                    Disposed += (s, e) => mouseHoleTimer.Dispose();
                }
                mouseHoleTimer.Start();
            }
            else
            {
                if (mouseHoleTimer != null)
                    mouseHoleTimer.Stop();
                // 恢复正常窗口区域
                Region = new Region(new Rectangle(0, 0, Width, Height));
            }
        }

        private void UpdateMouseHole()
        {
            if (!mouseHoleEnabled) return;
            // PointToClient needs a live window handle.
            if (this.IsDisposed || !this.IsHandleCreated) return;

            Point cursorPos = Cursor.Position;
            Point clientPos = this.PointToClient(cursorPos);

            Region region = new Region(new Rectangle(0, 0, Width, Height));
            using (System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath())
            {
                // With radius 100 and the cursor at client (300,200), the circle's bounds are
                // (200,100,200,200).
                Rectangle r = new Rectangle(
                    clientPos.X - holeRadius,
                    clientPos.Y - holeRadius,
                    holeRadius * 2,
                    holeRadius * 2);
                gp.AddEllipse(r);
                region.Exclude(gp);
            }

            // Parts outside the region are neither drawn nor hit-tested.
            Region = region;
        }
    }
}
