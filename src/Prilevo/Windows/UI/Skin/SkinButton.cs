using System;
using System.Drawing;
using System.Windows.Forms;

namespace Prilevo.Windows.UI.Skin
{
    /// <summary>
    /// Button drawn from its parent SkinPanel's bitmaps. InitialLocation/InitialSize give its
    /// rectangle in those bitmaps. Normally the panel shows through; under the mouse or while
    /// pressed the rectangle of the highlight bitmap is drawn, when disabled that of the disabled
    /// bitmap.
    /// </summary>
    public class SkinButton : Button
    {
        private Point initialLocation;
        private bool hover;
        private bool pressed;

        public SkinButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor, true);
            FlatAppearance.BorderSize = 0;
            // A click leaves the focus where it was, so the Space shortcut never also clicks the
            // last clicked button (Mono clicks a focused button on Space's key-up).
            SetStyle(ControlStyles.Selectable, false);
        }

        public Point InitialLocation
        {
            get { return initialLocation; }
            set
            {
                initialLocation = value;
                RememberParentWidth();
            }
        }

        public Size InitialSize { get; set; }

        /// <summary>
        /// Parent's width when the button got its InitialLocation while on the parent, or was put
        /// on the parent with one. SkinPanel keeps buttons right of its cut this far from its edge.
        /// </summary>
        internal int DesignParentWidth { get; private set; }

        private void RememberParentWidth()
        {
            if (Parent != null && initialLocation != Point.Empty)
            {
                DesignParentWidth = Parent.Width;
                Parent.PerformLayout();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            RememberParentWidth();
            base.OnParentChanged(e);
        }

        // No focus rectangle is ever drawn.
        protected override bool ShowFocusCues
        {
            get { return false; }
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
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                pressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!Enabled)
            {
                hover = false;
                pressed = false;
            }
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
            // ButtonBase.OnPaint is skipped on purpose: it would draw the flat border and focus.
            SkinPanel panel = Parent as SkinPanel;
            if (panel != null)
            {
                if (!Enabled)
                {
                    DrawRegion(e.Graphics, panel.DisableBackgroundBitmap);
                }
                else if (hover || pressed)
                {
                    DrawRegion(e.Graphics, panel.HighlightBackgroundBitmap);
                }
            }

            if (!String.IsNullOrEmpty(Text))
            {
                Color color = Enabled ? ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, color, TextFlags(TextAlign));
            }
        }

        /// <summary>
        /// Draws the InitialLocation/InitialSize rectangle of bitmap, only the part inside the
        /// bitmap, at the same place in the button.
        /// </summary>
        private void DrawRegion(Graphics g, Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return;
            }
            Size size = InitialSize.IsEmpty ? Size : InitialSize;
            Rectangle src = new Rectangle(InitialLocation, size);
            src.Intersect(new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            if (src.Width <= 0 || src.Height <= 0)
            {
                return;
            }
            Rectangle dest = new Rectangle(src.X - InitialLocation.X, src.Y - InitialLocation.Y, src.Width, src.Height);
            // Not DrawImage: under Mono that can stop all drawing in this double-buffered button.
            SkinPanel.DrawPart(g, bitmap, src, dest);
        }

        private static TextFormatFlags TextFlags(ContentAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Top;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
                default:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
            }
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Left;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
                default:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
            }
            return flags;
        }
    }
}
