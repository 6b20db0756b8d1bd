using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace MidaDex.Media.Renderer
{
    /// <summary>
    /// Composes camera frames into one off-screen image and then copies that image to the window
    /// control.
    /// </summary>
    public class Renderer : IDisposable
    {
        private Image backBuffer;
        private Graphics gBackBuffer;
        private Control ctrl;
        private int prevDivision;
        private bool resized;
        /// <summary>
        /// This lock serializes Draw, Clear and Export, which may be called from different threads.
        /// </summary>
        readonly object  syncLock;

        public Renderer( IntPtr hWnd )
        {
            syncLock = new object();
            ctrl = Control.FromHandle( hWnd );
            ctrl.BackColor = Color.Black;
            ctrl.Resize += new EventHandler( ctrl_Resize );
        }

        void ctrl_Resize( object sender, EventArgs e )
        {
            // This only sets a flag; the buffer is rebuilt under the lock on the next Draw.
            resized = true;
        }

        /// <summary>
        /// Clears the display
        /// </summary>
        public void Clear()
        {
            lock ( syncLock ) {
                // Before the first Draw there is no buffer, so Clear does nothing.
                if ( this.gBackBuffer != null ) {
                    gBackBuffer.Clear( Color.Black );
                    using ( Graphics g = ctrl.CreateGraphics() ) {
                        g.DrawImage( backBuffer, g.VisibleClipBounds );
                    }
                }
            }
        }

        /// <summary>
        /// Draws the RGB24 Color data on the drawing area
        /// </summary>
        /// <param name="rgb24Data">An two-dimensional buffer of RGB colors</param>
        /// <param name="width">The width of the two-dimensional buffer</param>
        /// <param name="height">The height of the two-dimensional buffer</param>
        /// <param name="cameraNumber">The number of the camera which has provided the image data</param>
        /// <param name="cameraNumbers">The cameraNumbers which should be displayed in a multi-quad view</param>
        /// <remarks>The buffer needs to be at least <paramref name="width"/> * <paramref name="height"/> * 3 bytes in length</remarks>
        public void Draw( byte[] rgb24Data, int width, int height, int cameraNumber, int[] cameraNumbers )
        {
            if ( rgb24Data == null )
                throw new ArgumentNullException( "rgb24Data" );
            if ( rgb24Data.Length < width * height * 3 )
                throw new ArgumentOutOfRangeException( "The rgb24Data buffer does not hold sufficient data for the image size" );

            // The array is pinned so the garbage collector cannot move it while the bitmap reads
            // through its address. The finally block always releases the pin, even if drawing
            // throws.
            GCHandle gch = GCHandle.Alloc( rgb24Data, GCHandleType.Pinned );
            try {
                Draw( gch.AddrOfPinnedObject(), width, height, cameraNumber, cameraNumbers );
            }
            finally {
                gch.Free();
            }
        }

        /// <summary>
        /// Draws the RGB24 Color data on the drawing area
        /// </summary>
        /// <param name="rgb24Data">A pointer to a two-dimensional buffer of RGB colors</param>
        /// <param name="width">The width of the two-dimensional buffer</param>
        /// <param name="height">The height of the two-dimensional buffer</param>
        /// <param name="cameraNumber">The number of the camera which has provided the image data</param>
        /// <param name="cameraNumbers">The cameraNumbers which should be displayed in a multi-quad view</param>
        public void Draw( IntPtr rgb24Data, int width, int height, int cameraNumber, int[] cameraNumbers )
        {
            lock ( syncLock ) {
                // The null check must come before Contains, which needs a list to search.
                if ( cameraNumbers == null )
                    throw new InvalidOperationException( "Call SetDivision to establish the parameters of the renderer" );
                // Frames from cameras that are not in the displayed list are ignored without an
                // error.
                if ( !cameraNumbers.Contains( cameraNumber ) )
                    return;

                int n = 0;
                if ( cameraNumbers == null || cameraNumbers.Length == 0 )
                    n = 1;
                else
                    n = cameraNumbers.Length;

                int ctrlWidth = ctrl.Width;
                int ctrlHeight = ctrl.Height;

                // The grid is the smallest square that holds every listed camera, e.g. 5 cameras
                // gives sqrt 5 ≈ 2.24, rounded up to a 3x3 grid.
                int division = (int)Math.Ceiling( Math.Sqrt( (double)cameraNumbers.Length ) );
                // The division is done in integers before the result is stored as a float, so a
                // 640 pixel wide control split 3 ways gives 213, not 213.33.
                float xBlockSize = ctrlWidth / division;
                float yBlockSize = ctrlHeight / division;

                float xPos = 0.0f;
                float yPos = 0.0f;

                // With a single camera the frame stays at the origin and its cell is the whole
                // control.
                if ( n > 1 ) {
                    int found = Array.IndexOf( cameraNumbers, cameraNumber );
                    if ( found == -1 )
                        throw new ArgumentOutOfRangeException( "The specified camera number was not found" );

                    // Cells fill row by row, e.g. index 4 in a 3-wide grid gives x = 1, y = 1,
                    // which is the centre cell.
                    int x = found % division;
                    int y = ( found - x ) / division;

                    xPos = x * xBlockSize;
                    yPos = y * yBlockSize;
                }

                // The back buffer is rebuilt when the control has been resized or the grid shape
                // has changed, so earlier tiles from other cameras are dropped.
                if ( backBuffer == null || resized == true || division != prevDivision ) {
                    if ( backBuffer != null )
                        backBuffer.Dispose();
                    if ( gBackBuffer != null )
                        gBackBuffer.Dispose();
                    backBuffer = new Bitmap( ctrl.Width, ctrl.Height, PixelFormat.Format24bppRgb );
                    gBackBuffer = Graphics.FromImage( backBuffer );
                    resized = false;
                    prevDivision = division;
                }

                // The caller's rows (width * 3 bytes each) are copied into the bitmap's own memory:
                // Mono's GDI+ keeps 24-bit images at 4 bytes a pixel and draws black from a 3-byte
                // buffer it is handed. The pointer is only used during this call.
                using ( Bitmap camImage = new Bitmap( width, height, PixelFormat.Format24bppRgb ) ) {
                    BitmapData bits = camImage.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb );
                    byte[] row = new byte[ width * 3 ];
                    for ( int y = 0; y < height; y++ ) {
                        Marshal.Copy( rgb24Data + y * row.Length, row, 0, row.Length );
                        Marshal.Copy( row, 0, bits.Scan0 + y * bits.Stride, row.Length );
                    }
                    camImage.UnlockBits( bits );
                    gBackBuffer.DrawImage( camImage, xPos, yPos, xBlockSize, yBlockSize );
                    using ( Graphics g = ctrl.CreateGraphics() ) {
                        // The whole back buffer is repainted, scaled to the visible area, so every
                        // tile is shown and not only the one just drawn.
                        g.DrawImage( backBuffer, g.VisibleClipBounds );
                    }
                }
            }
        }

        /// <summary>
        /// Exports the image as-seen to disk as the specified image format
        /// </summary>
        /// <param name="fileName">The path of the file to save the screenshot to</param>
        /// <param name="fmt">The image format to save as</param>
        public void Export( string fileName, ImageFormat fmt )
        {
            lock ( syncLock ) {
                // Before the first Draw there is nothing to save, and no file is written.
                if ( this.backBuffer == null )
                    return;

                backBuffer.Save( fileName, fmt );
            }
        }

        /// <summary>
        /// Exports the image as-seen to memory as the specified image format
        /// </summary>
        /// <param name="stream">The stream to output the screenshot to</param>
        /// <param name="fmt">The image format to save as</param>
        public void Export( Stream stream, ImageFormat fmt )
        {
            lock ( syncLock ) {
                if ( this.backBuffer == null )
                    return;

                backBuffer.Save( stream, fmt );
            }
        }


        /// <summary>
        /// Called to dispose of this type
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Disposes of this type
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose( bool disposing )
        {
            if ( disposing ) {
                if ( backBuffer != null )
                    backBuffer.Dispose();
                if ( gBackBuffer != null )
                    gBackBuffer.Dispose();
            }
        }
    }
}
