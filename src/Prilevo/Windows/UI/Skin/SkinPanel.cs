using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Prilevo.Windows.UI.Skin
{
    /// <summary>
    /// Panel painted with a skin bitmap. With SkinResizable the bitmap is cut at
    /// XResizePosition/YResizePosition: the part before the cut keeps its place, the part from
    /// the cut on is anchored to the right/bottom edge and the column/row at the cut fills the gap.
    /// A position outside the bitmap means no cut in that direction, and the bitmap is stretched.
    /// </summary>
    public class SkinPanel : Panel
    {
        private Bitmap normalBackgroundBitmap;
        private Bitmap highlightBackgroundBitmap;
        private Bitmap disableBackgroundBitmap;
        private Bitmap selectedBackgroundBitmap;
        private bool skinResizable;
        private int xResizePosition;
        private int yResizePosition;

        public SkinPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw, true);
        }

        public Bitmap NormalBackgroundBitmap
        {
            get { return normalBackgroundBitmap; }
            set
            {
                normalBackgroundBitmap = value;
                PerformLayout();
                Invalidate(true);
            }
        }

        public Bitmap HighlightBackgroundBitmap
        {
            get { return highlightBackgroundBitmap; }
            set
            {
                highlightBackgroundBitmap = value;
                Invalidate(true);
            }
        }

        public Bitmap DisableBackgroundBitmap
        {
            get { return disableBackgroundBitmap; }
            set
            {
                disableBackgroundBitmap = value;
                Invalidate(true);
            }
        }

        public Bitmap SelectedBackgroundBitmap
        {
            get { return selectedBackgroundBitmap; }
            set
            {
                selectedBackgroundBitmap = value;
                Invalidate(true);
            }
        }

        public bool SkinResizable
        {
            get { return skinResizable; }
            set
            {
                skinResizable = value;
                PerformLayout();
                Invalidate(true);
            }
        }

        public int XResizePosition
        {
            get { return xResizePosition; }
            set
            {
                xResizePosition = value;
                PerformLayout();
                Invalidate(true);
            }
        }

        public int YResizePosition
        {
            get { return yResizePosition; }
            set
            {
                yResizePosition = value;
                Invalidate(true);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The skin covers the whole panel, so BackColor and the designer's BackgroundImage are
            // only drawn without one. Transparent children (labels, and under Mono every button a
            // second time) paint their background through this method too. Under Mono the
            // BackgroundImage, a 24 bpp bitmap, drawn by DrawImage into such a double-buffered
            // child stops all further drawing there, leaving a box of BackColor with no text.
            if (!PaintSkin(e.Graphics, Point.Empty))
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate(true);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Buttons right of the cut keep their distance to the right edge of the design
            // width: the panel's width when the button was placed (the designer sets the panel's
            // Size first) if the button lies within it, else the bitmap's width. With the main
            // caption (600 wide in the designer, close button at 565) widened to 794, the close
            // button goes to 794 - (600 - 565) = 759. A panel narrower than its design width
            // leaves the buttons at their design places, so they never slide over the controls
            // left of them.
            if (skinResizable && xResizePosition > 0)
            {
                foreach (Control control in Controls)
                {
                    SkinButton button = control as SkinButton;
                    if (button != null && button.InitialLocation.X > xResizePosition)
                    {
                        int right = button.InitialLocation.X + button.InitialSize.Width;
                        int designWidth = 0;
                        if (button.DesignParentWidth >= right)
                        {
                            designWidth = button.DesignParentWidth;
                        }
                        else if (normalBackgroundBitmap != null && normalBackgroundBitmap.Width >= right)
                        {
                            designWidth = normalBackgroundBitmap.Width;
                        }
                        if (designWidth > 0)
                        {
                            int x = Math.Max(button.InitialLocation.X, Width - (designWidth - button.InitialLocation.X));
                            if (button.Left != x)
                            {
                                button.Left = x;
                            }
                        }
                    }
                }
            }
            base.OnLayout(levent);
        }

        /// <summary>
        /// Draws the current background (disabled bitmap when disabled and set, else normal) with
        /// the panel's origin at offset. Child controls call it to show the panel through them.
        /// </summary>
        internal bool PaintSkin(Graphics g, Point offset)
        {
            Bitmap bitmap = normalBackgroundBitmap;
            if (!Enabled && disableBackgroundBitmap != null)
            {
                bitmap = disableBackgroundBitmap;
            }
            return PaintSkin(g, bitmap, new Rectangle(offset, Size));
        }

        /// <summary>
        /// Draws the skin of the child's parent SkinPanel behind the child. Returns false when the
        /// parent is no SkinPanel or has nothing to draw.
        /// </summary>
        internal static bool PaintParentSkin(Control child, Graphics g)
        {
            SkinPanel panel = child.Parent as SkinPanel;
            return panel != null && panel.PaintSkin(g, new Point(-child.Left, -child.Top));
        }

        /// <summary>
        /// Draws bitmap cut and stretched to bounds. Returns false when there was nothing to draw.
        /// </summary>
        internal bool PaintSkin(Graphics g, Bitmap bitmap, Rectangle bounds)
        {
            if (bitmap == null || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return false;
            }

            int[] xs = Segments(bitmap.Width, bounds.Width, skinResizable ? xResizePosition : 0);
            int[] ys = Segments(bitmap.Height, bounds.Height, skinResizable ? yResizePosition : 0);

            InterpolationMode oldInterpolation = g.InterpolationMode;
            PixelOffsetMode oldPixelOffset = g.PixelOffsetMode;
            // Nearest neighbour keeps stretched single columns from fading at their edges.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            for (int i = 0; i < xs.Length; i += 4)
            {
                for (int j = 0; j < ys.Length; j += 4)
                {
                    Rectangle dest = new Rectangle(bounds.X + xs[i + 2], bounds.Y + ys[j + 2], xs[i + 3], ys[j + 3]);
                    Rectangle src = new Rectangle(xs[i], ys[j], xs[i + 1], ys[j + 1]);
                    if (dest.Width > 0 && dest.Height > 0 && src.Width > 0 && src.Height > 0)
                    {
                        DrawPart(g, bitmap, src, dest);
                    }
                }
            }
            g.InterpolationMode = oldInterpolation;
            g.PixelOffsetMode = oldPixelOffset;
            return true;
        }

        /// <summary>
        /// Draws src of bitmap into dest, always with a texture brush scaled to dest: libgdiplus
        /// (Mono) draws nothing for DrawImage scaled in only one direction, and DrawImage of a
        /// 24 bpp bitmap into a double-buffered control (SkinButton, Label) can stop all drawing
        /// after it.
        /// </summary>
        internal static void DrawPart(Graphics g, Bitmap bitmap, Rectangle src, Rectangle dest)
        {
            using (TextureBrush brush = new TextureBrush(bitmap, WrapMode.TileFlipXY, src))
            {
                brush.TranslateTransform(dest.X, dest.Y);
                brush.ScaleTransform((float)dest.Width / src.Width, (float)dest.Height / src.Height);
                g.FillRectangle(brush, dest);
            }
        }

        /// <summary>
        /// Splits one direction into (source start, source length, target start, target length)
        /// groups. Without a cut inside the bitmap the whole bitmap is stretched to the size.
        /// </summary>
        private static int[] Segments(int bitmapSize, int size, int cut)
        {
            if (cut <= 0 || cut >= bitmapSize)
            {
                return new int[] { 0, bitmapSize, 0, size };
            }

            int tail = bitmapSize - cut;
            int gap = size - bitmapSize;
            if (gap <= 0)
            {
                // Narrower than the bitmap: the head is cut short and the tail still ends at the edge.
                int head = Math.Max(0, Math.Min(cut, size - tail));
                return new int[] { 0, head, 0, head, cut, tail, size - tail, tail };
            }
            return new int[] { 0, cut, 0, cut, cut, 1, cut, gap, cut, tail, size - tail, tail };
        }
    }
}
