// Stand-in for the Vlc.DotNet video renderer: a plain control that keeps the address it is told
// to play and shows it as its text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vlc.DotNet.Forms
{
    public class VlcControl : Control
    {
        public void Play(Uri uri)
        {
            Text = uri.ToString();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }
}
