/*
 * Keeps an axis-aligned rectangle whose stored width and height may become negative while a handle
 * is dragged, and implements the DrawObject operations for it. Drawing, hit testing and
 * intersection all work on GetNormalizedRectangle, so a negative size never reaches GDI+, while
 * Normalize writes the normalized form back into the field. When printing, ToPaper first maps the
 * rectangle into paper coordinates for a turned label, and the edges are then scaled and rounded
 * to whole points. Move and MoveHandleTo do nothing when Locked and otherwise set Dirty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;

namespace DrawTools
{
    /// <summary>
    /// 矩形对象：边框用 DrawPen（无则用 Color/PenWidth），Filled 时用 DrawBrush（无则用 FillColor）填充
    /// </summary>
    public class DrawRectangle : DrawObject
    {
        /// <summary>
        /// Key prefix; SaveToStream appends the order number and object index, e.g. Rect2-5.
        /// </summary>
        private const string entryRectangle = "Rect";
        private RectangleF rectangle;

        public DrawRectangle() : this(0, 0, 1, 1)
        {
        }

        public DrawRectangle(int x, int y, int width, int height)
        {
            rectangle = new RectangleF(x, y, width, height);
            // New rectangles take LastUsedColor as the border colour before Initialize runs.
            Color = LastUsedColor;
            Initialize();
        }

        /// <summary>
        /// Exposes the raw stored rectangle, which may still have a negative width or height.
        /// </summary>
        public override RectangleF Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        public override DrawObject Clone()
        {
            DrawRectangle copy = new DrawRectangle();
            // RectangleF is a struct, so this assignment copies it and the offsets below leave the
            // original unchanged.
            copy.rectangle = rectangle;
            // 副本偏移 5，避免与原对象重叠
            copy.rectangle.X += 5;
            copy.rectangle.Y += 5;
            copy.Filled = Filled;
            copy.Rotation = Rotation;
            copy.direct = direct;
            FillDrawObjectFields(copy);
            return copy;
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            RectangleF r = GetNormalizedRectangle(rectangle);
            float pageScale = g.PageScale;
            // Uses a clone of DrawPen, or a new pen, so print scaling and the Dispose at the end
            // leave DrawPen itself untouched.
            Pen pen = DrawPen != null ? (Pen)DrawPen.Clone() : new Pen(Color, PenWidth);
            // 打印时按页面比例换算并取整到整点，PageScale 暂设为 1；标签转向（direct）时先换到纸面坐标
            if (IsPrint.Printing)
            {
                if (!Isprint)
                {
                    pen.Dispose();
                    return;
                }
                if (direct > 0)
                {
                    r = ToPaper(r);
                }
                // Rounding the four edges, rather than the location and size, keeps both sides on
                // whole points. For example, left 10.4 and right 20.6 at scale 1 give 10 and 21, a
                // width of 11.
                r = RectangleF.FromLTRB(Round(r.Left * pageScale), Round(r.Top * pageScale), Round(r.Right * pageScale), Round(r.Bottom * pageScale));
                pen.Width = Round(pen.Width * pageScale);
                g.PageScale = 1;
            }
            // The fill is drawn before the border so the border stays on top. DrawBrush is used as
            // it is and not disposed; only the temporary SolidBrush is disposed.
            if (Filled)
            {
                if (DrawBrush != null)
                {
                    g.FillRectangle(DrawBrush, r);
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(FillColor))
                    {
                        g.FillRectangle(brush, r);
                    }
                }
            }
            g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            g.PageScale = pageScale;
            pen.Dispose();
        }

        private static float Round(float v)
        {
            return (float)Math.Round(v, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 与 DrawZhixian 相同的转向映射：90 时 (x, y) → (y, h - x)，180 时 → (w - x, h - y)，其它 → (w - y, x)
        /// </summary>
        private RectangleF ToPaper(RectangleF r)
        {
            float w = DrawAreaWH[0];
            float h = DrawAreaWH[1];
            // Only two opposite corners are mapped; rotation changes which corner is top-left, so
            // the result is normalized. For example, with 400 x 300, direct 90 and (10, 20, 30,
            // 40), the corners go to (20, 290) and (60, 260), giving (20, 260, 40, 30).
            PointF[] p = { r.Location, new PointF(r.Right, r.Bottom) };
            using (Matrix m = new Matrix())
            {
                m.Translate(direct == 90 ? 0 : w, direct == 90 || direct == 180 ? h : 0);
                m.Rotate(-direct);
                m.TransformPoints(p);
            }
            return GetNormalizedRectangle(new RectangleF(p[0].X, p[0].Y, p[1].X - p[0].X, p[1].Y - p[0].Y));
        }

        public override int HandleCount
        {
            get { return 8; }
        }

        public override int HitTest(Point point)
        {
            if (Selected)
            {
                // Handles are tested only while selected, through GetHandleRectangle for each of
                // the 8. Returns the handle number, 0 inside the body or -1 outside.
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            return PointInObject(point) ? 0 : -1;
        }

        protected override bool PointInObject(Point point)
        {
            return GetNormalizedRectangle(rectangle).Contains(point);
        }

        public override bool IntersectsWith(RectangleF r)
        {
            return GetNormalizedRectangle(rectangle).IntersectsWith(r);
        }

        public override RectangleF getPoints()
        {
            return rectangle;
        }

        public override void Move(float deltaX, float deltaY)
        {
            if (Locked)
            {
                return;
            }
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            Dirty = true;
        }

        /// <summary>
        /// 拖动控点 1..8（四角与四边中点）到 point；宽高可暂为负，由 Normalize 规范
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            if (Locked)
            {
                return;
            }
            // Handles 1 to 8 run clockwise from Left/Top: corner, top edge, corner, right edge,
            // corner, bottom edge, corner, left edge. Dragging past the opposite side gives a
            // negative size, e.g. (10, 10, 20, 20) with handle 5 moved to (5, 5) gives (10, 10,
            // -5, -5). Unknown numbers leave the rectangle unchanged but still set Dirty.
            float left = rectangle.Left, top = rectangle.Top, right = rectangle.Right, bottom = rectangle.Bottom;
            switch (handleNumber)
            {
                case 1: left = point.X; top = point.Y; break;
                case 2: top = point.Y; break;
                case 3: right = point.X; top = point.Y; break;
                case 4: right = point.X; break;
                case 5: right = point.X; bottom = point.Y; break;
                case 6: bottom = point.Y; break;
                case 7: left = point.X; bottom = point.Y; break;
                case 8: left = point.X; break;
            }
            rectangle = new RectangleF(left, top, right - left, bottom - top);
            Dirty = true;
        }

        public override void setRectangle(float width, float height)
        {
            // Keeps the location and changes only the size; unlike Move, it neither checks Locked
            // nor sets Dirty.
            rectangle.Width = width;
            rectangle.Height = height;
        }

        public override void Normalize()
        {
            rectangle = GetNormalizedRectangle(rectangle);
        }

        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), rectangle);
            base.SaveToStream(info, orderNumber, objectIndex);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            try
            {
                // A missing key raises SerializationException, which is swallowed, so the current
                // rectangle is kept and the base data still loads.
                rectangle = (RectangleF)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), typeof(RectangleF));
            }
            catch (SerializationException)
            {
            }
            base.LoadFromStream(info, orderNumber, objectIndex);
        }

        /// <summary>
        /// 同一矩形，宽高取非负
        /// </summary>
        public static RectangleF GetNormalizedRectangle(RectangleF r)
        {
            // A negative size moves the origin by that amount, e.g. (10, 10, -5, -5) becomes (5,
            // 5, 5, 5).
            return new RectangleF(r.Width < 0 ? r.X + r.Width : r.X, r.Height < 0 ? r.Y + r.Height : r.Y, Math.Abs(r.Width), Math.Abs(r.Height));
        }
    }
}
