// Replacement for the Khendys.Controls ExRichTextBox library: a RichTextBox that
// inserts images at the caret and takes its text and highlight colours as RtfColor
// values. Mono's RichTextBox reads RTF pictures but does not draw them, so an image,
// scaled to the line's height, takes the room of spaces in the text and is drawn over
// that room after each paint.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Khendys.Controls
{
    public enum RtfColor
    {
        Black,
        White
    }

    public class ExRichTextBox : RichTextBox
    {
        private RtfColor rtfHighlight = RtfColor.White;
        private RtfColor rtfText = RtfColor.Black;
        private List<int> intImageAt = new List<int>();
        private List<Image> imgImages = new List<Image>();

        public RtfColor HiglightColor
        {
            get
            {
                return rtfHighlight;
            }
            set
            {
                rtfHighlight = value;
                BackColor = Color.FromName(value.ToString());
            }
        }

        public RtfColor TextColor
        {
            get
            {
                return rtfText;
            }
            set
            {
                rtfText = value;
                ForeColor = Color.FromName(value.ToString());
            }
        }

        public void InsertImage(Image image)
        {
            if (!IsHandleCreated)
            {
                CreateHandle();
            }
            int intStart = SelectionStart;
            SelectedText = " ";
            int intSpace = Math.Max(1, GetPositionFromCharIndex(intStart + 1).X - GetPositionFromCharIndex(intStart).X);
            int intHeight = Math.Min(image.Height, (SelectionFont ?? Font).Height);
            int intWidth = image.Width * intHeight / image.Height;
            SelectedText = new string(' ', (intWidth + intSpace - 1) / intSpace - 1);
            intImageAt.Add(intStart);
            imgImages.Add(new Bitmap(image, intWidth, intHeight));
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && imgImages.Count > 0) // WM_PAINT
            {
                using (Graphics g = CreateGraphics())
                {
                    for (int i = 0; i < imgImages.Count; i++)
                    {
                        g.DrawImage(imgImages[i], GetPositionFromCharIndex(intImageAt[i]));
                    }
                }
            }
        }
    }
}
