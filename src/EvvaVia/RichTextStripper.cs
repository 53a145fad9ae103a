using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace EvvaVia
{
    /// <summary>
    /// Turns RTF into its plain text: control words are dropped, destination groups (font and colour
    /// tables, style sheet, document info, pictures, any {\* ...} group) are skipped, \'hh and \uN are
    /// decoded (the \uN fallback characters dropped), \par and \line become line breaks.
    /// </summary>
    public static class RichTextStripper
    {
        /// <summary>
        /// Matched with the HashSet's default case-sensitive string comparison.
        /// </summary>
        private static readonly HashSet<string> Destinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "headerl", "headerr", "headerf",
            "footer", "footerl", "footerr", "footerf", "listtable", "listoverridetable", "rsidtbl", "generator",
            "xmlnstbl", "themedata", "colorschememapping", "datastore", "latentstyles", "filetbl", "revtbl"
        };

        /// <summary>
        /// Control words in neither this table nor Destinations, and any parameter they carry,
        /// produce no output.
        /// </summary>
        private static readonly Dictionary<string, string> Specials = new Dictionary<string, string>
        {
            { "par", Environment.NewLine }, { "line", Environment.NewLine }, { "sect", Environment.NewLine },
            { "page", Environment.NewLine }, { "row", Environment.NewLine }, { "tab", "\t" }, { "cell", "\t" },
            { "emdash", "\u2014" }, { "endash", "\u2013" }, { "bullet", "\u2022" }, { "lquote", "\u2018" },
            { "rquote", "\u2019" }, { "ldblquote", "\u201C" }, { "rdblquote", "\u201D" }
        };

        public static string StripRichTextFormat(string inputRtf)
        {
            if (inputRtf == null)
            {
                return null;
            }
            StringBuilder text = new StringBuilder();
            // Every \'hh byte is decoded with code page 1252, one byte per character.
            Encoding ansi = Encoding.GetEncoding(1252);
            Stack<(bool, int)> groups = new Stack<(bool, int)>();
            bool skip = false;
            int uc = 1;
            int fallback = 0;
            int i = 0;
            void Append(string s)
            {
                // Each call uses up one fallback unit, whether it carries one character or a whole
                // special such as \par, and this happens even inside a skipped group.
                if (fallback > 0)
                {
                    fallback--;
                }
                else if (!skip)
                {
                    text.Append(s);
                }
            }
            while (i < inputRtf.Length)
            {
                char c = inputRtf[i++];
                if (c == '{')
                {
                    groups.Push((skip, uc));
                    // A group boundary cancels any pending fallback characters.
                    fallback = 0;
                }
                else if (c == '}')
                {
                    // A stray '}' beyond the outermost group is ignored instead of popping an
                    // empty stack.
                    if (groups.Count > 0)
                    {
                        (skip, uc) = groups.Pop();
                    }
                    fallback = 0;
                }
                else if (c == '\\' && i < inputRtf.Length)
                {
                    char next = inputRtf[i];
                    if (IsLetter(next))
                    {
                        int start = i;
                        while (i < inputRtf.Length && IsLetter(inputRtf[i]))
                        {
                            i++;
                        }
                        string word = inputRtf.Substring(start, i - start);
                        int numberStart = i;
                        if (i < inputRtf.Length && inputRtf[i] == '-')
                        {
                            i++;
                        }
                        while (i < inputRtf.Length && inputRtf[i] >= '0' && inputRtf[i] <= '9')
                        {
                            i++;
                        }
                        int number;
                        bool hasNumber = int.TryParse(inputRtf.Substring(numberStart, i - numberStart), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number);
                        // One space after a control word is its delimiter and is consumed, not
                        // output.
                        if (i < inputRtf.Length && inputRtf[i] == ' ')
                        {
                            i++;
                        }
                        string special;
                        if (Destinations.Contains(word))
                        {
                            // Stays set for the rest of the current group; the matching '}'
                            // restores the state saved at its '{'.
                            skip = true;
                        }
                        else if (word == "uc" && hasNumber)
                        {
                            uc = number;
                        }
                        else if (word == "u" && hasNumber)
                        {
                            fallback = 0;
                            Append(((char)(number < 0 ? number + 65536 : number)).ToString());
                            // Set only after the append, so the next uc characters or escapes are
                            // the ones dropped.
                            fallback = uc;
                        }
                        else if (Specials.TryGetValue(word, out special))
                        {
                            Append(special);
                        }
                    }
                    else
                    {
                        // Steps past the symbol after the backslash; only \'hh also consumes its
                        // two hex digits, further down.
                        i++;
                        int code;
                        // If fewer than two characters remain or they are not hex, the \' is
                        // dropped and what follows is read as ordinary text.
                        if (next == '\'' && i + 2 <= inputRtf.Length && int.TryParse(inputRtf.Substring(i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                        {
                            i += 2;
                            Append(ansi.GetString(new byte[] { (byte)code }));
                        }
                        else if (next == '*')
                        {
                            // An optional destination: the rest of its group is skipped even when
                            // the control word after it is unknown.
                            skip = true;
                        }
                        else if (next == '\r' || next == '\n')
                        {
                            // A backslash directly before a line break is read as a paragraph
                            // break.
                            Append(Environment.NewLine);
                        }
                        else if (next == '~')
                        {
                            Append("\u00A0");
                        }
                        else if (next == '_')
                        {
                            Append("-");
                        }
                        else if (next == '\\' || next == '{' || next == '}')
                        {
                            Append(next.ToString());
                        }
                    }
                }
                else if (c != '\r' && c != '\n')
                {
                    // Raw CR and LF are layout in RTF and are dropped. A backslash that is the
                    // last character of the input also reaches this branch and is kept as text.
                    Append(c.ToString());
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Only ASCII letters count, so accented letters or digits end a control word.
        /// </summary>
        private static bool IsLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }
    }
}
