/*
 * Converts a planar 4:2:0 YUV frame into packed RGB, three bytes per pixel, using integer lookup
 * tables built once in the constructor. One shared instance is created lazily with a locked double
 * check. After that the tables are only read, and each call keeps its working state in locals.
 * Each inner step reads one V and one U sample and applies them to a 2x2 pixel block across two
 * rows.
 */
using System;

namespace DevDwSpectrum
{
  /// <summary>
  /// Converts YUV420 to byte array of RGB data
  /// </summary>
  public class YUVToRGBConverter
  {
    /// <summary>
    /// volatile lets threads that pass the unlocked null check see the reference only after it was
    /// assigned.
    /// </summary>
    private static volatile YUVToRGBConverter instance;
    private static object syncRoot = new Object();

    public static YUVToRGBConverter Instance
    {
      get
      {
        if ( instance == null )
        {
          lock ( syncRoot )
          {
            if ( instance == null )
            {
              instance = new YUVToRGBConverter();
            }
          }
        }

        return instance;
      }
    }


    /// <summary>
    /// Luma scaled by 65536 with 16 as black, e.g. Y=128 gives 76309*112 = 8546608, which shifts
    /// right 16 to 130.
    /// </summary>
    private int[] tab_76309 = new int[ 256 ];
    /// <summary>
    /// Clamp table: index 384+v gives 0 for v from -384 to -1, v for 0 to 255, and 255 for 256 to
    /// 639.
    /// </summary>
    private byte[] clp = new byte[ 1024 ];
    /// <summary>
    /// Chroma contributions centred on 128 and scaled by 65536, so a sample of 128 adds nothing.
    /// </summary>
    private int[] crv_tab = new int[ 256 ];
    private int[] cbu_tab = new int[ 256 ];
    private int[] cgu_tab = new int[ 256 ];
    private int[] cgv_tab = new int[ 256 ];

    private YUVToRGBConverter()
    {
      InitConvertTable();
    }
    private void InitConvertTable()
    {
      int ri, gu, gv, bu;

      ri = 104597; gu = 25675;
      gv = 53279; bu = 132201;

      for ( int i = 0; i < 256; i++ )
      {
        crv_tab[ i ] = ( i - 128 ) * ri;
        cbu_tab[ i ] = ( i - 128 ) * bu;
        cgu_tab[ i ] = ( i - 128 ) * gu;
        cgv_tab[ i ] = ( i - 128 ) * gv;
        tab_76309[ i ] = 76309 * ( i - 16 );
      }

      for ( int i = 0; i < 384; i++ )
        clp[ i ] = 0;
      for ( int i = 384, j = 0; i < 640; i++, j++ )
      {
        clp[ i ] = ( byte ) ( j );
      }
      for ( int i = 0, j = 640; i < 384; i++, j++ )
      {
        clp[ j ] = ( byte ) 255;
      }
    }
    /// <summary>
    /// Input is width*height Y bytes, then a quarter-size plane read as V, then one read as U. The
    /// loops write two pixels per row per step, so width and height must be even for the indices to
    /// stay in range.
    /// </summary>
    public byte[] ConvertYUV2RGB( byte[] origData, int width, int height )
    {
      byte[] result = new byte[ width * height * 3 ];
      int y, cb, cr, r_i, g_i, b_i, r, g, b;
      //indices for origData
      int yIndex = 0, y2Index = width, vIndex = width * height, uIndex = width * height + ( width >> 1 ) * ( height >> 1 );

      //indices for result
      int yResultIndex = 0, vResultIndex = 3 * width;

      for ( int j = 0; j < height; j += 2 )
      {
        for ( int i = 0; i < width; i += 2 )//Needs a U and a V value
        {
          cr = origData[ vIndex ]; vIndex++;
          cb = origData[ uIndex ]; uIndex++;
          r_i = crv_tab[ cr ];
          // Green takes both chroma terms and is subtracted below.
          g_i = cgu_tab[ cb ] + cgv_tab[ cr ];
          b_i = cbu_tab[ cb ];
          //2x2 pixels based on the U & V

          y = tab_76309[ origData[ yIndex ] ]; yIndex++;
          r = y + r_i;
          g = y - g_i;
          b = y + b_i;
          // Bytes go out as R, G, B. A right shift on a negative int rounds down, e.g. Y=0 gives
          // -1220944 >> 16 = -19 and clp[365] = 0; grey Y=U=V=128 gives 130 for all three
          // channels.
          result[ yResultIndex++ ] = clp[ 384 + ( r >> 16 ) ];
          result[ yResultIndex++ ] = clp[ 384 + ( g >> 16 ) ];
          result[ yResultIndex++ ] = clp[ 384 + ( b >> 16 ) ];

          y = tab_76309[ origData[ y2Index ] ]; y2Index++;
          r = y + r_i;
          g = y - g_i;
          b = y + b_i;
          result[ vResultIndex++ ] = clp[ 384 + ( r >> 16 ) ];
          result[ vResultIndex++ ] = clp[ 384 + ( g >> 16 ) ];
          result[ vResultIndex++ ] = clp[ 384 + ( b >> 16 ) ];

          y = tab_76309[ origData[ yIndex ] ]; yIndex++;
          r = y + r_i;
          g = y - g_i;
          b = y + b_i;
          result[ yResultIndex++ ] = clp[ 384 + ( r >> 16 ) ];
          result[ yResultIndex++ ] = clp[ 384 + ( g >> 16 ) ];
          result[ yResultIndex++ ] = clp[ 384 + ( b >> 16 ) ];

          y = tab_76309[ origData[ y2Index ] ]; y2Index++;
          r = y + r_i;
          g = y - g_i;
          b = y + b_i;
          result[ vResultIndex++ ] = clp[ 384 + ( r >> 16 ) ];
          result[ vResultIndex++ ] = clp[ 384 + ( g >> 16 ) ];
          result[ vResultIndex++ ] = clp[ 384 + ( b >> 16 ) ];
        }
        // Each output pointer skips the row the other one just wrote.
        yResultIndex += 3 * width;
        vResultIndex += 3 * width;
        // Each Y pointer has already moved across one row, so skipping one more row lands on the
        // next row pair.
        yIndex += width;
        y2Index += width;
      }
      return result;
    }
  }
}
