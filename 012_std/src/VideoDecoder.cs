/*
 * Declares three eight-byte sequential structs whose static Assign methods pass both pointers
 * straight to a separate LanguageSupport routine, and a VideoDecoder class that keeps one
 * multicast RGBFrameAvailable handler and calls it through raise_RGBFrameAvailable.
 */
using CircularBuffer;
using Microsoft.VisualC;
using MidaDex.Media;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std {
    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeAssignerA {
        [SpecialName]
        public static unsafe void Assign(NativeAssignerA* value, NativeAssignerA* value2) {
            LanguageSupport.nb(value, value2);
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeAssignerB {
        [SpecialName]
        public static unsafe void Assign(NativeAssignerB* value, NativeAssignerB* value2) {
            LanguageSupport.na(value, value2);
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NativeAssignerC {
        [SpecialName]
        public static unsafe void Assign(NativeAssignerC* value, NativeAssignerC* value2) {
            LanguageSupport.nc(value, value2);
        }
    }

}

public class VideoDecoder {

    public virtual event RGBFrameEventHandler RGBFrameAvailable {
        add {
            // Delegate.Combine returns a new delegate, so the field is replaced; combining with a
            // null field gives just the added handler.
            rgbFrameHandler = (RGBFrameEventHandler)Delegate.Combine(rgbFrameHandler, value);
        }
        remove {
            // Removing a handler never added leaves the field unchanged; removing the last one
            // leaves it null.
            rgbFrameHandler = (RGBFrameEventHandler)Delegate.Remove(rgbFrameHandler, value);
        }
    }
    
    [SpecialName]
    public virtual void raise_RGBFrameAvailable(Object sender, FrameEventArgs e) {
        // With no subscribers the field is null, and invoking it would throw
        // NullReferenceException.
        if (rgbFrameHandler != null) {
            rgbFrameHandler(sender, e);
        }
    }

    /// <summary>
    /// All subscribers held as one multicast delegate; null means none.
    /// </summary>
    private RGBFrameEventHandler rgbFrameHandler;
    private Stream stream;
    private NameValueCollection options;

}
