using System;

namespace EvvaVia
{
    /// <summary>
    /// Turns RTF into its plain text.
    /// </summary>
    public static class RichTextStripper
    {
        public static string StripRichTextFormat(string inputRtf)
        {
            throw new NotSupportedException("Issue E: RTF text.");
        }
    }
}
