/*
 * Works on windows owned by this process by looking each handle up as a WinForms Control. For a
 * screenshot, the whole control is rendered to an off-screen bitmap and then the requested region
 * is cut out of it. Bitmap24 copies raw 24-bit rows into a new Bitmap one row at a time. The
 * alpha-blending calls pass through SetOpacity, which acts only on Forms.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MidaDex.Devices
{
    /// <summary>
    /// Window screenshots, sizes and alpha blending for the controls of this process, drawn through
    /// WinForms (no user32/gdi32 calls). Alpha blending calls return 1 when done, 0 otherwise.
    /// </summary>
    public static class WindowsUI
    {
        public static Bitmap Screenshot(IntPtr handle)
        {
            Size size = GetWindowSize(handle);
            // With an origin of 0,0 and the window's full size, the whole window is captured.
            return Screenshot(handle, size.Width, size.Height, 0, 0);
        }

        public static void Screenshot(IntPtr handle, string fileName)
        {
            using (Bitmap bitmap = Screenshot(handle))
            {
                // The image is always saved as JPEG, whatever the file name's extension, and the
                // using block disposes the bitmap afterwards.
                bitmap.Save(fileName, ImageFormat.Jpeg);
            }
        }

        public static Bitmap Screenshot(IntPtr handle, int width, int height, int x, int y)
        {
            Control control = Control.FromHandle(handle);
            // Bitmap throws on a zero width or height, so each side is at least 1 pixel.
            Bitmap bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            using (Bitmap whole = new Bitmap(Math.Max(control.Width, 1), Math.Max(control.Height, 1)))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                control.DrawToBitmap(whole, new Rectangle(Point.Empty, whole.Size));
                // Crops the source rectangle into the top-left of the result: x 10, y 20, width
                // 100, height 50 copies that 100 x 50 region.
                graphics.DrawImage(whole, new Rectangle(0, 0, width, height), new Rectangle(x, y, width, height), GraphicsUnit.Pixel);
            }
            return bitmap;
        }

        /// <summary>
        /// A new Bitmap holding a copy of the 24-bit rows at data: Mono's GDI+ keeps 24-bit images
        /// at 4 bytes a pixel and misreads a 3-byte buffer handed to the Bitmap constructor.
        /// </summary>
        public static Bitmap Bitmap24(IntPtr data, int width, int height, int stride)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // Only width*3 bytes of pixels are copied per row. Each row is copied on its own
            // because the source stride and GDI+'s padded stride can differ; a 5-pixel row is 15
            // bytes but has a stride of 16.
            byte[] row = new byte[width * 3];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(data + y * stride, row, 0, row.Length);
                Marshal.Copy(row, 0, bits.Scan0 + y * bits.Stride, row.Length);
            }
            bitmap.UnlockBits(bits);
            return bitmap;
        }

        public static Size GetWindowSize(IntPtr windowHandle)
        {
            Control control = Control.FromHandle(windowHandle);
            // Size.Empty for a handle that is not a control of this process.
            return control == null ? Size.Empty : control.Size;
        }

        public static int AlphaBlendingEnable(IntPtr windowHandle)
        {
            return SetOpacity(windowHandle, true, 1.0);
        }

        public static int AlphaBlendingDisable(IntPtr windowHandle)
        {
            // Turning blending off also puts the opacity back to full.
            return SetOpacity(windowHandle, false, 1.0);
        }

        public static int AlphaBlendingSetTransparency(IntPtr windowHandleWithAlphaBlendingEnabled, byte opacity)
        {
            // Maps the byte onto 0 to 1: 255 gives 1.0 and 128 gives about 0.502.
            return SetOpacity(windowHandleWithAlphaBlendingEnabled, true, opacity / 255.0);
        }

        private static int SetOpacity(IntPtr windowHandle, bool enabled, double opacity)
        {
            Form form = Control.FromHandle(windowHandle) as Form;
            // A handle that is not a Form, or not a control of this process, returns 0 and changes
            // nothing.
            if (form == null) return 0;
            form.AllowTransparency = enabled;
            form.Opacity = opacity;
            return 1;
        }
    }
}
