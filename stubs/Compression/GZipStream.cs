// Stand-in for Unity.IO.Compression: GZipStream handing on to System.IO.Compression.
using System.IO;

namespace Unity.IO.Compression
{
    public enum CompressionMode { Decompress, Compress }

    public class GZipStream : System.IO.Compression.GZipStream
    {
        public GZipStream(Stream s, CompressionMode mode, bool leaveOpen = false)
            : base(s, (System.IO.Compression.CompressionMode)mode, leaveOpen) { }
    }
}
