/*
 * Keeps a freely angled line segment as two PointF end points and implements the DrawObject
 * operations for it: drawing, hit testing, handle dragging, moving, rotating, re-mapping when the
 * label is turned, and saving. Draw works in the stored coordinates on screen. While printing, it
 * first maps the ends into paper coordinates when direct is set, then scales them by PageScale and
 * rounds them. HitTest, PointInObject and IntersectsWith share one widened quadrilateral from
 * HitRegion, so a thin line can still be clicked. Move and MoveHandleTo do nothing when Locked and
 * otherwise set Dirty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;

namespace DrawTools
{
    /// <summary>
    /// 斜线：两个端点可任意拖动（DrawZhixian 则只取水平或垂直）
    /// </summary>
    public class DrawLine : DrawObject
    {
        /// <summary>
        /// Key prefixes for SerializationInfo. SaveToStream appends the order number and object
        /// index, e.g. Start3-0, so several lines can share one info.
        /// </summary>
        private const string entryStart = "Start";
        private const string entryEnd = "End";
        private const string entryWidth = "xianWidth";
        private PointF startPoint;
        private PointF endPoint;

        /// <summary>
        /// The 0,0 to 1,1 default gives a non-zero length. Clone starts from it and then overwrites
        /// both points.
        /// </summary>
        public DrawLine() : this(0, 0, 1, 1)
        {
        }

        public DrawLine(int x1, int y1, int x2, int y2)
        {
            startPoint = new PointF(x1, y1);
            endPoint = new PointF(x2, y2);
            ZOrder = 0;
            // TipText records only the constructor points; no method in this class updates it
            // afterwards.
            TipText = string.Format("Line Start @ {0}-{1}, End @ {2}-{3}", x1, y1, x2, y2);
            Initialize();
        }

        public override DrawObject Clone()
        {
            // Starts from a fresh line, copies geometry, Rotation, direct and XianWidth, then
            // hands the copy to FillDrawObjectFields.
            DrawLine copy = new DrawLine();
            // 副本偏移 5，避免与原对象重叠
            copy.startPoint = new PointF(startPoint.X + 5, startPoint.Y + 5);
            copy.endPoint = new PointF(endPoint.X + 5, endPoint.Y + 5);
            copy.Rotation = Rotation;
            copy.direct = direct;
            copy.XianWidth = XianWidth;
            FillDrawObjectFields(copy);
            return copy;
        }

        public override void Draw(Graphics g)
        {
            base.Draw(g);
            PointF[] p = { startPoint, endPoint };
            float pageScale = g.PageScale;
            SmoothingMode sm = g.SmoothingMode;
            // Works on a clone of DrawPen, or on a new pen, so changing Width for print and
            // disposing at the end leave DrawPen itself untouched. A fully transparent Color falls
            // back to black so the line stays visible.
            Pen pen = DrawPen != null ? (Pen)DrawPen.Clone() : new Pen(Color.A == 0 ? Color.Black : Color, XianWidth);
            // 打印时按页面比例换算并取整到整点，PageScale 暂设为 1；标签转向（direct）时先换到纸面坐标
            if (IsPrint.Printing)
            {
                // Objects with Isprint false are skipped entirely when printing. The pen is
                // disposed here because the disposal at the end is not reached.
                if (!Isprint)
                {
                    pen.Dispose();
                    return;
                }
                if (direct > 0)
                {
                    using (Matrix m = new Matrix())
                    {
                        // Translate followed by Rotate(-direct) maps (x, y) to (y, h - x) for 90,
                        // to (w - x, h - y) for 180 and to (w - y, x) for other values, where w
                        // and h come from DrawAreaWH. For example, with 400 x 300 and direct 90,
                        // (10, 20) becomes (20, 290).
                        m.Translate(direct == 90 ? 0 : DrawAreaWH[0], direct == 90 || direct == 180 ? DrawAreaWH[1] : 0);
                        m.Rotate(-direct);
                        m.TransformPoints(p);
                    }
                }
                for (int i = 0; i < 2; i++)
                {
                    // Scaling and then rounding away from zero puts both ends on whole points,
                    // e.g. X 101 at PageScale 0.5 gives 50.5, which rounds to 51. PageScale is
                    // then set to 1 so GDI+ does not scale a second time.
                    p[i] = new PointF(Round(p[i].X * pageScale), Round(p[i].Y * pageScale));
                }
                pen.Width = Round(pen.Width * pageScale);
                g.PageScale = 1;
                g.SmoothingMode = SmoothingMode.AntiAlias;
            }
            g.DrawLine(pen, p[0], p[1]);
            // Restores the PageScale and SmoothingMode saved at the top, so later drawing on the
            // same Graphics is unaffected.
            g.PageScale = pageScale;
            g.SmoothingMode = sm;
            pen.Dispose();
        }

        private static float Round(float v)
        {
            // Midpoints go away from zero (2.5 becomes 3), not to the even neighbour as Math.Round
            // does by default.
            return (float)Math.Round(v, 0, MidpointRounding.AwayFromZero);
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override PointF GetHandle(int handleNumber)
        {
            // Handle 1 is the start point; every other number, including out-of-range ones,
            // returns the end point.
            return handleNumber == 1 ? startPoint : endPoint;
        }

        public override int HitTest(Point point)
        {
            // Handles are tested only on a selected line. Each handle is a square of side
            // XianWidth centred on the end point, so a 1-wide line has a 1 by 1 handle. Returns
            // the handle number, 0 for the line body or -1 for a miss.
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    PointF h = GetHandle(i);
                    if (new RectangleF(h.X - XianWidth / 2, h.Y - XianWidth / 2, XianWidth, XianWidth).Contains(point))
                    {
                        return i;
                    }
                }
            }
            return PointInObject(point) ? 0 : -1;
        }

        protected override bool PointInObject(Point point)
        {
            using (Region region = HitRegion())
            {
                return region.IsVisible(point);
            }
        }

        public override bool IntersectsWith(RectangleF rectangle)
        {
            using (Region region = HitRegion())
            {
                return region.IsVisible(rectangle);
            }
        }

        /// <summary>
        /// 命中区：线加宽到至少 7，细线也容易点中；libgdiplus 没有实现 GraphicsPath.Widen，所以直接围出四边形
        /// </summary>
        private Region HitRegion()
        {
            // Coincident ends would make the length zero and divide by zero below, so the end is
            // nudged by (1, 1).
            PointF end = startPoint.Equals(endPoint) ? new PointF(endPoint.X + 1, endPoint.Y + 1) : endPoint;
            float dx = end.X - startPoint.X, dy = end.Y - startPoint.Y;
            // k scales the direction vector so that (nx, ny) is its perpendicular with half the
            // hit width as length. For example, (0,0) to (10,0) with XianWidth 1 gives width 7, k
            // 0.35, normal (0, 3.5) and a band from y -3.5 to 3.5 that does not reach past the
            // ends.
            float k = Math.Max(7, XianWidth) / 2 / (float)Math.Sqrt(dx * dx + dy * dy);
            float nx = -dy * k, ny = dx * k;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(new[] { new PointF(startPoint.X + nx, startPoint.Y + ny), new PointF(end.X + nx, end.Y + ny),
                    new PointF(end.X - nx, end.Y - ny), new PointF(startPoint.X - nx, startPoint.Y - ny) });
                // The caller owns the returned Region; both callers dispose it through using.
                return new Region(path);
            }
        }

        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            // Both end handles show the move cursor; any other number gets the default cursor.
            return handleNumber == 1 || handleNumber == 2 ? System.Windows.Forms.Cursors.SizeAll : System.Windows.Forms.Cursors.Default;
        }

        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            if (Locked)
            {
                return;
            }
            // Numbers other than 1 move the end point, matching GetHandle.
            if (handleNumber == 1)
            {
                startPoint = point;
            }
            else
            {
                endPoint = point;
            }
            Dirty = true;
        }

        /// <summary>
        /// 起点、终点组成的矩形（宽高带符号）
        /// </summary>
        public override RectangleF getPoints()
        {
            // Width and height are negative when the end lies left of or above the start, e.g.
            // (10,10) to (4,2) gives width -6 and height -8.
            return new RectangleF(startPoint.X, startPoint.Y, endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);
        }

        public override void Move(float deltaX, float deltaY)
        {
            if (Locked)
            {
                return;
            }
            startPoint = new PointF(startPoint.X + deltaX, startPoint.Y + deltaY);
            endPoint = new PointF(endPoint.X + deltaX, endPoint.Y + deltaY);
            Dirty = true;
        }

        /// <summary>
        /// 绕中点旋转；角度取反，正值在屏幕上顺时针
        /// </summary>
        public void setLineRotate(float resizeRotation)
        {
            PointF[] p = { startPoint, endPoint };
            using (Matrix m = new Matrix())
            {
                // Rotating about the midpoint keeps the centre fixed, e.g. (0,0)-(10,0) rotated by
                // 90 becomes (5,-5)-(5,5).
                m.RotateAt(resizeRotation, new PointF((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2));
                m.TransformPoints(p);
            }
            startPoint = p[0];
            endPoint = p[1];
            Dirty = true;
        }

        /// <summary>
        /// 标签转 90° 时重排两端点：(x, y) → (w - y, x)，w 为转向前的标签宽（direct 为 90/270 时取高）
        /// </summary>
        public void setLineDirect()
        {
            // Falls back to the label size converted by Dpi.MToDX when DrawAreaWH is null. For
            // example, with w 400 the point (10, 20) becomes (380, 10).
            int[] wh = DrawAreaWH ?? new int[] { Dpi.MToDX(Common.LableWidth), Dpi.MToDX(Common.LableHeight) };
            float w = direct == 90 || direct == 270 ? wh[1] : wh[0];
            startPoint = new PointF(w - startPoint.Y, startPoint.X);
            endPoint = new PointF(w - endPoint.Y, endPoint.X);
        }

        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // Keys are formatted with InvariantCulture so the numbers match on load whatever the
            // current culture is.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryStart, orderNumber, objectIndex), startPoint);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryEnd, orderNumber, objectIndex), endPoint);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth, orderNumber, objectIndex), XianWidth);
            base.SaveToStream(info, orderNumber, objectIndex);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // A missing key throws SerializationException, which is swallowed. Fields read before
            // the failure keep their loaded values, the rest keep their current ones, and the base
            // data is still loaded.
            try
            {
                startPoint = (PointF)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryStart, orderNumber, objectIndex), typeof(PointF));
                endPoint = (PointF)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryEnd, orderNumber, objectIndex), typeof(PointF));
                XianWidth = info.GetSingle(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth, orderNumber, objectIndex));
            }
            catch (SerializationException)
            {
            }
            base.LoadFromStream(info, orderNumber, objectIndex);
        }
    }
}
