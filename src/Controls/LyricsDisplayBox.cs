using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Prilevo.English.Listening.Client.Controls
{
    /// <summary>
    /// Shows the transcript one sentence a line and highlights the focused sentence. Lines
    /// tagged like "[00:03.50]Hello." are timed sentences; other text is split at . ! ? 。！？
    /// and line breaks.
    /// </summary>
    public class LyricsDisplayBox : RichTextBox
    {
        // One time tag, [mm:ss] or [mm:ss.xx], at the start of what is left of the line.
        static readonly Regex timeTag = new Regex(@"^[\s\uFEFF]*\[(\d+):(\d+(?:\.\d+)?)\]");

        string lyrics = string.Empty;
        bool timestamped;
        List<string> sentences = new List<string>();
        List<uint> startTimes = new List<uint>();
        // Where each shown sentence starts in Text; only shown sentences have an entry.
        List<int> offsets = new List<int>();

        int focusSentenceIndex = -1;
        Color focusColor = Color.Red;
        bool followingMode;
        bool sentenceBySentence;
        bool lyricsVisible = true;

        public event EventHandler FocusSentenceIndexChanged;

        public string Lyrics
        {
            get
            {
                return lyrics;
            }
            set
            {
                lyrics = value ?? string.Empty;
                Parse();

                int oldIndex = focusSentenceIndex;
                focusSentenceIndex = -1;
                Redraw();
                if (oldIndex != -1 && FocusSentenceIndexChanged != null)
                {
                    FocusSentenceIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool Timestamped
        {
            get
            {
                return timestamped;
            }
        }

        public int SentenceCount
        {
            get
            {
                return sentences.Count;
            }
        }

        public int FocusSentenceIndex
        {
            get
            {
                return focusSentenceIndex;
            }
            set
            {
                int index = Math.Max(-1, Math.Min(value, sentences.Count - 1));
                if (index != focusSentenceIndex)
                {
                    focusSentenceIndex = index;
                    Redraw();
                    if (FocusSentenceIndexChanged != null)
                    {
                        FocusSentenceIndexChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Start time in ms of the focused sentence, 0 when none or untimed. Setting it focuses
        /// the last sentence starting at or before the time, or the first sentence for earlier
        /// times; untimed text ignores it.
        /// </summary>
        public uint FocusTime
        {
            get
            {
                if (timestamped && focusSentenceIndex >= 0)
                {
                    return startTimes[focusSentenceIndex];
                }
                return 0;
            }
            set
            {
                if (timestamped && sentences.Count > 0)
                {
                    int index = 0;
                    while (index + 1 < startTimes.Count && startTimes[index + 1] <= value)
                    {
                        index++;
                    }
                    FocusSentenceIndex = index;
                }
            }
        }

        /// <summary>
        /// Only stored here; the playing panel reads it to decide whether to follow playback.
        /// </summary>
        public bool FollowingMode
        {
            get
            {
                return followingMode;
            }
            set
            {
                followingMode = value;
            }
        }

        /// <summary>
        /// True shows only the sentences up to the focused one (nothing when none is focused).
        /// </summary>
        public bool SentenceBySentence
        {
            get
            {
                return sentenceBySentence;
            }
            set
            {
                if (value != sentenceBySentence)
                {
                    sentenceBySentence = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// False empties the box but keeps the lyrics, so true brings them back.
        /// </summary>
        public bool LyricsVisible
        {
            get
            {
                return lyricsVisible;
            }
            set
            {
                if (value != lyricsVisible)
                {
                    lyricsVisible = value;
                    Redraw();
                }
            }
        }

        public Color FocusColor
        {
            get
            {
                return focusColor;
            }
            set
            {
                focusColor = value;
                Redraw();
            }
        }

        /// <summary>
        /// End times in ms of sentences 0..n-2 (each is the next sentence's start), n-1 values;
        /// empty for untimed text.
        /// </summary>
        public uint[] GetSentenceTimes()
        {
            if (!timestamped || startTimes.Count < 2)
            {
                return new uint[0];
            }
            return startTimes.Skip(1).ToArray();
        }

        /// <summary>
        /// The sentence holding that character of Text, or -1 on a line break, outside the
        /// text or while hidden.
        /// </summary>
        public int GetSentenceIndex(int charIndex)
        {
            for (int i = 0; i < offsets.Count; i++)
            {
                if (charIndex >= offsets[i] && charIndex < offsets[i] + sentences[i].Length)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The character under the point, or -1 right of a line's end or below the text, where
        /// the box itself gives the line's last character or, under Mono, one of another line.
        /// </summary>
        public override int GetCharIndexFromPosition(Point pt)
        {
            int index = base.GetCharIndexFromPosition(pt);
            if (index < 0 || index >= TextLength)
            {
                return -1;
            }
            Point position = GetPositionFromCharIndex(index);
            int width = TextRenderer.MeasureText(Text.Substring(index, 1), Font, Size.Empty, TextFormatFlags.NoPadding).Width;
            if (pt.Y < position.Y || pt.Y >= position.Y + Font.Height || pt.X >= position.X + width)
            {
                return -1;
            }
            return index;
        }

        public bool IsSentenceVisible(int index)
        {
            return lyricsVisible && index >= 0 && index < sentences.Count
                && (!sentenceBySentence || index <= focusSentenceIndex);
        }

        public string GetLine(int charIndex)
        {
            int index = GetSentenceIndex(charIndex);
            return index >= 0 ? sentences[index] : string.Empty;
        }

        /// <summary>
        /// The word (letters, digits, apostrophes, hyphens) at that character of Text, or "".
        /// </summary>
        public string GetWord(int charIndex)
        {
            string text = Text;
            if (charIndex < 0 || charIndex >= text.Length || !IsWordChar(text[charIndex]))
            {
                return string.Empty;
            }

            int start = charIndex;
            while (start > 0 && IsWordChar(text[start - 1]))
            {
                start--;
            }
            int end = charIndex + 1;
            while (end < text.Length && IsWordChar(text[end]))
            {
                end++;
            }
            // Quotes and dashes around a word are not part of it.
            return text.Substring(start, end - start).Trim('\'', '\u2019', '-');
        }

        static bool IsWordChar(char c)
        {
            // Latin letters only, so Chinese text next to a word is not taken with it.
            return (c <= '\u024F' && char.IsLetterOrDigit(c)) || c == '\'' || c == '\u2019' || c == '-';
        }

        /// <summary>
        /// Fills sentences (and startTimes for timed text) from the lyrics.
        /// </summary>
        void Parse()
        {
            sentences.Clear();
            startTimes.Clear();

            // Timed text keeps only tagged lines; header tags like [ti:...] never match.
            List<KeyValuePair<uint, string>> timed = new List<KeyValuePair<uint, string>>();
            foreach (string line in lyrics.Split('\n'))
            {
                List<uint> times = new List<uint>();
                string rest = line;
                Match match = timeTag.Match(rest);
                while (match.Success)
                {
                    double seconds = double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                    times.Add((uint)(uint.Parse(match.Groups[1].Value) * 60000 + Math.Round(seconds * 1000)));
                    rest = rest.Substring(match.Length);
                    match = timeTag.Match(rest);
                }

                // A tag with no text after it marks a pause, not a sentence.
                rest = rest.Trim();
                if (rest.Length > 0)
                {
                    foreach (uint time in times)
                    {
                        timed.Add(new KeyValuePair<uint, string>(time, rest));
                    }
                }
            }

            timestamped = timed.Count > 0;
            if (timestamped)
            {
                // OrderBy is stable, so equal times keep their file order.
                foreach (KeyValuePair<uint, string> pair in timed.OrderBy(p => p.Key))
                {
                    startTimes.Add(pair.Key);
                    sentences.Add(pair.Value);
                }
                return;
            }

            StringBuilder sentence = new StringBuilder();
            for (int i = 0; i < lyrics.Length; i++)
            {
                char c = lyrics[i];
                if (c == '\r' || c == '\n')
                {
                    AddSentence(sentence);
                }
                else if (".!?。！？".IndexOf(c) >= 0)
                {
                    sentence.Append(c);
                    // A dot inside "3.5" or "U.S" does not end the sentence.
                    if (c == '.' && i + 1 < lyrics.Length && char.IsLetterOrDigit(lyrics[i + 1]))
                    {
                        continue;
                    }
                    // Keeps "...", "?!" and closing quotes with the sentence they end.
                    while (i + 1 < lyrics.Length && ".!?。！？\"'”’)）".IndexOf(lyrics[i + 1]) >= 0)
                    {
                        i++;
                        sentence.Append(lyrics[i]);
                    }
                    AddSentence(sentence);
                }
                else
                {
                    sentence.Append(c);
                }
            }
            AddSentence(sentence);
        }

        void AddSentence(StringBuilder sentence)
        {
            string text = sentence.ToString().Trim();
            if (text.Length > 0)
            {
                sentences.Add(text);
            }
            sentence.Length = 0;
        }

        /// <summary>
        /// Rebuilds Text from the shown sentences, one a line, colours the focused one and
        /// scrolls to it.
        /// </summary>
        void Redraw()
        {
            int count = 0;
            if (lyricsVisible)
            {
                count = sentenceBySentence ? focusSentenceIndex + 1 : sentences.Count;
            }

            offsets.Clear();
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    text.Append('\n');
                }
                offsets.Add(text.Length);
                text.Append(sentences[i]);
            }

            Text = text.ToString();
            // New text can keep the old first character's colour, so everything is reset first.
            SelectAll();
            SelectionColor = ForeColor;

            int caret = 0;
            if (focusSentenceIndex >= 0 && focusSentenceIndex < count)
            {
                caret = offsets[focusSentenceIndex];
                Select(caret, sentences[focusSentenceIndex].Length);
                SelectionColor = focusColor;
            }
            Select(caret, 0);
            ScrollToCaret();
        }
    }
}
