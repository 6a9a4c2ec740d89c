/*
 * Draws a string at a rectangle's top-left corner. If the text is too wide for the rectangle, it
 * is cut to the longest prefix plus ".." that fits. " *" is appended when the text is flagged as
 * changed.
 */
using System.Drawing;

namespace JsControlLibrary
{
    public static class DrawUtil
    {
        public static void DrawStringWithAdjust(this Graphics g, string text, Font font, Brush brush, Rectangle rect, bool isChanged)
        {
            var drawText = text;
            var width = rect.Width;
            if (isChanged)
            {
                // Keeps 12 pixels free for the " *" marker, so the shortened text leaves room for
                // it.
                width = width - 12;
            }

            // 指定領域を超える場合
            if (width < g.MeasureString(drawText, font).Width)
            {
                // Grows the prefix one character at a time and keeps the last one that fits. If
                // even one character plus ".." is too wide, the full text is drawn unchanged.
                for (int i = 1; i < text.Length; i++)
                {
                    var s = text.Substring(0, i) + "..";     // 省略記号をサフィックス

                    if (width < g.MeasureString(s, font).Width)
                        break;

                    drawText = s;
                }
            }
            g.DrawString(drawText + (isChanged ? " *" : ""), font, brush, rect.X, rect.Y);
        }
    }
}
