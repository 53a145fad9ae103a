/*
 * Lzfu_decomress reads the 16-byte header: compressed size, raw size and type at bytes 0, 4 and 8,
 * with bytes 12 to 15 not read. It then either copies the stored bytes or runs the LZ decoder. The
 * decoder keeps a 4096-byte ring dictionary seeded with Prebuffer. Each control byte carries eight
 * flags, read from the low bit up: 0 means a literal byte and 1 means a two-byte dictionary
 * reference. Output bytes map one-to-one to characters through Latin-1 (code page 28591).
 */
using System;
using System.IO;
using System.Text;

namespace EvvaVia
{
    /// <summary>
    /// Decompresses a message's compressed RTF body (MS-OXRTFCP): "LZFu" data is expanded through
    /// the 4096-byte dictionary, "MELA" data is stored as it is.
    /// </summary>
    public class RtfDecompressor
    {
        private const int Compressed = 0x75465A4C;
        private const int Uncompressed = 0x414C454D;
        private const string Prebuffer = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";

        public string Lzfu_decomress(byte[] compressed)
        {
            if (compressed == null || compressed.Length < 16)
            {
                throw new InvalidDataException("Compressed RTF needs a 16-byte header.");
            }
            int compressedSize = BitConverter.ToInt32(compressed, 0);
            int rawSize = BitConverter.ToInt32(compressed, 4);
            int type = BitConverter.ToInt32(compressed, 8);
            // The compressed size counts from byte 4, so data ends at compressedSize + 4, clipped
            // to the array; a compressedSize of 100 stops reading at byte 104.
            int end = Math.Min(compressed.Length, compressedSize + 4);
            Encoding latin1 = Encoding.GetEncoding(28591);
            if (type == Uncompressed)
            {
                // Takes rawSize bytes after the header, or fewer if the array is shorter.
                return latin1.GetString(compressed, 16, Math.Min(rawSize, compressed.Length - 16));
            }
            if (type != Compressed)
            {
                throw new InvalidDataException("Unknown compressed RTF type.");
            }

            byte[] dictionary = new byte[4096];
            // Prebuffer fills the start of the dictionary, and writing continues right after it.
            latin1.GetBytes(Prebuffer, 0, Prebuffer.Length, dictionary, 0);
            int write = Prebuffer.Length;
            // rawSize only sets the starting capacity; the stream grows if the data produces more.
            MemoryStream output = new MemoryStream(rawSize);
            int position = 16;
            while (position < end)
            {
                int control = compressed[position++];
                // The last control byte may govern fewer than eight items, so the loop also stops
                // at end.
                for (int bit = 0; bit < 8 && position < end; bit++)
                {
                    if ((control & (1 << bit)) == 0)
                    {
                        output.WriteByte(compressed[position]);
                        dictionary[write] = compressed[position++];
                        write = (write + 1) % 4096;
                        continue;
                    }
                    // A reference cut short by the end of the data stops decoding.
                    if (position + 1 >= end)
                    {
                        position = end;
                        break;
                    }
                    // A big-endian 16-bit reference: the high 12 bits give the offset and the low
                    // 4 bits the length minus 2. For example, 0x0123 gives offset 0x012 = 18 and
                    // length 3 + 2 = 5, so lengths range from 2 to 17.
                    int reference = (compressed[position] << 8) | compressed[position + 1];
                    position += 2;
                    int offset = reference >> 4;
                    int length = (reference & 0xF) + 2;
                    // A reference that points at the current write position marks the end of the
                    // stream.
                    if (offset == write)
                    {
                        position = end;
                        break;
                    }
                    // Each byte is written back before the next one is read, so a reference may
                    // overlap the bytes it produces and repeat a short run.
                    for (int i = 0; i < length; i++)
                    {
                        byte value = dictionary[(offset + i) % 4096];
                        output.WriteByte(value);
                        dictionary[write] = value;
                        write = (write + 1) % 4096;
                    }
                }
            }
            return latin1.GetString(output.ToArray());
        }
    }
}
