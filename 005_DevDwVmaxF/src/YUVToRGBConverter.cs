using System;
using System.Windows.Forms;

namespace DevDwVmaxF
{
    /// <summary>
    /// This class converts YUV data into RGB24 data
    /// </summary>
    /// <remarks>
    /// Original C Code
    ///  
    /// YUV format: byte1 = Y1, byte2 = U1, byte3 = Y2, byte4 = Y3,
    /// byte5 = U2, byte6 = Y5 ...
    /// width and height should never be uneven
    /// 
    ///  for i:= 0 to Y_Buf.count-1 do
    ///	begin
    ///	   tmp := kRGBYval[Y_BUF[i]];
    ///	   RGB_BUf[0].RGBPixel[i].r := kRGBclip[RedVal[byte(U_BUF[i*2+idx2])]+tmp];
    ///	   RGB_BUf[0].RGBPixel[i].g := kRGBclip[GreenVal[byte(U_BUF[i*2+idx2]), byte(V_BUF[i*2+idx2])]+tmp];
    ///	   RGB_BUf[0].RGBPixel[i].b := kRGBclip[BlueVal[byte(V_BUF[i*2+idx2])]+tmp];
    ///	end;
    ///
    /// </remarks>
    public class YUVToRGBConverter
    {
        /// <summary>
        /// Singleton class for converting YUV frame to RGB24 frame
        /// </summary>
        /// <returns></returns>
        public static YUVToRGBConverter Instance
        {
            // Double-checked lock: the outer test avoids locking once the instance exists. The
            // volatile field keeps a half-built instance from being seen.
            get
            {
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

        /// <summary>
        /// The BMP_Clip_ptr[0.. 1024] buffer
        /// </summary>
        private int[] tab_76309 = new int[256];

        /// <summary>
        /// The const_ptr[0.. 1024] buffer.
        /// </summary>
        private byte[] clp = new byte[1024];

        /// <summary>
        /// The RedVal[0.. 255] buffer
        /// </summary>
        private int[] crv_tab = new int[256];

        /// <summary>
        /// the BlueVal[0.. 255] buffer
        /// </summary>
        private int[] cbu_tab = new int[256];

        /// <summary>
        /// the GreenVal1[0.. 255] buffer
        /// </summary>
        private int[] cgu_tab = new int[256];

        /// <summary>
        /// the GreenVal2[0.. 255] buffer
        /// </summary>
        private int[] cgv_tab = new int[256];
        
        /// <summary>
        /// Constructor
        /// </summary>
        private YUVToRGBConverter()
        {
            InitConvertTable();
        }

        /// <summary>
        /// Initializes constant lookup table.
        /// </summary>
        private void InitConvertTable()
        {
            // The coefficients are fixed-point values scaled by 65536. Each result is shifted
            // right by 16 when used.
            int coRV = 104597;
            int coRU = 132201;
            int coBV = 25675;
            int coBU = 53279;

            for (int i = 0; i < 256; i++)
            {
                crv_tab[i] = (i - 128) * coRV;
                cbu_tab[i] = (i - 128) * coRU;
                cgu_tab[i] = (i - 128) * coBV;
                cgv_tab[i] = (i - 128) * coBU;
                // The luma term is offset by 16 before scaling, and the chroma tables are centred
                // on 128.
                tab_76309[i] = 76309 * (i - 16);
            }

            // clp is a clamp table read at index 384 + value. Entries 0–383 hold 0, 384–639 hold
            // 0–255, and 640–1023 hold 255. Any sum from -384 to 639 is clipped to a byte without
            // branches.
            for (int i = 0; i < 384; i++)
            {
                clp[i] = 0;
            }

            int j = 384;
            for (int i = 0; i < 256; i++)
            {
                clp[j++] = (byte)i;
            }

            j = 640;
            for (int i = 0; i < 384; i++)
            {
                clp[j++] = 255;
            }
        }

        /// <summary>
        /// Converts YUV data into RGB24 data
        /// </summary>
        /// <param name="origData">data to be converted</param>
        /// <returns>converted data</returns>
        public byte[] ConvertYUV2RGB(byte[] origData, int width, int height)
        {
            // The output is 3 bytes per pixel, so 640x480 gives 921600 bytes. The input must hold
            // width*height luma bytes followed by two quarter-size planes: at least
            // 1.5*width*height bytes.
            byte[] data = new byte[width * height * 3];

            // Conversion code
            int y, rv, gu, gv, bu, uvp = 0, idx = width, k, j;
            // The planes start at width*height and width*height + (width/2)*(height/2); 640x480
            // gives 307200 and 384000. The names here do not match the roles, because uvp and idx
            // walk the luma rows.
            int y0p = width * height;
            int u0p = width * height + (width >> 1) * (height >> 1);
            int i = 0;
            // Two rows are written per pass. i fills the even row and j2 the row below it, and
            // both rows share one pair of chroma samples for each 2x2 block.
            int j2 = 3 * width;

            // Width and height are taken as even. Odd sizes leave the last row or column out of
            // the 2x2 walk.
            for (j = 0; j < height; j += 2)
            {
                for (k = 0; k < width; k += 2)
                {
                    int cb = origData[y0p++];
                    int cr = origData[u0p++];

                    rv = crv_tab[cb];
                    gu = cgu_tab[cr];
                    gv = cgv_tab[cb];
                    bu = cbu_tab[cr];

                    y = tab_76309[(int)origData[uvp++]];
                    data[i++] = clp[384 + (int)(((y + rv) >> 16))];
                    data[i++] = clp[384 + (int)(((y - gu - gv) >> 16))];
                    data[i++] = clp[384 + (int)(((y + bu) >> 16))];

                    y = tab_76309[(int)origData[idx++]];
                    data[j2++] = clp[384 + (int)(((y + rv) >> 16))];
                    data[j2++] = clp[384 + (int)(((y - gu - gv) >> 16))];
                    data[j2++] = clp[384 + (int)(((y + bu) >> 16))];

                    y = tab_76309[(int)origData[uvp++]];
                    data[i++] = clp[384 + (int)(((y + rv) >> 16))];
                    data[i++] = clp[384 + (int)(((y - gu - gv) >> 16))];
                    data[i++] = clp[384 + (int)(((y + bu) >> 16))];
                    
                    y = tab_76309[(int)origData[idx++]];
                    data[j2++] = clp[384 + (int)(((y + rv) >> 16))];
                    data[j2++] = clp[384 + (int)(((y - gu - gv) >> 16))];
                    data[j2++] = clp[384 + (int)(((y + bu) >> 16))];

                }

                // After a row pair, every pointer skips one whole row, because the partner row was
                // already written.
                i += 3 * width;
                j2 += 3 * width;
                uvp += width;
                idx += width;
            }

            return data;
        }


        /// <summary>
        /// Singleton instance
        /// </summary>
        private static volatile YUVToRGBConverter instance;

        /// <summary>
        /// Thread synchronization locking object
        /// </summary>
        private static object syncRoot = new Object();
    }
}
