global using MidaDex.Media;
global using MidaDex.Media.FFmpeg;
global using System.IO;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("UriDecoder001")]
