/*
 * Copies a w by h rectangle between two planar YUV 4:2:0 pictures, plane by plane;
 * yuv_plane_pointer gives each plane's start address, halving the coordinates for the two chroma
 * planes.
 */
namespace MidaDex.Media
{
    internal partial class LanguageSupport
    {

        internal static unsafe void copy_yuv_region(byte** dst, int* dst_linesize, byte** src, int* src_linesize, int dst_x, int dst_y, int src_x, int src_y, int w, int h)
        {
            int scanLine   = 0;
            var size = w;
            var pixLine = h;
            for(scanLine = 0; scanLine < 3; scanLine++){
                var sourceLine = yuv_plane_pointer(src, src_linesize, scanLine, src_x, src_y);
                var tempLine = yuv_plane_pointer(dst, dst_linesize, scanLine, dst_x, dst_y);

                // Chroma planes use half the width and height with integer division: w 7 and h 5
                // copy 3 bytes in each of 2 rows.
                if (scanLine >0)
                {
                    size = w/2;
                    pixLine = h/2;
                }
                for (int pix = 0; pix < pixLine; pix++)
                {
                    memcpy(tempLine, sourceLine, (uint)size);
                    // Each picture advances by its own line size, which may be larger than the
                    // copied width.
                    sourceLine += src_linesize[scanLine];
                    tempLine += dst_linesize[scanLine];                    

                }
            };
        }

        internal static unsafe byte* yuv_plane_pointer(byte** data, int* linesize, int plane, int x, int y)
        {
            if(plane> 0){x/=2; y/=2;}
            var pos = data[plane]+((y)*linesize[plane]+x);
            return pos; //Should act like a pointer to the elements
        }
    }
}
