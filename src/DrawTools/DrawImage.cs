// A class that encapsulates an image
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;


namespace DrawTools
{
	/// <summary>
	/// Holds a bitmap inside a float rectangle and lets the drawing code draw, hit-test, resize,
	/// move, copy and serialize it as one object. Draw starts from the Graphics transform and picks
	/// one of three paths: printing without a driver, other printing, or screen output. Each path
	/// places the image by its Rotation and direct values, then scales by the inverse zoom and
	/// restores the saved transform. HitTest, DrawTracker and MoveHandleTo share one numbering of 8
	/// handles; when baochibili is true the even handles are skipped and corner drags follow the
	/// bitmap's own ratio. SaveToStream and LoadFromStream store the flag, rectangle and image
	/// under keys built from the order number and object index, and the base class handles the
	/// shared fields.
	/// </summary>
	public class DrawImage: DrawObject
	{
        /// <summary>
        /// Key prefixes are joined with the order number and object index as "{0}{1}-{2}", so order
        /// 3 and index 7 give the key "Rect3-7".
        /// </summary>
        private const string entryRectangle = "Rect";
        private const string entryImage = "Image";
        /// <summary>
        /// Kept in unzoomed units; Draw multiplies width and height by CZoom.getZoom() to get pixel
        /// sizes.
        /// </summary>
        private RectangleF rectangle;
        
        /// <summary>
        /// Public backing field that TheImage also reads and writes; when it is null, Draw outlines
        /// the rectangle instead of drawing an image.
        /// </summary>
        public Bitmap _image;
        public Bitmap TheImage
        {
            get { return _image; }
            set { _image = value; }
        }


        /// <summary>
        /// Bitmap.Clone gives the copy its own bitmap, so changing one image leaves the other
        /// alone. The copy is offset 5 units right and down, so it does not sit exactly over the
        /// original.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawImage newDrawImg = new DrawImage();
            newDrawImg.TheImage = TheImage != null ? (Bitmap) TheImage.Clone() : TheImage;
            newDrawImg.rectangle = this.rectangle;
            newDrawImg.rectangle.X += 5;
            newDrawImg.rectangle.Y += 5;
            newDrawImg.Rotation = Rotation;
            newDrawImg.direct = direct;
            newDrawImg.baochibili = baochibili;

            FillDrawObjectFields(newDrawImg);
            return newDrawImg;
        }

