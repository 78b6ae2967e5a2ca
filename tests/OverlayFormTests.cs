/*
 * Tests drive a real OverlayForm on screen: one checks the overlay Program builds, the other moves
 * the real cursor and pumps Windows messages until the form's Region has a circular hole cut at
 * the cursor, in client coordinates.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ScMask
{
    // One class, so no two tests move the cursor at once.
    public class OverlayFormTests
    {
        [Fact]
        public void ProgramShowsOverlayOverPrimaryScreen()
        {
            using (OverlayForm form = Program.CreateOverlay())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(Screen.PrimaryScreen.Bounds, form.Bounds);
                // Equal sizes mean no border or caption takes any of the form.
                Assert.Equal(form.Size, form.ClientSize);
                Assert.True(form.TopMost);
                Assert.False(form.ShowInTaskbar);
                Assert.Equal(Color.Black.ToArgb(), form.BackColor.ToArgb());
                Assert.Equal(0.5, form.Opacity, 2);
            }
        }

        [Fact]
        public void MouseHoleFollowsCursorAndCloses()
        {
            using (OverlayForm form = new OverlayForm(Color.Black, 0.5))
            {
                // Off the origin, so screen and client points differ.
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = new Rectangle(100, 50, 600, 400);
                form.Show();
                // Screen point (400,250) minus the form's origin (100,50) is client point
                // (300,200), where the hole should centre.
                Cursor.Position = new Point(400, 250);
                form.EnableMouseHole(true, 100);
                Assert.True(PumpUntil(() => Cut(form, 300, 200), 10));
                // With radius 100, a point 90 from the centre is cut, one 110 away is not, and the
                // far corner stays covered.
                Assert.True(Cut(form, 390, 200));
                Assert.False(Cut(form, 410, 200));
                Assert.False(Cut(form, 595, 395));

                Cursor.Position = new Point(250, 200);
                // The new client centre is (250-100, 200-50) = (150,150), and the old centre must
                // be covered again.
                Assert.True(PumpUntil(() => Cut(form, 150, 150), 10));
                Assert.False(Cut(form, 300, 200));

                form.EnableMouseHole(false, 100);
                // Disabling clears the hole at once, and half a second of pumping must not bring
                // it back.
                Assert.False(Cut(form, 150, 150));
                Assert.False(PumpUntil(() => Cut(form, 150, 150), 0.5));
            }
        }

        private static bool Cut(Form form, int x, int y)
        {
            // A null Region means the whole form is shown, so nothing is cut; otherwise a point
            // outside the visible region lies in the hole.
            return form.Region != null && !form.Region.IsVisible(x, y);
        }

        private static bool PumpUntil(Func<bool> done, double seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // Gives up after the time limit instead of blocking forever.
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                // Lets queued messages run so the form can update its region between checks.
                Application.DoEvents();
            }
            return true;
        }
    }
}
