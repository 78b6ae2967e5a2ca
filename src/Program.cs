using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScMask
{
    public static class Program
    {
        public static OverlayForm CreateOverlay()
        {
            OverlayForm form = new OverlayForm(Color.Black, 0.5);
            // Maximized does not apply without a window manager, so cover the screen by bounds.
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = Screen.PrimaryScreen.Bounds;
            return form;
        }

        [STAThread]
        static void Main()
        {
            OverlayForm form = CreateOverlay();
            form.EnableMouseHole(true, 100);
            Application.Run(form);
        }
    }
}
