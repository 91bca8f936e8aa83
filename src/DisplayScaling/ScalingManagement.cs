using System;
using System.Drawing;
using System.Windows.Forms;

namespace DmsNetCommon.DisplayScaling
{
    /// <summary>
    /// Stores a form's size and location at 96 DPI, so that they survive a change of display
    /// scaling, and scales them back to the form's DPI on restore.
    /// </summary>
    public static class ScalingManagement
    {
        private const float DefaultDpi = 96f;

        public static void RestoreFormSizeAndLocation(Form form, Point location, Size size)
        {
            float scale = GetScale(form);
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(Scale(location.X, scale), Scale(location.Y, scale));
            form.Size = new Size(Scale(size.Width, scale), Scale(size.Height, scale));
        }

        /// <summary>
        /// A minimized or maximized form gives its normal bounds.
        /// </summary>
        public static void GetSizeAndLocationToStore(Form form, out Point location, out Size size)
        {
            float scale = 1 / GetScale(form);
            Rectangle bounds = (form.WindowState == FormWindowState.Normal) ? form.Bounds : form.RestoreBounds;
            location = new Point(Scale(bounds.X, scale), Scale(bounds.Y, scale));
            size = new Size(Scale(bounds.Width, scale), Scale(bounds.Height, scale));
        }

        /// <summary>
        /// The DPI is read from the form's Graphics, since Mono has no Control.DeviceDpi.
        /// </summary>
        private static float GetScale(Form form)
        {
            using (Graphics graphics = form.CreateGraphics())
            {
                return graphics.DpiX / DefaultDpi;
            }
        }

        private static int Scale(int value, float scale)
        {
            return (int)Math.Round(value * scale);
        }
    }
}
