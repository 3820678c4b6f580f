/*
 * Paints menu and toolbar item backgrounds with the colors from ColorTable, square corners, and a
 * two-band vertical gradient over hovered items. Each background override lets the base class draw
 * first and then calls RenderHighlight on top, passing whether the item sits on a toolbar.
 * RenderHighlight reads its band colors from a new ColorTable on every paint and disposes both
 * brushes once it has filled them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class Renderer : ToolStripProfessionalRenderer
    {
        public Renderer()
            : base(new ColorTable())
        {
            // Turns off the rounded corners the professional renderer otherwise draws on toolbars.
            RoundedEdges = false;
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderMenuItemBackground(e);
            RenderHighlight(e, false);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
            RenderHighlight(e, true);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderSplitButtonBackground(e);
            RenderHighlight(e, true);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderDropDownButtonBackground(e);
            RenderHighlight(e, true);
        }

        /// <summary>
        /// Splits the item's content rectangle into an upper selected band and a lower pressed
        /// band, while unselected items get no bands.
        /// </summary>
        static void RenderHighlight(ToolStripItemRenderEventArgs e, bool isOnToolBar)
        {
            if (e.Item.Selected)
            {
                Rectangle selectedRectangle = new Rectangle();
                Rectangle pressedRectangle = new Rectangle();
                // Drop-down entries split the height exactly in half with a one-pixel left inset,
                // so a height of 21 gives two bands of 10 starting at Y and Y+10.
                if (e.Item.IsOnDropDown)
                {
                    selectedRectangle = new Rectangle(e.Item.ContentRectangle.X + 1, e.Item.ContentRectangle.Y, e.Item.ContentRectangle.Width - 1, e.Item.ContentRectangle.Height / 2);
                    pressedRectangle = new Rectangle(e.Item.ContentRectangle.X + 1, e.Item.ContentRectangle.Y + e.Item.ContentRectangle.Height / 2, e.Item.ContentRectangle.Width - 1, e.Item.ContentRectangle.Height / 2);
                }
                else
                {
                    // Pressed top-level items keep only the base pressed look.
                    if (e.Item.Pressed)
                    {
                        return;
                    }

                    // Top-level bands round the half up and start one pixel higher, so a height of
                    // 21 gives bands of 11 at Y-1 and Y+10. Toolbar buttons widen by one pixel on
                    // each side, and menu-bar items shrink by three.
                    if (isOnToolBar)
                    {
                        selectedRectangle = new Rectangle(e.Item.ContentRectangle.X - 1, e.Item.ContentRectangle.Y - 1, e.Item.ContentRectangle.Width + 2, (e.Item.ContentRectangle.Height + 1) / 2);
                        pressedRectangle = new Rectangle(e.Item.ContentRectangle.X - 1, e.Item.ContentRectangle.Y - 1 + (e.Item.ContentRectangle.Height + 1) / 2, e.Item.ContentRectangle.Width + 2, (e.Item.ContentRectangle.Height + 1) / 2);
                    }
                    else
                    {
                        selectedRectangle = new Rectangle(e.Item.ContentRectangle.X + 3, e.Item.ContentRectangle.Y - 1, e.Item.ContentRectangle.Width - 6, (e.Item.ContentRectangle.Height + 1) / 2);
                        pressedRectangle = new Rectangle(e.Item.ContentRectangle.X + 3, e.Item.ContentRectangle.Y - 1 + (e.Item.ContentRectangle.Height + 1) / 2, e.Item.ContentRectangle.Width - 6, (e.Item.ContentRectangle.Height + 1) / 2);
                    }
                }

                ColorTable colorTable = new ColorTable();
                // The top band fades from selectedEnd to selectedBegin, and the bottom band fades
                // from pressedEnd to selectedEnd.
                LinearGradientBrush selectedBrush = new LinearGradientBrush(selectedRectangle, colorTable.selectedEnd, colorTable.selectedBegin, LinearGradientMode.Vertical);
                LinearGradientBrush pressedBrush = new LinearGradientBrush(pressedRectangle, colorTable.pressedEnd, colorTable.selectedEnd, LinearGradientMode.Vertical);

                e.Graphics.FillRectangle(selectedBrush, selectedRectangle);
                e.Graphics.FillRectangle(pressedBrush, pressedRectangle);
                selectedBrush.Dispose();
                pressedBrush.Dispose();
            }
        }
    }
}
