/*
 * Holds the user's preferences as public fields meant for XML serialization, with the constructor
 * filling in the defaults defined next to it. Values that serialize awkwardly are stored in plain
 * form: colors as ARGB integers, the font as family name, size and style, and the password only in
 * encrypted form. The XmlIgnore properties convert between those stored fields and the Color, Font
 * and string values the rest of the program uses. The enums define the playing, display,
 * translation and right-panel modes.
 */
using System;
using System.Drawing;
using Prilevo.Util.Encrypt;
using System.Xml.Serialization;

namespace Prilevo.English.Listening.Client
{
    public class Settings    
    {
        #region Constructor

        public Settings()
        {
            // Colors are kept as ToArgb integers, and the matching properties rebuild them with
            // Color.FromArgb.
            TextBackColorRGB = DefaultTextBackColor.ToArgb();
            TextForeColorRGB = DefaultTextForeColor.ToArgb();
            TextFocusColorRGB = DefaultTextFocusColor.ToArgb();
            TextFontFamily = DefaultTextFont.FontFamily.Name;
            TextFontSize = DefaultTextFont.Size;
            TextFontStyle = DefaultTextFont.Style;
            // Fields left unset here, such as AutoLogin, UserId, TranslationMode, Maximized and
            // LeftPanelWidth, keep their type defaults: false, zero and TranslationMode.None.
            UserName = string.Empty;
            EncryptedPassword = string.Empty;
            PageSize = DefaultPageSize;
            PlayingMode = DefaultPlayingMode;
            TextDisplayMode = DefaultTextDisplayMode;
            WindowSize = new Size(800, 600);
            DownloadDirectory = DefaultDownloadDirectory;
            PlayVolume = 100;
        }

        #endregion

        public static readonly Color DefaultTextBackColor = Color.FromArgb(59, 80, 101);
        public static readonly Color DefaultTextForeColor = Color.White;
        public static readonly Color DefaultTextFocusColor = Color.FromArgb(8, 196, 255);
        public static readonly Font DefaultTextFont = new Font(FontFamily.GenericSansSerif, 12);
        public static readonly int DefaultPageSize = 50;
        public static readonly PlayingMode DefaultPlayingMode = PlayingMode.Continue;
        public static readonly TextDisplayMode DefaultTextDisplayMode = TextDisplayMode.SentenceBySentence;
        /// <summary>
        /// Unlike the other defaults this one is not readonly; it is built from the user's Personal
        /// folder with a fixed subfolder name appended.
        /// </summary>
        public static string DefaultDownloadDirectory = string.Format("{0}\\My Listening Downloads",
            Environment.GetFolderPath(Environment.SpecialFolder.Personal));

        #region Serialized Data

        public int TextBackColorRGB;
        public int TextForeColorRGB;
        public int TextFocusColorRGB;
        public string TextFontFamily;
        public float TextFontSize;
        public FontStyle TextFontStyle;

        public bool AutoLogin;
        public int UserId;
        public string UserName;
        public string EncryptedPassword;

        public int PageSize;
        public PlayingMode PlayingMode;
        public TextDisplayMode TextDisplayMode;
        public TranslationMode TranslationMode;
        public bool Maximized;
        public Size WindowSize;
        public int LeftPanelWidth;
        public string DownloadDirectory;

        /// <summary>
        /// Volume is unsigned, and the constructor sets it to 100.
        /// </summary>
        public uint PlayVolume;

        #endregion

        #region Runtime Data

        [XmlIgnore]
        public Color TextBackColor
        {
            get
            {
                return Color.FromArgb(TextBackColorRGB);
            }
            set
            {
                TextBackColorRGB = value.ToArgb();
            }
        }

        [XmlIgnore]
        public Color TextForeColor
        {
            get
            {
                return Color.FromArgb(TextForeColorRGB);
            }
            set
            {
                TextForeColorRGB = value.ToArgb();
            }
        }

        [XmlIgnore]
        public Color TextFocusColor
        {
            get
            {
                return Color.FromArgb(TextFocusColorRGB);
            }
            set
            {
                TextFocusColorRGB = value.ToArgb();
            }
        }

        /// <summary>
        /// Get Password or set Password
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get
            {
                // Decrypts on every read and encrypts on every write with the same key, so only
                // EncryptedPassword is ever serialized.
                return TripleDESEncrypt.Decrypt(EncryptedPassword, "PASSWORD_KEY_PLACEHOLDER");
            }
            set
            {
                EncryptedPassword = TripleDESEncrypt.Encrypt(value, "PASSWORD_KEY_PLACEHOLDER");
            }
        }

        [XmlIgnore]
        public Font TextFont
        {
            get
            {
                // Returns a new Font on each read, which the caller owns and should dispose; the
                // setter stores only family name, size and style, so other font attributes are
                // lost.
                return new Font(TextFontFamily, TextFontSize, TextFontStyle);
            }
            set
            {
                TextFontFamily = value.FontFamily.Name;
                TextFontSize = value.Size;
                TextFontStyle = value.Style;
            }
        }

        #endregion
    }

    public enum PlayingMode
    {
        Continue,
        SentenceBySentence
    }

    public enum PlayingStatus
    {
        Stop,
        Play,
        Pause
    }

    /// <summary>
    /// Names the content shown in the right panel; the history panel sets it to Playing before
    /// starting playback.
    /// </summary>
    internal enum RightPanelMode
    {
        None,
        Playing,
        Download,
        History,
        Resource
    }

    public enum TranslationMode
    {
        None,
        Word,
        Sentence
    }

    public enum TextDisplayMode
    {
        FullText,
        SentenceBySentence
    }
}
