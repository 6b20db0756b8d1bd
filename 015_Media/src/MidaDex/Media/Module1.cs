global using MidaDex.Media;
global using MidaDex.Media.FFmpeg;
global using System.IO;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("UriDecoder001")]

/// <summary>
/// The decoders and encoders reach the native FFmpeg functions of LanguageSupport under these
/// names too.
/// </summary>
internal class Module1 : MidaDex.Media.LanguageSupport
{
}

internal class RipLib : MidaDex.Media.LanguageSupport
{
}
