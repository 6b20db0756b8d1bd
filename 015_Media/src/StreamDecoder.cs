/*
 * Exposes five decoder callbacks (RGB, YUV, decoded video, data and audio frames) as events whose
 * add and remove accessors keep each handler chain in its own private field. Each paired raise_
 * method calls every subscribed handler in turn. Private GetOption overloads look up a named entry
 * in the options collection and write the parsed bool, int or ANSI string through a
 * caller-supplied pointer, reporting success as a bool.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using MidaDex.Media;

public class StreamDecoder : IDecoder,
                      IDecoderCallbackYUV,
                      IDecoderCallbackData,
                      IDecoderCallbackAudio
{


    #region Constructor

    public StreamDecoder()
    {
    }

    #endregion



    #region Fields

    /// <summary>
    /// Each field holds the combined invocation list for one event and stays null while nothing is
    /// subscribed.
    /// </summary>
    private RGBFrameEventHandler       rgbFrameHandler;
    private YUVFrameEventHandler       yuvFrameHandler;
    private DecodedFrameEventHandler   decodedFrameHandler;
    private DataFrameEventHandler      dataFrameHandler;
    private DecodedAudioFrameEventHandler audioFrameHandler;

    private Stream                     stream;
    /// <summary>
    /// Read by every GetOption overload; while it is null, each lookup returns false without
    /// touching the output pointer.
    /// </summary>
    private NameValueCollection        options;


    #endregion

    #region IDecoder Members

    public virtual event RGBFrameEventHandler RGBFrameAvailable
    {
        // Combining with a null field yields the added handler itself, and removing the last
        // handler sets the field back to null.
        add { rgbFrameHandler = (RGBFrameEventHandler)Delegate.Combine(rgbFrameHandler, value); }
        remove { rgbFrameHandler = (RGBFrameEventHandler)Delegate.Remove(rgbFrameHandler, value); }
    }

    public virtual void raise_RGBFrameAvailable(object sender, FrameEventArgs e)
    {
        // The null-conditional call makes raising with no subscribers a no-op; otherwise handlers
        // run synchronously on the caller's thread in subscription order.
        rgbFrameHandler?.Invoke(sender, e);
    }

    public virtual event YUVFrameEventHandler YUVFrameAvailable
    {
        add { yuvFrameHandler = (YUVFrameEventHandler)Delegate.Combine(yuvFrameHandler, value); }
        remove { yuvFrameHandler = (YUVFrameEventHandler)Delegate.Remove(yuvFrameHandler, value); }
    }

    public virtual void raise_YUVFrameAvailable(object sender, FrameEventArgs e)
    {
        yuvFrameHandler?.Invoke(sender, e);
    }

    public virtual event DecodedFrameEventHandler DecodedFrameAvailable
    {
        add { decodedFrameHandler = (DecodedFrameEventHandler)Delegate.Combine(decodedFrameHandler, value); }
        remove { decodedFrameHandler = (DecodedFrameEventHandler)Delegate.Remove(decodedFrameHandler, value); }
    }

    public virtual void raise_DecodedFrameAvailable(object sender, DecodedFrameEventArgs e)
    {
        decodedFrameHandler?.Invoke(sender, e);
    }

    public virtual event DataFrameEventHandler DataFrameAvailable
    {
        add { dataFrameHandler = (DataFrameEventHandler)Delegate.Combine(dataFrameHandler, value); }
        remove { dataFrameHandler = (DataFrameEventHandler)Delegate.Remove(dataFrameHandler, value); }
    }

    public virtual void raise_DataFrameAvailable(object sender, DataFrameEventArgs e)
    {
        dataFrameHandler?.Invoke(sender, e);
    }

    public virtual event DecodedAudioFrameEventHandler AudioFrameAvailable
    {
        add { audioFrameHandler = (DecodedAudioFrameEventHandler)Delegate.Combine(audioFrameHandler, value); }
        remove { audioFrameHandler = (DecodedAudioFrameEventHandler)Delegate.Remove(audioFrameHandler, value); }
    }

    public virtual void raise_AudioFrameAvailable(object sender, DecodedAudioFrameEventArgs e)
    {
        audioFrameHandler?.Invoke(sender, e);
    }

    #endregion

    // Attempts to parse the option value. Returns true if the option is passed and it was a valid
    // value. Returns false otherwise.
    unsafe private bool GetOption(string optionName, bool* value)
    {
        if (options != null)
        {
            string optionValue = options[optionName];
            // An empty value counts as absent, so the caller's default in *value is kept.
            if (!string.IsNullOrEmpty(optionValue))
            {
                bool parsedValue;
                // bool.TryParse ignores case and surrounding whitespace, so " TRUE " parses to
                // true, while "1" or "yes" fails and leaves *value unchanged.
                if (bool.TryParse(optionValue, out parsedValue))
                {
                    *value = parsedValue;
                    return true;
                }
            }
        }

        return false;
    }

    // Attempts to parse the option value. Returns true if the option is passed and it was a valid
    // value. Returns false otherwise.
    unsafe private bool GetOption(string optionName, int* value)
    {
        if (options != null)
        {
            string optionValue = options[optionName];
            if (!string.IsNullOrEmpty(optionValue))
            {
                int parsedValue;
                // For example, "42" stores 42, while "4.5" or "3000000000" (beyond int range)
                // fails, returning false and keeping *value.
                if (int.TryParse(optionValue, out parsedValue))
                {
                    *value = parsedValue;
                    return true;
                }
            }
        }

        return false;
    }

    // Extracts the ANSI stream decoder creation option and stores it in value. Returns false if 
    // there is no option.
    unsafe private bool GetOption(string optionName, sbyte** value)
    {
        if (options != null)
        {

            string optionValue = options[optionName];
            if (!string.IsNullOrEmpty(optionValue))
            {
                // The copy lives in unmanaged memory from StringToHGlobalAnsi, so whoever receives
                // the pointer owns it and must release it with Marshal.FreeHGlobal.
                IntPtr ptrToOptions = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(optionValue);
                *value = (sbyte*)ptrToOptions.ToPointer();
                return true;
            }
        }

        return false;
    }
}
