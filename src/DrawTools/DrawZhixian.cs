/*
 * Defines a straight-line drawing object stored as a start and end point, which it draws,
 * hit-tests, drags, resizes, rotates and serializes. Draw builds a fresh pen and path on every
 * call; when printing, it also scales by the page scale and can rotate the line by `direct` within
 * an area taken from Common.LableWidth and Common.LableHeight. Hit testing uses a cached path, pen
 * and region built by CreateObjects. Every geometry change that calls Invalidate drops that cache,
 * so the next test rebuilds it from the current points. Handle drags snap the line to horizontal
 * or vertical.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;

namespace DrawTools {
    public class DrawZhixian : DrawObject {
        /// <summary>
        /// Serialization keys are this prefix followed by orderNumber, a dash and objectIndex, e.g.
        /// "Start3-1" for order 3, index 1.
        /// </summary>
        private const string entryStart = "Start";
        private const string entryEnd = "End";

        private PointF startPoint;
        private PointF endPoint;
        /// <summary>
        /// Hit-test cache: null until CreateObjects runs, disposed and nulled again by Invalidate.
        /// </summary>
        private GraphicsPath areaPath;
        private Pen areaPen;
        private Region areaRegion;
        /// <summary>
        /// Default geometry is a diagonal from (0,0) to (1,1), so a fresh line never has zero
        /// length.
        /// </summary>
        public DrawZhixian() {
            startPoint.X = 0;
            startPoint.Y = 0;
            endPoint.X = 1;
            endPoint.Y = 1;
            ZOrder = 0;
            Initialize();
        }
        public DrawZhixian(int x1, int y1, int x2, int y2) {
            startPoint.X = x1;
            startPoint.Y = y1;
            endPoint.X = x2;
            endPoint.Y = y2;
            ZOrder = 0;
            TipText = string.Format("Line Start @ {0}-{1}, End @ {2}-{3}", x1, y1, x2, y2);
            Initialize();
        }
        /// <summary>
        /// Setting DrawPen here makes Draw clone that pen instead of building one from Color and
        /// XianWidth.
        /// </summary>
        public DrawZhixian(int x1, int y1, int x2, int y2, DrawingPens.PenType p) {
            startPoint.X = x1;
            startPoint.Y = y1;
            endPoint.X = x2;
            endPoint.Y = y2;
            DrawPen = DrawingPens.SetCurrentPen(p);
            PenType = p;
            ZOrder = 0;
            TipText = string.Format("Line Start @ {0}-{1}, End @ {2}-{3}", x1, y1, x2, y2);
            Initialize();
        }

        /// <summary>
        /// Color and XianWidth are only used by Draw while DrawPen is null.
        /// </summary>
        public DrawZhixian(int x1, int y1, int x2, int y2, Color lineColor, float lineWidth) {
            startPoint.X = x1;
            startPoint.Y = y1;
            endPoint.X = x2;
            endPoint.Y = y2;
            Color = lineColor;
            XianWidth = lineWidth;
            ZOrder = 0;
            TipText = string.Format("Line Start @ {0}-{1}, End @ {2}-{3}", x1, y1, x2, y2);
            Initialize();
        }

        public override void SetAttributes() {
            using (FormZhixian fd = new FormZhixian(this)) {
                fd.ShowDialog();
            }
        }

        /// <summary>
        /// DrawAreaWH is refreshed on every draw from Dpi.MToDX of Common.LableWidth and
        /// Common.LableHeight; setLineDirect reads it later, so it holds the values from the most
        /// recent Draw.
        /// </summary>
        public override void Draw(Graphics g) {
            //必须的
            int[] temp = new int[2];
            temp[0] = Dpi.MToDX(Common.LableWidth);
            temp[1] = Dpi.MToDX(Common.LableHeight);
            DrawAreaWH = temp;

            // The caller's smoothing mode and page scale are saved here and restored after
            // drawing.
            SmoothingMode sm = g.SmoothingMode;
            float gPageScale = g.PageScale;

            Pen pen;
            if (DrawPen == null) {
                // A color with alpha 0 would draw nothing, so it is replaced by black.
                pen = new Pen(Color.A == 0 ? Color.Black : Color, XianWidth);
            }
            else {
                // A clone is used because the pen is disposed at the end of Draw and DrawPen must
                // stay usable.
                pen = (Pen)DrawPen.Clone();
            }

            GraphicsPath path = new GraphicsPath();

            if (IsPrint.Printing) {
                // Objects with Isprint false are skipped during printing, and the path and pen are
                // released here because the disposal at the end is never reached.
                if (!Isprint) {
                    path.Dispose();
                    pen.Dispose();
                    return;
                }
                // Page scale is forced to 1 and coordinates and width are multiplied by the saved
                // scale instead, rounding halves away from zero, e.g. 10.25 × 2 = 20.5 becomes 21.
                g.PageScale = 1;
                //
                g.SmoothingMode = SmoothingMode.AntiAlias;
                float tpx = startPoint.X;
                float tpy = startPoint.Y;
                float tpxe = endPoint.X;
                float tpye = endPoint.Y;

                pen.Width = (float)Math.Round(pen.Width * gPageScale, 0, MidpointRounding.AwayFromZero);
                // With a nonzero direct the line is rotated by -direct degrees about the origin
                // and then shifted back into the area: for 90 down by the height, for 180 by width
                // and height, otherwise right by the width. E.g. for 90, (10,0) rotates to (0,-10)
                // and then moves to (0, hw-10).
                if (direct > 0) {
                    PointF start = new PointF(startPoint.X, startPoint.Y);
                    PointF end = new PointF(endPoint.X, endPoint.Y);
                    path.AddLine(start, end);

                    float wy = DrawAreaWH[0];
                    float hw = DrawAreaWH[1];

                    using (Matrix matrix = new Matrix()) {
                        if (direct == 90) {
                            matrix.Translate(0, hw, MatrixOrder.Prepend);
                        }
                        else if (direct == 180) {
                            matrix.Translate(wy, hw, MatrixOrder.Prepend);
                        }
                        else {
                            matrix.Translate(wy, 0, MatrixOrder.Prepend);
                        }
                        // With Prepend, the ops added later run first, so each point is rotated
                        // before the translation added above is applied.
                        matrix.RotateAt(-direct, new PointF(0, 0), MatrixOrder.Prepend);
                        matrix.Translate(0, 0, MatrixOrder.Prepend);
                        path.Transform(matrix);
                    }

                    // The transformed ends are read back, then the path is rebuilt from scaled,
                    // rounded copies.
                    start = path.PathPoints[0];
                    end = path.PathPoints[1];
                    path.Reset();
                    //add
                    start.X = (float)Math.Round(start.X * gPageScale, 0, MidpointRounding.AwayFromZero);
                    start.Y = (float)Math.Round(start.Y * gPageScale, 0, MidpointRounding.AwayFromZero);

                    end.X = (float)Math.Round(end.X * gPageScale, 0, MidpointRounding.AwayFromZero);
                    end.Y = (float)Math.Round(end.Y * gPageScale, 0, MidpointRounding.AwayFromZero);

                    path.AddLine(start, end);
                }
                else {
                    // The fields are overwritten with scaled values only so the path can be built
                    // from them. They are restored right after, keeping the stored geometry in
                    // unscaled units.
                    startPoint.X = (float)Math.Round(tpx * gPageScale, 0, MidpointRounding.AwayFromZero);
                    startPoint.Y = (float)Math.Round(tpy * gPageScale, 0, MidpointRounding.AwayFromZero);

                    endPoint.X = (float)Math.Round(tpxe * gPageScale, 0, MidpointRounding.AwayFromZero);
                    endPoint.Y = (float)Math.Round(tpye * gPageScale, 0, MidpointRounding.AwayFromZero);
                    path.AddLine(startPoint, endPoint);
                }
                startPoint.X = tpx;
                startPoint.Y = tpy;
                endPoint.X = tpxe;
                endPoint.Y = tpye;
            }
            else {
                path.AddLine(startPoint, endPoint);
            }

            g.DrawPath(pen, path);

            g.PageScale = gPageScale;
            g.SmoothingMode = sm;

            path.Dispose();
            pen.Dispose();
        }
        /// <summary>
        /// Sizes below 8 in either dimension are ignored; otherwise the end is placed at start plus
        /// size, e.g. start (10,20) with 50×8 gives end (60,28).
        /// </summary>
        public override void setRectangle(float width, float height) {
            if (width < 8 || height < 8) {
                return;
            }
            this.endPoint.X = this.startPoint.X + width;
            this.endPoint.Y = this.startPoint.Y + height;
        }

        /// <summary>
        /// The copy is offset by 5 in both axes, so it does not cover the original.
        /// </summary>
        public override DrawObject Clone() {
            DrawZhixian linec = new DrawZhixian();

            linec.startPoint = new PointF(this.startPoint.X, this.startPoint.Y);
            linec.endPoint = new PointF(this.endPoint.X, this.endPoint.Y);
            linec.startPoint.X += 5;
            linec.startPoint.Y += 5;
            linec.endPoint.X += 5;
            linec.endPoint.Y += 5;
            linec.Rotation = this.Rotation;
            linec.direct = this.direct;
            linec.XianWidth = this.XianWidth;

            FillDrawObjectFields(linec);

            return linec;
        }

        public override int HandleCount {
            get { return 2; }
        }

        /// <summary>
        /// Handle 1 is the start point; any other number returns the end point.
        /// </summary>
        public override PointF GetHandle(int handleNumber) {
            if (handleNumber == 1) {
                return startPoint;
            }
            else {
                return endPoint;
            }
        }

        /// <summary>
        /// Returns 1 or 2 for a handle, 0 for the line body, -1 for a miss. Handles are only tested
        /// while selected, as XianWidth-sized squares centered on each end. They are checked first,
        /// so they win over the body.
        /// </summary>
        public override int HitTest(Point point) {
            if (Selected) {
                for (int i = 1; i <= HandleCount; i++) {
                    GraphicsPath path = new GraphicsPath();
                    PointF pf = GetHandle(i);
                    RectangleF recf = new RectangleF(pf.X - XianWidth / 2, pf.Y - XianWidth / 2, XianWidth, XianWidth);
                    path.AddRectangle(recf);
                    bool bContains = path.IsVisible(point);
                    path.Dispose();
                    if (bContains) {
                        return i;
                    }
                }
            }
            if (PointInObject(point)) {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// The region is rebuilt on each call, so it always matches the current points.
        /// </summary>
        protected override bool PointInObject(Point point) {
            CreateObjects();
            return AreaRegion.IsVisible(point);
        }

        public override bool IntersectsWith(RectangleF rectangle) {
            CreateObjects();
            return AreaRegion.IsVisible(rectangle);
        }

        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber) {
            switch (handleNumber) {
                case 1:
                case 2:
                    return System.Windows.Forms.Cursors.SizeAll;
                default:
                    return System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// The dragged end snaps to the axis with the larger distance from the fixed end, and ties
        /// go vertical. E.g. with the end at (100,100), dragging the start to (20,90) gives |dx| 80
        /// &gt; |dy| 10, so the start becomes (20,100).
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber) {
            if (Locked) return;
            if (handleNumber == 1) {
                if (Math.Abs(point.X - endPoint.X) - Math.Abs(point.Y - endPoint.Y) > 0) {
                    point.Y = endPoint.Y;
                }
                else {
                    point.X = endPoint.X;
                }

                startPoint = point;
            }
            else {
                if (Math.Abs(point.X - startPoint.X) - Math.Abs(point.Y - startPoint.Y) > 0) {
                    point.Y = startPoint.Y;
                }
                else {
                    point.X = startPoint.X;
                }
                endPoint = point;
            }
            Dirty = true;
            Invalidate();
        }

        /// <summary>
        /// Width and height are signed and are negative when the end lies left of or above the
        /// start; setLineLocation relies on this to keep the direction.
        /// </summary>
        public override RectangleF getPoints() {
            return new RectangleF() { X = this.startPoint.X, Y = this.startPoint.Y, Width = this.endPoint.X - this.startPoint.X, Height = this.endPoint.Y - this.startPoint.Y };
        }

        public override void Move(float deltaX, float deltaY) {
            if (Locked) return;
            startPoint.X += deltaX;
            startPoint.Y += deltaY;
            endPoint.X += deltaX;
            endPoint.Y += deltaY;
            Dirty = true;
            Invalidate();
        }

        /// <summary>
        /// Both ends are turned about the midpoint by PointRotate with the negated angle, so the
        /// length is kept.
        /// </summary>
        public void setLineRotate(float resizeRotation) {
            float _x = startPoint.X + (endPoint.X - startPoint.X) / 2;
            float _y = startPoint.Y + (endPoint.Y - startPoint.Y) / 2;
            PointF _centre = new PointF(_x, _y);

            startPoint = PointRotate(_centre, startPoint, -resizeRotation);
            endPoint = PointRotate(_centre, endPoint, -resizeRotation);
            Dirty = true;
        }

        /// <summary>
        /// Applies the matrix [cos sin; -sin cos] to the offset from center. E.g. center (0,0), p1
        /// (10,0), angle 90 gives (0,-10).
        /// </summary>
        private PointF PointRotate(PointF center, PointF p1, double angle) {
            PointF op = new PointF();
            double radians = angle * Math.PI / 180; //转为 360(平角) 2π = 360度 Math.PI = π;
            //x,y 本身, x,y 旋转点; angle 角度; x = a*cos(b) , y = a*sin(b)
            double x1 = (p1.X - center.X) * Math.Cos(radians) + (p1.Y - center.Y) * Math.Sin(radians) + center.X;
            double y1 = -(p1.X - center.X) * Math.Sin(radians) + (p1.Y - center.Y) * Math.Cos(radians) + center.Y;
            op.X = (float)x1;
            op.Y = (float)y1;
            return op;
        }


        /// <summary>
        /// Area width and height are swapped for direct 90 or 270. The ends are then rotated +90
        /// degrees about the origin and shifted right by the width, e.g. (0,10) becomes (-10,0) and
        /// then (wy-10,0).
        /// </summary>
        public void setLineDirect() {
            using (GraphicsPath path = new GraphicsPath()) {
                path.AddLine(startPoint, endPoint);
                float wy = DrawAreaWH[0];
                float hw = DrawAreaWH[1];

                if (direct == 90 || direct == 270) {
                    wy = DrawAreaWH[1];
                    hw = DrawAreaWH[0];
                }

                using (Matrix matrix = new Matrix()) {
                    matrix.Translate(wy, 0, MatrixOrder.Prepend);
                    matrix.RotateAt(90, new PointF(0, 0), MatrixOrder.Prepend);
                    matrix.Translate(0, 0, MatrixOrder.Prepend);
                    path.Transform(matrix);
                }

                this.startPoint = path.PathPoints[0];
                this.endPoint = path.PathPoints[1];
            }
        }

        /// <summary>
        /// The midpoint is kept fixed and half of the length change goes to each end. Only exactly
        /// vertical lines change y; any other line is treated as horizontal and only its x changes.
        /// E.g. x from 10 to 50 set to 60: diff 20, so the ends become 0 and 60 and the midpoint
        /// stays 30.
        /// </summary>
        public void setLineLength(float length) {
            float diff = 0;//保证查线原点不变
            float tpx = startPoint.X;
            float tpy = startPoint.Y;
            float tpxe = endPoint.X;
            float tpye = endPoint.Y;

            //垂直
            if (tpx == tpxe) {
                diff = length - Math.Abs(tpye - tpy);
                if (tpy > tpye) {
                    tpye = tpye - diff / 2;
                    tpy = tpy + diff / 2;
                }
                else {
                    tpy = tpy - diff / 2;
                    tpye = tpye + diff / 2;
                }
            }
            //水平
            else {
                diff = length - Math.Abs(tpxe - tpx);
                if (tpx > tpxe) {
                    tpxe = tpxe - diff / 2;
                    tpx = tpx + diff / 2;
                }
                else {
                    tpx = tpx - diff / 2;
                    tpxe = tpxe + diff / 2;
                }
            }
            setpoints(tpx, tpy, tpxe, tpye);
        }

        public void setLineLocation(float startx, float starty) {
            RectangleF rectemp = getPoints();
            setpoints(startx, starty, rectemp.Width + startx, rectemp.Height + starty);
        }

        /// <summary>
        /// Invalidate drops the cached hit-test objects, so the next hit test sees the new points.
        /// </summary>
        public void setpoints(float startx, float starty, float endx, float endy) {
            startPoint.X = startx;
            startPoint.Y = starty;
            endPoint.X = endx;
            endPoint.Y = endy;
            Dirty = true;
            Invalidate();
        }

        /// <summary>
        /// Points are stored rounded to integers with Math.Round, which rounds halves to even, so
        /// fractions are lost (10.6 → 11, 10.5 → 10). The width is stored under a "xianWidth" key.
        /// </summary>
        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex) {
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryStart, orderNumber, objectIndex), new Point((int)Math.Round(startPoint.X), (int)Math.Round(startPoint.Y)));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryEnd, orderNumber, objectIndex), new Point((int)Math.Round(endPoint.X), (int)Math.Round(endPoint.Y)));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "xianWidth", orderNumber, objectIndex), XianWidth);
            base.SaveToStream(info, orderNumber, objectIndex);
        }

        /// <summary>
        /// A failed read is swallowed: values read before it are kept, later ones keep their
        /// current values, and the base load still runs.
        /// </summary>
        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex) {
            try {
                startPoint = (Point)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryStart, orderNumber, objectIndex), typeof(Point));
                endPoint = (Point)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryEnd, orderNumber, objectIndex), typeof(Point));
                XianWidth = info.GetSingle(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "xianWidth", orderNumber, objectIndex));
            }
            catch {
            }
            base.LoadFromStream(info, orderNumber, objectIndex);
        }

        /// <summary>
        /// Each object is nulled after disposal, so a repeated call finds nothing to release.
        /// </summary>
        protected void Invalidate() {
            if (AreaPath != null) {
                AreaPath.Dispose();
                AreaPath = null;
            }

            if (AreaPen != null) {
                AreaPen.Dispose();
                AreaPen = null;
            }
            if (AreaRegion != null) {
                AreaRegion.Dispose();
                AreaRegion = null;
            }
        }

        /// <summary>
        /// The hit area is an axis-aligned rectangle around both ends, grown by half the pen width,
        /// with a minimum width of 7. E.g. start (10,10), end (50,10) and PenWidth 2 give (6.5,6.5)
        /// to (53.5,13.5).
        /// </summary>
        protected virtual void CreateObjects() {
            // The objects of the previous call are released before new ones are built.
            Invalidate();
            AreaPath = new GraphicsPath();
            AreaPen = new Pen(Color.Black, (this.PenWidth < 7 ? 7 : this.PenWidth));
            // A zero-length line is given a stored end point moved by (1,1), so the rectangle has
            // extent.
            if (startPoint.Equals(endPoint)) {
                endPoint.X += 1;
                endPoint.Y += 1;
            }
            // libgdiplus has no GraphicsPath.Widen: the widened (horizontal or vertical) line is a rectangle.
            float hw = AreaPen.Width / 2;
            AreaPath.AddRectangle(RectangleF.FromLTRB(Math.Min(startPoint.X, endPoint.X) - hw, Math.Min(startPoint.Y, endPoint.Y) - hw,
                Math.Max(startPoint.X, endPoint.X) + hw, Math.Max(startPoint.Y, endPoint.Y) + hw));
            AreaRegion = new Region(AreaPath);
        }

        protected GraphicsPath AreaPath {
            get { return areaPath; }
            set { areaPath = value; }
        }

        protected Pen AreaPen {
            get { return areaPen; }
            set { areaPen = value; }
        }

        protected Region AreaRegion {
            get { return areaRegion; }
            set { areaRegion = value; }
        }
    }

}
