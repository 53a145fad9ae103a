using System;

namespace EvvaVia
{
    /// <summary>
    /// Decompresses a message's compressed RTF body (MS-OXRTFCP).
    /// </summary>
    public class RtfDecompressor
    {
        public string Lzfu_decomress(byte[] compressed)
        {
            throw new NotSupportedException("Issue B: compressed RTF.");
        }
    }
}
