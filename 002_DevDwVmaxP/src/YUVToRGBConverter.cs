/*
 * Converts a planar YUV 4:2:0 frame into a packed buffer of 3 bytes per pixel, top row first. One
 * lazily created instance holds lookup tables built once in its constructor, so each pixel costs a
 * few table reads, additions and shifts. ConvertYUV2RGB walks the image in 2x2 blocks that share
 * one chroma pair and writes two rows on each pass.
 */
using System;

namespace DevDwVmaxP
{
    public class YUVToRGBConverter
    {
        private static volatile YUVToRGBConverter instance;
        private static object syncRoot = new Object();

        public static YUVToRGBConverter Instance
        {
            get
            {
                // The volatile field lets the common path skip the lock, and the second test stops
                // two threads that both saw null from each building an instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new YUVToRGBConverter();
                    }
                }
                return instance;
            }
        }

        private int[] tab_76309 = new int[256];
        private byte[] clp = new byte[1024]; //for clip in CLIP
        private int[] crv_tab = new int[256];
        private int[] cbu_tab = new int[256];
        private int[] cgu_tab = new int[256];
        private int[] cgv_tab = new int[256];

        private YUVToRGBConverter()
        {
            InitConvertTable();
        }

        private void InitConvertTable()
        {
            int temp;
            int[] tabr = crv_tab;
            int[] tabg1 = cgu_tab;
            int[] tabg2 = cgv_tab;
            int[] tabb = cbu_tab;

            // Table entries are fixed-point values with 16 fractional bits, matched by the >> 16
            // in the conversion. Chroma tables are centred on 128 and the luma table on 16, so Y
            // 16 with Cb and Cr at 128 gives 0 for all three channels.
            for (int i = 0; i < 256; i++)
            {
                temp = (i - 128);
                tabr[i] = (104597 * temp);
                tabg1[i] = (25675 * temp);
                tabg2[i] = (53279 * temp);
                tabb[i] = (132201 * temp);
                tab_76309[i] = 76309 * (i - 16);
            }

            // clp clamps: index 384 + x yields 0 for negative x, x itself for 0..255 and 255 above
            // that. Sums built from these tables shift to between -277 and 534, so the 384-entry
            // margins keep every index in range.
            for (int i = 0; i < 384; i++)
                clp[i] = 0;
            for (int i = 384, j = 0; j < 256; i++, j++)
                clp[i] = (byte)j;
            for (int i = 640; i < 1024; i++)
                clp[i] = 255;
        }

        public byte[] ConvertYUV2RGB(byte[] origData, int width, int height)
        {
            if (null == origData)
                throw new ArgumentNullException("origData");
            if (width <= 0 || height <= 0)
                throw new ArgumentException("Width and height must be positive.");
            if (origData.Length < (long)width * height * 3 / 2)
                throw new ArgumentException("YUV frame is shorter than width and height require.", "origData");

            byte[] dst = new byte[width * height * 3];

            int u, v;
            int dst_ptr1;
            int Y, Cr, Cb;
            int Ypos1, Ypos2, Uvpos;
            int off;
            int next_row;
            int r, b, g;
            int r_tab, b_tab, g1_tab, g2_tab;
            int[] tabr = crv_tab, tabg1 = cgu_tab, tabg2 = cgv_tab, tabb = cbu_tab;

            Ypos1 = 0;
            // Ypos2 and next_row start one row below Ypos1 and dst_ptr1, so each inner pass fills
            // the same two columns in rows v and v+1.
            Ypos2 = width;
            // The luma plane takes width*height bytes, followed by the Cb plane and then the Cr
            // plane at off; each chroma plane is (width/2)*(height/2) bytes.
            Uvpos = width * height;

            off = Uvpos + (width >> 1) * (height >> 1);

            dst_ptr1 = 0;

            next_row = 3 * width;

            for (v = 0; v < height; v += 2)
            {
                for (u = 0; u < width; u += 2)
                {
                    Cb = origData[Uvpos++];
                    Cr = origData[off++];

                    // Cr feeds the red table and Cb feeds the blue table. Each pixel is written
                    // blue first, as Format24bppRgb stores it.
                    r_tab = tabr[Cr];
                    g1_tab = tabg1[Cb];
                    g2_tab = tabg2[Cr];
                    b_tab = tabb[Cb];

                    Y = tab_76309[origData[Ypos1++]];

                    r = Y + r_tab;
                    b = Y + b_tab;
                    g = Y - g1_tab - g2_tab;

                    dst[dst_ptr1++] = clp[384 + (b >> 16)];
                    dst[dst_ptr1++] = clp[384 + (g >> 16)];
                    dst[dst_ptr1++] = clp[384 + (r >> 16)];

                    Y = tab_76309[origData[Ypos2++]];

                    r = Y + r_tab;
                    b = Y + b_tab;
                    g = Y - g1_tab - g2_tab;

                    dst[next_row++] = clp[384 + (b >> 16)];
                    dst[next_row++] = clp[384 + (g >> 16)];
                    dst[next_row++] = clp[384 + (r >> 16)];

                    Y = tab_76309[origData[Ypos1++]];

                    r = Y + r_tab;
                    b = Y + b_tab;
                    g = Y - g1_tab - g2_tab;

                    dst[dst_ptr1++] = clp[384 + (b >> 16)];
                    dst[dst_ptr1++] = clp[384 + (g >> 16)];
                    dst[dst_ptr1++] = clp[384 + (r >> 16)];

                    Y = tab_76309[origData[Ypos2++]];

                    r = Y + r_tab;
                    b = Y + b_tab;
                    g = Y - g1_tab - g2_tab;

                    dst[next_row++] = clp[384 + (b >> 16)];
                    dst[next_row++] = clp[384 + (g >> 16)];
                    dst[next_row++] = clp[384 + (r >> 16)];
                }

                // The inner loop already moved each pointer forward by one row, so adding another
                // row skips the row the other pointer wrote and moves both pointers to rows v+2
                // and v+3.
                dst_ptr1 += 3 * width;
                next_row += 3 * width;
                Ypos1 += width;
                Ypos2 += width;
            }

            return dst;
        }
    }
}