        /// <summary>
        /// Unlike SetRectangle, the setter stores any value, including sizes below the minimum or
        /// negative sizes.
        /// </summary>
        public override RectangleF Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }
        //========================================
        public bool baochibili = true;

        /// <summary>
        /// Sentinel meaning no move has been recorded yet; MoveHandleTo only records the point
        /// while lastPoint still holds this value.
        /// </summary>
        private PointF lastPoint = new PointF(-10000, -10000);
        
        /// <summary>
        /// SetRectangle ignores sizes under 18, so this 1x1 request is dropped and the rectangle
        /// keeps its default all-zero value.
        /// </summary>
        public DrawImage() 
		{
            SetRectangle(0, 0, 1, 1);
			Initialize();
		}

        /// <summary>
        /// Writes the fields directly, so this 1x1 size is kept even though SetRectangle would
        /// reject it.
        /// </summary>
        public DrawImage(int x, int y)
		{
            rectangle.X= x;
            rectangle.Y = y;
            rectangle.Width = 1;
            rectangle.Height = 1;   // 一个点
			Initialize();
		}
        
        /// <summary>
        /// The image must not be null, because its Clone, Width and Height are read. The rectangle
        /// takes the image size only if both sides are at least 18; otherwise only X and Y are set.
        /// Center uses integer division, so a 101-wide image at x = 10 gives a center X of 10 + 50
        /// = 60.
        /// </summary>
        public DrawImage(int x, int y, Bitmap image)
		{
            rectangle.X = x;
            rectangle.Y = y;
            TheImage = (Bitmap) image.Clone();
			SetRectangle(rectangle.X, rectangle.Y, image.Width, image.Height);
			Center    = new Point(x + (image.Width/2), y + (image.Height/2));
			TipText   = string.Format("Image Center @ {0}, {1}", Center.X, Center.Y);
			Initialize();
		}

        /// <summary>
        /// Opens FormImages modally for this object and disposes the form once the dialog closes.
        /// </summary>
        public override void SetAttributes()
        {
            using (FormImages dlg = new FormImages(this))
            {
                dlg.ShowDialog();
            }
        }

        #region Draw

        /// <summary>
        /// Picks a transform for the current output: driverless printing, driver printing or
        /// screen. The image is drawn into a box of zoomed pixel size, and the saved transform is
        /// put back on every path that changes it.
        /// </summary>
        public override void Draw(Graphics g)
		{
            // Graphics.Transform returns a copy, so m keeps the original for restoring while m1 is
            // changed freely; both are disposed before any return.
            Matrix m = g.Transform;
            Matrix m1 = g.Transform;
            // Pixel size after zoom: a rectangle 200 wide at zoom 1.5 gives Image_width 300.
            int Image_width = Convert.ToInt32(rectangle.Width * CZoom.getZoom());
            int Image_height = Convert.ToInt32(rectangle.Height * CZoom.getZoom());
            // Print area size in device units; both print branches use it to mirror coordinates
            // when the output is turned.
            DrawAreaWH = new int[] { Dpi.MToDX(Common.LableWidth), Dpi.MToDX(Common.LableHeight) };
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width ;
            float height = rectangle.Height ;
            float d;
            int Printlength = DrawAreaWH[0];
            int Printheight = DrawAreaWH[1];
           
            #region
            // Maps the object's position into the print area according to direct, then rotates by
            // the difference from Rotation. For direct 90 with x = 10, y = 20, width 30 and
            // Printheight 100, the new point is x = 20, y = 100 - 10 - 30 = 60.
            if (IsPrint.IsNOdriverPrint && Common.IsFree_drive_print())
            {
                // Objects whose Isprint is false are left out of printed output; both matrices are
                // disposed because neither was assigned to g.
                if (!Isprint)
                {
                    m.Dispose();
                    m1.Dispose();
                    return;
                }
                // Rotation is relative to the print direction, so direct 90 with Rotation 180
                // turns the image by 90.
                int angle = Rotation - direct;
                switch (direct)
                {
                    case 90:
                        d = x;
                        x = y;
                        y = Printheight - d - width;
                        // The rotation and the following translation are both prepended, so they
                        // act on the image coordinates before the existing transform. Only
                        // Rotation values of 0, 90, 180 and 270 get a translation.
                        m1.RotateAt(angle, new PointF(x, y), MatrixOrder.Prepend);
                        switch (Rotation)
                        {
                            case 0:
                                m1.Translate(x - width, y, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m1.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m1.Translate(x, y - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m1.Translate(x - height, y - width, MatrixOrder.Prepend);
                                break;
                        }

                        break;
                    // Mirrors both axes: with Printlength 200, x = 10 and width 30, the new x is
                    // 200 - 10 - 30 = 160.
                    case 180:
                        x = Printlength - x - width;
                        y = Printheight - y - height;
                        m1.RotateAt(angle, new PointF(x, y), MatrixOrder.Prepend);
                        switch (Rotation)
                        {
                            case 0:
                                m1.Translate(x - width, y - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m1.Translate(x - height, y, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m1.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m1.Translate(x, y - width, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    // Quarter turn the other way: the new x counts from the far side of the print
                    // length using y and height, and the old x becomes y.
                    case 270:
                        d = x;
                        x = Printlength - y - height;
                        y = d;
                        m1.RotateAt(angle, new PointF(x, y), MatrixOrder.Prepend);
                        switch (Rotation)
                        {
                            case 0:
                                m1.Translate(x, y - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m1.Translate(x - height, y - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m1.Translate(x - width, y, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m1.Translate(x, y, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    // Any other direct value, including 0, keeps the object's own coordinates.
                    default:
                        m1.RotateAt(angle, new PointF(x, y), MatrixOrder.Prepend);
                        switch (Rotation)
                        {
                            case 0:
                                m1.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m1.Translate(x, y - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m1.Translate(x - width, y - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m1.Translate(x - height, y, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                }
            }
            #endregion

            else if (IsPrint.Printing)
            {
                if (!Isprint)
                {
                    m.Dispose();
                    m1.Dispose();
                    return;
                }
                // The coordinates are remapped by the print direction in the same way as the
                // driverless branch. Math.Abs lets negative angles such as -90 take the same
                // mapping.
                int angle1 = (direct == Rotation) ? Rotation : direct;
                if (Math.Abs(angle1) == 90)
                {
                    d = x;
                    x = y;
                    y = Printheight - d - width;
                }
                if (Math.Abs(angle1) == 180)
                {
                    x = Printlength - x - width;
                    y = Printheight - y - height;
                }
                if (Math.Abs(angle1) == 270)
                {
                    d = x;
                    x = Printlength - y - height;
                    y = d;
                }
                // Here everything is appended: the move to (x, y), then the rotation about that
                // point, then a shift by width or height that brings the turned image back into
                // its slot. The shift depends on both direct and Rotation, and pairs that are not
                // listed get no shift.
                m1.Translate(x, y, MatrixOrder.Append);
                if (direct != Rotation)
                {
                    m1.RotateAt(Rotation - direct, new PointF(x, y), MatrixOrder.Append);
                    if (direct == 90)
                    {
                        if (Rotation == 0)
                        {
                            m1.Translate(0, width, MatrixOrder.Append);
                        }
                        if (Rotation == 180)
                        {
                            m1.Translate(height, 0, MatrixOrder.Append);
                        }
                        if (Rotation == 270)
                        {
                            m1.Translate(height, width, MatrixOrder.Append);
                        }
                    }
                    else if (direct == 180)
                    {
                        if (Rotation == 0)
                        {
                            m1.Translate(width, height, MatrixOrder.Append);
                        }
                        if (Rotation == 90)
                        {
                            m1.Translate(0, height, MatrixOrder.Append);
                        }
                        if (Rotation == 270)
                        {
                            m1.Translate(width, 0, MatrixOrder.Append);
                        }
                    }
                    else if (direct == 270)
                    {
                        if (Rotation == 0)
                        {
                            m1.Translate(height, 0, MatrixOrder.Append);
                        }
                        if (Rotation == 90)
                        {
                            m1.Translate(height, width, MatrixOrder.Append);
                        }
                        if (Rotation == 180)
                        {
                            m1.Translate(0, width, MatrixOrder.Append);
                        }
                    }
                    else
                    {
                        if (Rotation == 90)
                        {
                            m1.Translate(width, 0, MatrixOrder.Append);
                        }
                        if (Rotation == 180)
                        {
                            m1.Translate(width, height, MatrixOrder.Append);
                        }
                        if (Rotation == 270)
                        {
                            m1.Translate(0, height, MatrixOrder.Append);
                        }
                    }
                }
            }
            else
            {
                // Screen path: the zoomed position is appended, while the rotation is prepended
                // about the origin, so the image turns about its own top-left corner before it is
                // placed.
                m1.Translate(rectangle.X * CZoom.getZoom(), rectangle.Y * CZoom.getZoom(), MatrixOrder.Append);
                
                // 设定当前运行方向
                m1.RotateAt(Rotation, new PointF(0, 0), MatrixOrder.Prepend);
                // 则需要进行定位才能输出内容
                if (Rotation == 90)
                {
                    // After a quarter turn the image lies left of its origin by the zoomed width,
                    // so shifting by Image_width brings it back under the rectangle.
                    m1.Translate(Image_width, 0, MatrixOrder.Append);
                }
                if (Rotation == 180)
                {
                    m1.Translate(Image_width, Image_height, MatrixOrder.Append);
                }
                if (Rotation == 270)
                {
                    m1.Translate(0, Image_height, MatrixOrder.Append);
                }
            }
            // Scale is prepended by 1 / zoom, so a box drawn in zoomed pixels returns to unzoomed
            // units: at zoom 2, a 400-pixel box becomes 200.
            m1.Scale(1.0f/CZoom.getZoom(), 1.0f/CZoom.getZoom());
            g.Transform = m1;
            // Without a bitmap only an outline of the zoomed size is drawn. The saved transform is
            // restored before returning.
            if (TheImage == null)
            {
                using (Pen pen = new Pen(Color.Black, -1))
                {
                    g.DrawRectangle(pen, 0, 0, Image_width, Image_height);
                }
                g.Transform = m;
                m.Dispose();
                m1.Dispose();
                return;
            }
            // Negative sizes are reset to 1 in the stored rectangle; the pixel sizes used below
            // were already computed above.
            if (rectangle.Width < 0)
                rectangle.Width = 1;
            if (rectangle.Height < 0)
                rectangle.Height = 1;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // For a quarter turn the box is drawn with the sides swapped: a 300x200 rectangle is
            // drawn as 200x300, and after rotating it covers 300 wide by 200 high.
            if (Rotation == 90 || Rotation == 270)
            {
                int tmp = Image_width;
                Image_width = Image_height;
                Image_height = tmp;
            }
            // The bitmap is stretched to fill the box, using the bicubic interpolation and
            // anti-aliasing set just above.
            g.DrawImage(TheImage, new Rectangle(0, 0, Image_width, Image_height));
            g.Transform = m;
            m.Dispose();
            m1.Dispose();
		}
        #endregion
        /// <summary>
        /// A call with either side under 18 is ignored completely, position included: 20x17 at a
        /// new point leaves the rectangle as it was.
        /// </summary>
        public void SetRectangle(float x, float y, float width, float height)
		{
            if (width < 18
                || height < 18) return;
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
		}


		//========================================
		// handles
        //显示8个小方框
		public override int HandleCount
		{
			// Handles are numbered 1 to 8; the odd ones are the corners that DrawTracker joins and
			// MoveHandleTo resizes by ratio.
			get { return 8; }//8
		}
        //选中某个小方框？
		public override int HitTest(Point point)
		{
			// Handles are tested only on a selected object and before the body, so a point on a
			// handle returns its number rather than 0.
			if (Selected)
			{
				for (int i=1; i <= HandleCount; i++)
				{
                    // With baochibili set, the even edge handles can't be hit, so only corner
                    // drags that keep the ratio reach MoveHandleTo.
                    if (baochibili)
                    {
                        switch (i)
                        {
                            case 2:
                                continue;
                            case 4:
                                continue;
                            case 6:
                                continue;
                            case 8:
                                continue;
                        }
                    }
					if (GetHandleRectangle(i).Contains(point))//点在小方框内返回其序号
						return i;
				}
			}
            if (PointInObject(point))//在但不在小方框内则返回0，否则返回-1
				return 0;
			return -1;
		}

        //点在矩形范围内
        protected override bool PointInObject(Point point)
        {
            // RectangleF.Contains is false for a rectangle with negative width or height, so an
            // unnormalized rectangle can't be hit by its body.
            return rectangle.Contains(point);
        }

		public override void DrawTracker(Graphics g)
		{
            // Nothing is drawn unless the object is selected and del is false.
            if (!(Selected && !del))
            {
                return;
            }
            // The width is divided by the zoom factor: zoom 2 gives a 0.25 dashed pen.
            Pen p = new Pen(Color.Red, 0.5f/ CZoom.getZoom());
            p.DashStyle = DashStyle.Custom;
            p.DashPattern = new float[] { 2, 2 };
            // The dashed outline runs through the four corner handles and closes back at handle 1.
            g.DrawLines(p, new PointF[] { GetHandle(1), GetHandle(3), GetHandle(5), GetHandle(7), GetHandle(1) });
            // Draw the handles for this image
            Pen penHandle = new Pen(Color.Blue);
            for (int i = 1; i <= HandleCount; i++)
            {                
                // if only aspect rario is to be maintained, skip every other handle
                if (baochibili )
                {
                    switch (i)
                    {
                        case 2:
                            continue;
                        case 4:
                            continue;
                        case 6:
                            continue;
                        case 8:
                            continue;
                    }
                }
                    // Each handle that is not skipped is drawn as a circle in its handle
                    // rectangle.
                    g.DrawEllipse(penHandle, GetHandleRectangle(i));
                
            };
            p.Dispose();
            penHandle.Dispose();
          
        }

        //调整大小点
		public override void MoveHandleTo(DrawArea drawArea, PointF movePoint, int handleNumber, PointF handlePoint, PointF selectHandlePoint)
		{
            // Locked objects ignore resizing.
            if(Locked)return;
            float x0 = Rectangle.Left;
            float y0 = Rectangle.Top;
            float x1 = Rectangle.Right;
            float y1 = Rectangle.Bottom;
            float xm = movePoint.X;
            float ym = movePoint.Y;

            // At the grab point, or while lastPoint still holds its sentinel, the point is only
            // recorded and the rectangle is left unchanged.
            if (movePoint == selectHandlePoint
             || lastPoint == new Point(-10000, -10000))
            {
                lastPoint = movePoint;
                return;
            }

            // The size is recomputed from the pointer and handlePoint, the fixed corner opposite
            // the dragged one.
            float width = Rectangle.Width;
            float height = Rectangle.Height;

            //移动8个点之一调整矩形
            if (handleNumber == 1 || handleNumber == 3 || 
                handleNumber == 5 || handleNumber == 7)
                {
                    // Top-left corner: the right and bottom edges stay at handlePoint and the
                    // top-left follows the pointer.
                    if (handleNumber == 1)
                    {
                        x0 = xm;
                        y0 = ym;
                        width = handlePoint.X - xm;
                        height = handlePoint.Y - ym;

                        // The larger side drives the resize and the other side follows the image's
                        // own ratio. Example: a 200x100 image dragged to 120x80 gives height =
                        // 100/200*120 = 60, and y0 moves so the bottom edge stays fixed. These
                        // branches read TheImage's size, so without a bitmap the drag size is kept.
                        if (baochibili && TheImage != null)
                        {
                            if (width > height)
                            {
                                height = TheImage.Height / (float)TheImage.Width * width;
                                y0 = handlePoint.Y - height;
                            }
                            if (height > width)
                            {
                                width = TheImage.Width / (float)TheImage.Height * height;
                                x0 = handlePoint.X - width;
                            }
                        }
                    }
                    // Top-right corner: handlePoint.X is the fixed left edge and handlePoint.Y the
                    // fixed bottom. When the ratio is kept, only y0 needs moving for the bottom to
                    // stay; x0 is already the left edge.
                    if (handleNumber == 3)
                    {
                        y0 = ym;
                        width = xm - handlePoint.X;
                        height = handlePoint.Y - ym;
                        if (baochibili && TheImage != null)
                        {
                            if (width > height)
                            {
                                height = TheImage.Height / (float)TheImage.Width * width;
                                y0 = handlePoint.Y - height;
                            }
                            if (height > width)
                            {
                                width = TheImage.Width / (float)TheImage.Height * height;
                            }
                        }
                    }
                    // Bottom-right corner: x0 and y0 stay as they are, and the new size is
                    // measured from handlePoint to the pointer. When width equals height, neither
                    // ratio branch runs and the drag size is kept.
                    if (handleNumber == 5)
                    {
                        width = xm - handlePoint.X;
                        height = ym - handlePoint.Y;
                        if (baochibili && TheImage != null)
                        {
                            if (width > height)
                            {
                                height = TheImage.Height / (float)TheImage.Width * width;
                            }
                            if (height > width)
                            {
                                width = TheImage.Width / (float)TheImage.Height * height;
                            }
                        }
                    }
                    // Bottom-left corner: the right edge stays at handlePoint.X, and when the
                    // ratio widens the box, x0 moves left so that edge does not shift.
                    if (handleNumber == 7)
                    {
                        x0 = xm;
                        width = handlePoint.X - xm;
                        height = ym - handlePoint.Y;
                        if (baochibili && TheImage != null)
                        {
                            if (width > height)
                            {
                                height = TheImage.Height / (float)TheImage.Width * width;
                            }
                            if (height > width)
                            {
                                width = TheImage.Width / (float)TheImage.Height * height;
                                x0 = handlePoint.X - width;
                            }
                        }
                    }
                }

            //移动4条边之一，不等比缩放矩形
            else
            {
                // Edge handles move one side freely: 2 the top, 4 the right, 6 the bottom, 8 the
                // left. The size is then rebuilt from the four edges.
                if (handleNumber == 2)
                {
                    y0 = ym;
                }
                if (handleNumber == 4)
                {
                    x1 = xm;
                }
                if (handleNumber == 6)
                {
                    y1 = ym;
                }
                if (handleNumber == 8)
                {
                    x0 = xm;
                }
                width = x1 - x0;
                height = y1 - y0;
            }

            // The object is marked dirty even when SetRectangle then rejects the size. A drag that
            // would make either side under 18, including past the opposite edge, leaves the
            // rectangle where it was.
            this.Dirty = true;
            SetRectangle(x0, y0, width, height);
            // Stored so the next call no longer takes the record-only path.
            lastPoint = movePoint;
		}

        //判断矩形与给定的RectangleF相交
        public override bool IntersectsWith(RectangleF rectangle)
        {
            // Tests the stored rectangle through the Rectangle property.
            return Rectangle.IntersectsWith(rectangle);
        }
        ////得到矩阵范围
        public override RectangleF getPoints()
        {
            return rectangle;
        }


        //移动矩阵
        public override void Move(float deltaX, float deltaY)
        {
            // Locked objects ignore moves; otherwise both offsets are added to the position and
            // the object is marked dirty.
            if(Locked)return;
            
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            this.Dirty = true;
        }

        //设置矩阵大小
        public override void setRectangle(float width, float height)
        {
            // Sets the size with no minimum check and leaves the position as it is.
            rectangle.Width = width;
            rectangle.Height = height;
        }

        /// <summary>
        /// Same as SetRectangle but with a minimum side of 8 instead of 18, so a 10x10 size is
        /// accepted here and rejected there.
        /// </summary>
        public void setRectangle(float x, float y, float width, float height)
        {
            if (width < 8
            || height < 8) return;
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }

        //打印当前对象
        public override void Dump()
        {
            // Invariant culture makes the trace use "." as the decimal point whatever the system
            // locale is.
            base.Dump();
            System.Diagnostics.Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public override void Normalize()
        {
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }

        //存到streaming
        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // The ratio flag has its own key so LoadFromStream can read it on its own try.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", "baochibili", orderNumber, objectIndex), baochibili);
            // The float rectangle is stored as an integer Rectangle: Convert.ToInt32 rounds half
            // to even, so 10.5 becomes 10 and 11.5 becomes 12.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", DrawImage.entryRectangle, orderNumber, objectIndex), 
                new Rectangle(Convert.ToInt32(rectangle.Left), Convert.ToInt32(rectangle.Top), Convert.ToInt32(rectangle.Width), Convert.ToInt32(rectangle.Height)));
            // The bitmap is stored as a serialized object, and it may be null.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", DrawImage.entryImage, orderNumber, objectIndex),
                TheImage);
            // The base fields are written last under the same order number and index.
            base.SaveToStream(info, orderNumber, objectIndex);
        }

        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // The newer ratio flag has its own try, so a file without it keeps the default and
            // still loads rectangle and image. If one of those two is missing, the read after it
            // is skipped and the fields keep their current values, while the base fields still
            // load below.
            try
            {
                this.baochibili = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", "baochibili", orderNumber, objectIndex));
            }
            catch
            {
            }
            try
            {
                // The stored Rectangle converts to RectangleF on assignment, so loaded sizes are
                // whole numbers.
                this.rectangle = (Rectangle)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", DrawImage.entryRectangle, orderNumber, objectIndex), typeof(Rectangle));
                this.TheImage = (Bitmap)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", DrawImage.entryImage, orderNumber, objectIndex), typeof(Bitmap));
            }
            catch
            {
            }
            // Runs even when the reads above failed, so the shared fields still load.
            base.LoadFromStream(info, orderNumber, objectIndex);
        }

        //由两个点运算得到一个矩阵
        public static Rectangle GetNormalizedRectangle(int x1, int y1,
                                              int x2, int y2)
        {
            // Swaps so that x1 and y1 become the smaller values: points (10, 50) and (4, 20) give
            // Rectangle(4, 20, 6, 30).
            if (x2 < x1)
            {
                int tmp = x2;
                x2 = x1;
                x1 = tmp;
            }
            if (y2 < y1)
            {
                int tmp = y2;
                y2 = y1;
                y1 = tmp;
            }
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        //由两个点运算得到一个矩阵
        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            // Either point may be any corner; the result always has width and height of zero or
            // more.
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        //由rectabgle转换得到一个矩阵
        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            // Rebuilds the two opposite corners from position and size, so Rectangle(10, 10, -4,
            // 5) becomes Rectangle(6, 10, 4, 5).
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }

	}
}
