/*
 * Draws a thin track and a thumb placed in proportion to Value out of Maximum. While a left-button
 * drag lasts, mouse positions become values. Value and Maximum clamp each other, so Value stays
 * within 0..Maximum and Maximum stays at least 1. Enabled, hover and dragging choose which thumb
 * bitmap is drawn, and a plain rectangle is drawn when the chosen bitmap is missing. Only the
 * normal bitmap's width sets where values map to pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Prilevo.Windows.UI.Skin
{
    /// <summary>
    /// Horizontal slider with a skin thumb. Clicking or dragging with the left button moves Value
    /// to the mouse; Value is already set when the MouseDown, MouseUp and MouseClick events fire.
    /// </summary>
    public class SkinSlider : Control
    {
        // Thumb width used when there is no thumb bitmap.
        private const int DefaultThumbWidth = 6;

        private int value;
        /// <summary>
        /// Kept at 1 or more by the Maximum setter, so the division in OnPaint never divides by
        /// zero.
        /// </summary>
        private int maximum = 100;
        private Bitmap thumbNormalBitmap;
        private Bitmap thumbHighlightBitmap;
        private Bitmap thumbDisabledBitmap;
        private bool hover;
        /// <summary>
        /// True from a left press until the left release or any Enabled change; while it is true,
        /// every mouse move sets Value.
        /// </summary>
        private bool dragging;

        public event EventHandler ValueChanged;

        public SkinSlider()
        {
            // UserPaint and AllPaintingInWmPaint send all drawing through OnPaintBackground and
            // OnPaint, and double buffering avoids flicker while dragging.
            // SupportsTransparentBackColor must be set before BackColor can be Transparent.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public int Value
        {
            get { return value; }
            set
            {
                // The value is clamped before the compare, so ValueChanged fires only on a real
                // change; with Maximum 100, setting 150 stores 100, and setting 150 again does
                // nothing.
                int newValue = Math.Max(0, Math.Min(maximum, value));
                if (newValue != this.value)
                {
                    this.value = newValue;
                    Invalidate();
                    // The new value is stored and the repaint queued before handlers run.
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                // Zero or a negative Maximum becomes 1.
                maximum = Math.Max(1, value);
                // Re-clamps the current value to the new range.
                Value = this.value;
                Invalidate();
            }
        }

        public Bitmap ThumbNormalBitmap
        {
            get { return thumbNormalBitmap; }
            set
            {
                thumbNormalBitmap = value;
                Invalidate();
            }
        }

        public Bitmap ThumbHighlightBitmap
        {
            get { return thumbHighlightBitmap; }
            set
            {
                thumbHighlightBitmap = value;
                Invalidate();
            }
        }

        public Bitmap ThumbDisabledBitmap
        {
            get { return thumbDisabledBitmap; }
            set
            {
                thumbDisabledBitmap = value;
                Invalidate();
            }
        }

        public Point InitialLocation { get; set; }

        public Size InitialSize { get; set; }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        private int ThumbWidth
        {
            // Only the normal bitmap decides this width, even when the highlight or disabled
            // bitmap is drawn.
            get { return thumbNormalBitmap != null ? thumbNormalBitmap.Width : DefaultThumbWidth; }
        }

        /// <summary>
        /// Maps a mouse x to a value: the thumb's centre follows the mouse. With a 445-wide
        /// slider, a 6-wide thumb and Maximum 100, x = 222 gives (222 - 3) * 100 / 439 = 49.
        /// </summary>
        private int ValueAt(int x)
        {
            int range = Width - ThumbWidth;
            // A control no wider than the thumb has no travel, so every mouse position maps to 0.
            if (range <= 0)
            {
                return 0;
            }
            // The result can fall outside 0..Maximum when the mouse is past either end; the Value
            // setter clamps it.
            return (int)Math.Round((double)(x - ThumbWidth / 2) * maximum / range);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Enabled)
            {
                dragging = true;
                // A press anywhere on the track jumps the thumb to the mouse, not only a press on
                // the thumb.
                Value = ValueAt(e.X);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                Value = ValueAt(e.X);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing a different button leaves the drag in progress.
            if (dragging && e.Button == MouseButtons.Left)
            {
                Value = ValueAt(e.X);
                dragging = false;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Disabling the control ends a drag, so mouse moves after it is enabled again do not
            // change Value.
            dragging = false;
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The panel's bitmap shows through; without one the ordinary background is drawn.
            if (!SkinPanel.PaintParentSkin(this, e.Graphics))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int thumbWidth = ThumbWidth;
            // The thumb's left edge in pixels, using integer division: width 445, thumb 6, Value
            // 49 and Maximum 100 give 439 * 49 / 100 = 215.
            int x = (Width - thumbWidth) * value / maximum;

            // Thin track through the middle, lighter up to the thumb.
            int trackY = Height / 2 - 1;
            using (Brush track = new SolidBrush(Color.FromArgb(96, 96, 96)))
            {
                g.FillRectangle(track, 0, trackY, Width, 2);
            }
            using (Brush done = new SolidBrush(Enabled ? Color.FromArgb(8, 196, 255) : Color.FromArgb(140, 140, 140)))
            {
                // The coloured part of the track ends at the thumb's centre.
                g.FillRectangle(done, 0, trackY, x + thumbWidth / 2, 2);
            }

            Bitmap thumb = thumbNormalBitmap;
            // The disabled state wins over hover; when the matching bitmap is missing, the normal
            // one is kept.
            if (!Enabled && thumbDisabledBitmap != null)
            {
                thumb = thumbDisabledBitmap;
            }
            else if (Enabled && (hover || dragging) && thumbHighlightBitmap != null)
            {
                thumb = thumbHighlightBitmap;
            }

            if (thumb != null)
            {
                // The thumb is centred vertically by its own height and drawn at its natural size.
                g.DrawImage(thumb, new Rectangle(x, (Height - thumb.Height) / 2, thumb.Width, thumb.Height));
            }
            else
            {
                // Without any bitmap, the colour of the plain thumb shows the state: white for
                // hover or drag, gainsboro for normal, and gray for disabled.
                Color color = Enabled ? (hover || dragging ? Color.White : Color.Gainsboro) : Color.Gray;
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, x, 0, thumbWidth, Height);
                }
            }
            base.OnPaint(e);
        }
    }
}
