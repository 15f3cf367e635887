/*
 * Maps the PenType and BrushType enums to new GDI+ pens and brushes. Each call creates a new
 * object, so the caller owns it and must dispose it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawTools
{
    /// <summary>
    /// 对象保存的画笔类型及其画笔
    /// </summary>
    public class DrawingPens
    {
        public enum PenType
        {
            NoPen,
            Black,
            Red,
            Blue,
            Dashed
        }

        public static Pen SetCurrentPen(PenType type)
        {
            // NoPen still returns a pen, a fully transparent one, while Black and any undefined
            // value fall to the default 1-wide black pen.
            switch (type)
            {
                case PenType.Red: return new Pen(Color.Red, 1);
                case PenType.Blue: return new Pen(Color.Blue, 1);
                case PenType.Dashed: return new Pen(Color.Black, 1) { DashStyle = DashStyle.Dash };
                case PenType.NoPen: return new Pen(Color.Transparent, 1);
                default: return new Pen(Color.Black, 1);
            }
        }
    }

    /// <summary>
    /// 对象保存的填充类型及其画刷
    /// </summary>
    public class FillBrushes
    {
        public enum BrushType
        {
            NoBrush,
            Black,
            White,
            Gray
        }

        public static Brush SetCurrentBrush(BrushType type)
        {
            // NoBrush returns null, so callers must check for null before filling. Black and any
            // undefined value give a black brush.
            switch (type)
            {
                case BrushType.White: return new SolidBrush(Color.White);
                case BrushType.Gray: return new SolidBrush(Color.Gray);
                case BrushType.NoBrush: return null;
                default: return new SolidBrush(Color.Black);
            }
        }
    }
}
