using System;
using System.Drawing;
using System.Windows.Forms;

namespace Scalper
{
    /// <summary>
    /// TextBox that keeps its ForeColor, BackColor and Font while disabled. A plain disabled
    /// TextBox paints its text grey, so the colour of the position and result boxes would not
    /// show.
    /// </summary>
    public class AdvanceTextBox : TextBox
    {
        protected override void OnEnabledChanged(EventArgs e)
        {
            SetStyle(ControlStyles.UserPaint, !Enabled);
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix;
            if (TextAlign == HorizontalAlignment.Right)
                flags |= TextFormatFlags.Right;
            else if (TextAlign == HorizontalAlignment.Center)
                flags |= TextFormatFlags.HorizontalCenter;
            using (Brush brush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, flags);
        }
    }
}
