/*
 * Turns free text into a list of distinct tokens. Spaces and single quotes are removed, the text
 * is split on delimiters, and each piece is cut at its first dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace WeldeNorHelper.Utilities
{
    public class TextToList
    {
        private string originalText = "";
        /// <summary>
        /// Keys are the collected tokens. The field is never cleared, so each GetTextList call adds
        /// to the tokens from earlier calls, even ones made with other delimiters.
        /// </summary>
        private Dictionary<string, bool> refs = new Dictionary<string, bool>();
        private char[] defaultDelimeters = new char[] { '/', ',', '\n', '\r' };

        public TextToList(string InputText)
        {
            this.originalText = InputText;
        }

        public List<string> GetTextList(TextToListModifiers Modifiers = TextToListModifiers.None,
            char[] delimeters = null)
        {
            if (delimeters == null)
            {
                delimeters = defaultDelimeters;
            }
            extractList(delimeters);

            List<string> rtext = this.refs.Select(x => x.Key).ToList();

            // Case changes run before Distinct because they can merge tokens. "R1, r1/ U2.3" gives
            // R1, r1 and U2, and with TOUpper the result is R1 and U2.
            if (Modifiers != TextToListModifiers.None)
            {
                for (int i = 0; i < rtext.Count; i++)
                {
                    switch (Modifiers)
                    {
                        case TextToListModifiers.None:
                            break;
                        case TextToListModifiers.TOUpper:
                            rtext[i] = rtext[i].ToUpper();
                            break;
                        case TextToListModifiers.ToLower:
                            rtext[i] = rtext[i].ToLower();
                            break;
                        case TextToListModifiers.ToUpperInvaRiant:
                            rtext[i] = rtext[i].ToUpperInvariant();
                            break;
                        case TextToListModifiers.ToLowerInvaRiant:
                            rtext[i] = rtext[i].ToLowerInvariant();
                            break;
                    }
                }
            }

            return rtext.Distinct().ToList();
        }
        public string OriginalString
        {
            get
            {
                return this.originalText;
            }
        }
        /// <summary>
        /// Empty pieces, such as those from ",," or a trailing delimiter, are skipped. Only the
        /// part before the first dot is stored, so "U2.3" and "U2.4" both give U2.
        /// </summary>
        private void extractList(char[] delimeters)
        {
            foreach (var r in originalText.Replace(" ", "").Replace("'", "")
                .Split(delimeters).ToList<string>())
            {
                if (!refs.ContainsKey(r.Trim()) && !string.IsNullOrEmpty(r))
                {
                    var rl = r.Split(new char[] { '.' });
                    if (!refs.ContainsKey(rl[0].Trim()))
                    {
                        refs.Add(rl[0].Trim(), false);
                    }
                }
            }
        }
    }
}
