using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace DevStreamGeneric
{
   /// <summary>
   /// Provides class that encapsulates an RGB image, i.e. a byte array containing the pixel data and its corresponing width+height
   /// 
   /// This class is thread save against concurrent read and write operations
   /// </summary>
   public class RGBFrame
   {
      #region private members

      /// <summary>
      /// Guards rgbData, Width and Height together so a reader never sees a buffer paired with the
      /// dimensions of another frame.
      /// </summary>
      private object syncLock = new object();
      private byte[] rgbData; //< Byte array containing the image data

      #endregion

      #region public properties

      /// <summary>
      /// Gets or sets the width.
      /// </summary>
      /// <value>The width.</value>
      public int Width { get; set; }

      /// <summary>
      /// Gets or sets the height.
      /// </summary>
      /// <value>The height.</value>
      public int Height { get; set; }

      #endregion

      #region public methods

      /// <summary>
      /// Sets the RGB byte array containing the image and image parameters in a thread-safe fashion
      /// </summary>
      /// <param name="rgbData">The byte array containing the image</param>
      /// <param name="width">The width of the image</param>
      /// <param name="height">The height of the image</param>
      public void SetRGBData(byte[] rgbData, int width, int height)
      {
         lock (syncLock)
         {
            // The array is stored by reference, not copied; a caller that keeps writing into it
            // changes the stored frame outside the lock.
            this.rgbData = rgbData;
            this.Width = width;
            this.Height = height;
         }
      }

      /// <summary>
      /// Gets the RGB byte array containing the image in a thread-safe fashion
      /// </summary>
      /// <returns>The byte array containing tha image</returns>
      public byte[] GetRGBData()
      {
         lock (syncLock)
         {
            // An empty array is reported as null, so callers only need one check for "no frame".
            if (this.rgbData == null ||
                this.rgbData.Length == 0)
            {
               return null;
            }
            // Returns the shared array itself; reads after the lock is released are not protected
            // against a later SetRGBData.
            return this.rgbData;
         }
      }

      /// <summary>
      /// Saves the RGB data to file in a thread-safe fashion
      /// </summary>
      public void SaveImage(string fileName)
      {
         lock (syncLock)
         {
            if (String.IsNullOrEmpty(fileName))
            {
               throw new MidaDex.Devices.ImageSaveException("FileName is empty");
            }

            // Check the RGB data
            if (this.rgbData == null ||
                this.rgbData.Length == 0 ||
                this.Width == 0 ||
                this.Height == 0)
            {
               // Zero width or height would give a bitmap with no pixels; these are rejected
               // before any memory is pinned.
               throw new MidaDex.Devices.ImageSaveException("RGB data parameters are invalid");
            }

            // Pin the managed memory so the bitmap can use it directly
            GCHandle handle = GCHandle.Alloc(this.rgbData, GCHandleType.Pinned);
            // Three bytes per pixel, rows padded to a multiple of four bytes as the decoder hands
            // them over, e.g. width 641 gives stride 1924. The array must hold at least
            // stride*Height bytes or the bitmap reads past its end.
            int stride = (this.Width*3 + 3) & ~3;

            // The handle must be freed even when Bitmap or Save throws, or the array stays pinned
            // for good.
            try
            {
               // Create a bitmap from the pinned memory for the source image
               using (Bitmap source = MidaDex.Devices.WindowsUI.Bitmap24(handle.AddrOfPinnedObject(), this.Width, this.Height, stride))
               {
                  // save the bitmap
                  source.Save(fileName);
               }
            }
            finally
            {
               // Free pinned memory
               handle.Free();
            }
         }
      }


      #endregion
   }
}
