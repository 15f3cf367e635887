/*
 * Draws a PDF417 barcode as a movable, rotatable label object whose text is either fixed or read
 * from a shared data table or a generated sequence. Draw builds a transform for screen, driver
 * printing or driverless printing, then calls createCode. createCode resolves the text, encodes it
 * with Pdf417lib, paints each module at the origin, and resizes the object's rectangle to fit.
 * Handle drags in MoveHandleTo step the module sizes hs and ws between 1 and 5 rather than
 * stretching the rectangle. SaveToStream and LoadFromStream write and read the same keyed values
 * in the same pairing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Data;
using System.Collections;
using ClassPDF;

namespace DrawTools
{
    /// <summary>
    /// PDF417 barcode object
    /// </summary>
    
    public class DrawPDF417  : DrawObject 
    {
		/// <summary>
		/// createCode overwrites this with the resolved text on every draw, so after a database or
		/// sequence draw it holds the last value drawn, not what the user typed.
		/// </summary>
		public string Text
		{
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
		}

        //绘制PDF417码
        public void createCode(Graphics canvas)
	    {
		    // Paints at the canvas origin, so the caller must set the canvas transform first, as
		    // Draw does. Any exception is logged and swallowed, leaving the rectangle at its
		    // previous size.
		    try
		    {
                // With no shared rows the object is permanently switched to fixed text, not just
                // for this draw.
                if( GetTextType == DrawObject.TextType.database )
                 {
                   if ( Common.DataSource == null || Common.DataSource.Rows.Count <= 0)
                   {
                       GetTextType = DrawObject.TextType.common;
                   }
                 }
                // Likewise, an empty or missing sequence list permanently switches the object to
                // fixed text.
                if (GetTextType == DrawObject.TextType.number)
                 {
                    if (seq.getSequenceList() == null || seq.getSequenceList().Rows.Count <= 0)
                    {
                        GetTextType = DrawObject.TextType.common;
                    }
                 }
                 String strInfo = string.Empty;
                  switch (GetTextType)
                  {
                      case DrawObject.TextType.database:
                         // Keeps the object's table in step with the shared table whenever they
                         // differ, so switching data sources is picked up on the next draw.
                         if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource != Common.DataSource)
                         {
                             DataSource = Common.DataSource;
                         }
                         //当前记录必须小于等于最大值
                         if (CurrentRecord >= DataSource.Rows.Count) { CurrentRecord = DataSource.Rows.Count - 1; }
                         // Joins the current row's values for each listed column, in list order.
                         // Columns missing from the table are skipped, and per-column errors are
                         // ignored, so an empty list or no matching columns gives empty text. A
                         // negative CurrentRecord reads nothing.
                         foreach( String item in ValueColumnList  )
                         {
                           try
                           {
                            if (DataSource.Columns.Contains(item) && CurrentRecord >= 0)
                            {
                                strInfo += DataSource.Rows[CurrentRecord][item].ToString();
                            }
                           }
                           catch
                           {
                           }
                         }
                       break;
                      case DrawObject.TextType.number:
                        // Sizes the sequence to match the shared table's row count so each data
                        // row gets one sequence value. For example, 10 shared rows give
                        // SequenceRecord 10, and no shared table gives 1.
                        int rows = Common.DataSource == null ? 0 : Common.DataSource.Rows.Count;
                        // Rebuilds the sequence list only when the cached table is empty or its
                        // row count no longer matches the shared table, so an unchanged layout
                        // reuses it.
                        if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource.Rows.Count != rows)
                         {
                                if (DataSource == null || DataSource.Rows.Count != rows) 
                                { 
                                    // This assignment runs only when the count actually differs or
                                    // nothing is cached, so an empty cached table whose size
                                    // matches keeps the current SequenceRecord before the list is
                                    // refetched.
                                    seq.SequenceRecord = rows == 0 ? 1 : rows; 
                                }
                                DataSource = seq.getSequenceList();
                         }
                         //当前记录必须小于等于最大值
                         if (CurrentRecord >= DataSource.Rows.Count) { CurrentRecord = DataSource.Rows.Count - 1; }
                         // The sequence value is read from the "xuliehao" column of the current
                         // record. If that column is absent, the text becomes empty.
                         if (DataSource.Columns.Contains("xuliehao") && CurrentRecord >= 0)
                         {
                                strInfo = DataSource.Rows[CurrentRecord]["xuliehao"].ToString();
                         }
                        break;
                      default:
                          // Fixed text: the stored Text is drawn unchanged.
                          strInfo = Text;
                      break;
                  }
                // Stores the resolved text back into Text, which is what SaveToStream later writes
                // out.
                Text = strInfo;
                // Text containing "0:00:00" is replaced by whatever Common.UpdateTime returns for
                // it.
                if (Text.IndexOf("0:00:00") >= 0) { Text = Common.UpdateTime(Text); }
                Pdf417lib pdf417 = new Pdf417lib();
                pdf417.setText(Text);
                pdf417.Options = 128;
                pdf417.encode();
                // Each module is hs pixels wide and ws pixels tall, so 69 bit columns at hs 2 give
                // a 138-pixel-wide code.
                int bitmapWidth = pdf417.BitColumns * hs;
                int bitmapHeight = pdf417.CodeRows * ws;
                sbyte[] outbits = pdf417.OutBits;

                // Bytes per output row, rounded up: BitColumns 69 gives (68 / 8) + 1 = 9 bytes, of
                // which only 5 bits of the ninth are real modules.
                int byteColumns = (pdf417.BitColumns - 1) / 8 + 1;

                // x counts rows and y counts columns. x starts at -1 so the first byte, index 0,
                // moves it to row 0.
                int x = - 1, y = 0;
                // OutBits is row-major, with byteColumns bytes per row, so every byteColumns-th
                // byte starts a new row and resets the column.
                for (int ci = 0; ci < outbits.Length; ci++)
                {
                    if (ci % byteColumns == 0)
                    {
                        x++;
                        y = 0;
                    }
                    int value = outbits[ci];

                    // Bits are read most significant first, matching left-to-right module order. A
                    // set bit paints white and a clear bit paints black.
                    for (int i = 7; i >= 0; i--)
                    {
                        int mask = (int)Math.Pow(2, i);

                        if ((value & mask) != 0)
                        {
                            canvas.FillRectangle(Brushes.White, y * hs, x * ws, hs, ws);
                        }
                        else
                        {
                            canvas.FillRectangle(Brushes.Black, y * hs, x * ws, hs, ws);
                        }
                        ++y;
                        // Stops at the last real column so padding bits in the final byte of each
                        // row are not drawn. With 69 columns, the ninth byte stops after 5 bits.
                        if (y == pdf417.BitColumns)
                        {
                            break;
                        }
                    }
                }


                //示意区域设定
                if (Rotation == 0 || Rotation == 180)
                {
                    // At 180 the bottom-right corner stays fixed as the code size changes. For
                    // example, X 10 and Width 100 with a 70-pixel code gives X 40.
                    if (Rotation == 180)
                    {
                        rectangle.X = rectangle.X + rectangle.Width - bitmapWidth;
                        rectangle.Y = rectangle.Y + rectangle.Height - bitmapHeight;
                    }

                    // The stored rectangle always follows the encoded size, which is why
                    // MoveHandleTo never sets it directly.
                    rectangle.Width = bitmapWidth;
                    rectangle.Height = bitmapHeight;
                }
                else
                {

                    // At 90 the right edge stays fixed, using the code's height as the new width.
                    if (Rotation == 90)
                    {
                        rectangle.X = rectangle.X + rectangle.Width - bitmapHeight;
                    }

                    // At 270 the bottom edge stays fixed, using the code's width as the new
                    // height.
                    if (Rotation == 270)
                    {
                        rectangle.Y = rectangle.Y + rectangle.Height - bitmapWidth;
                    }
                    // For quarter turns width and height are swapped, so Rectangle describes the
                    // rotated footprint on the label.
                    rectangle.Width = bitmapHeight;
                    rectangle.Height = bitmapWidth;
                }

			

		    }
		    catch(Exception ex)
		    {
			   // Errors are recorded through SystemLogs with no message and not rethrown, so a
			   // failed encode simply draws nothing more.
			   DrawTools.ClassUI.SystemLogs.RecordLogs( ex,string.Empty); 
		    }
	    }

        /// <summary>
        /// Produces an independent copy offset by 5 in X and Y so it does not sit exactly on the
        /// original.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawPDF417 copy = new DrawPDF417();
            copy.Text = Text;
            // The bitmap is cloned so disposing one object's image does not affect the other.
            copy._image = _image != null ? (Bitmap)_image.Clone() : _image;
            copy.rectangle = rectangle;
            copy.rectangle.X += 5;
            copy.rectangle.Y += 5;
            copy.Rotation = Rotation;
            copy.direct = direct;
            copy.hs = hs;
            copy.ws = ws;
            copy.GetTextType = GetTextType;
            // seq and DataSource are assigned, not duplicated, so the copy reads the same sequence
            // and table objects as the original.
            copy.seq = seq;
            copy.DataSource = DataSource;
            // ArrayList.Clone is shallow: the list is new but its column-name strings are shared,
            // which is harmless for strings.
            copy.ValueColumnList = (ArrayList)ValueColumnList.Clone();
            copy.FilePath = FilePath;
            copy.IsHead = IsHead;
            copy.TableName = TableName;
            copy.SequenceHex = SequenceHex;
            copy.SequenceStep = SequenceStep;
            copy.sequenceCurrent = sequenceCurrent;
            copy.sequencefirst = sequencefirst;
            copy.SequenceIncremental = SequenceIncremental;
            copy.SequenceCharCount = SequenceCharCount;
            // Base-class fields are copied last through FillDrawObjectFields.
            FillDrawObjectFields(copy);
            return copy;
        }

        /// <summary>
        /// Exposes the rotated footprint that createCode computed, in label coordinates before
        /// zoom.
        /// </summary>
        public override RectangleF Rectangle
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        public string des = "utf-8";

        private Pdf417lib pdf417 = new Pdf417lib();
        private string text = "12345678";
        /// <summary>
        /// Horizontal pixels per module column; MoveHandleTo keeps it between 1 and 5.
        /// </summary>
        public int hs = 1;
        /// <summary>
        /// Vertical pixels per code row; MoveHandleTo keeps it between 1 and 5.
        /// </summary>
        public int ws = 1;

        /// <summary>
        /// Serialization key prefixes, combined with the order number and object index. For
        /// example, order 2 and index 5 give "Rect2-5".
        /// </summary>
        private const string entryRectangle = "Rect";
        private const string entryImage = "Image";
        private const string entryImageOriginal = "OriginalImage";
        private const string entryWidth = "Width";
        private const string entryHeight = "Height";
        private const string entryText = "Text";
        private const string entryDataList = "DataList";
        

        private RectangleF rectangle;
        private Bitmap _image;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DrawPDF417() 
        {
            // SetRectangle ignores sizes under 8, so this call leaves the rectangle at its zero
            // default until createCode sizes it on the first draw.
            SetRectangle(0,0, 1, 1);
            Initialize();
        }

        /// <summary>
        /// Sets a 1 by 1 placeholder at the given point. The first draw replaces the size with the
        /// encoded code size.
        /// </summary>
        public DrawPDF417(int x, int y) 
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = 1;
            rectangle.Height = 1;
            Initialize(); 
        }

        public DrawPDF417(int x, int y, Bitmap image)
        {
            rectangle.X = x;
            rectangle.Y = y;
            // The bitmap is cloned, so the caller keeps ownership of the one passed in.
            _image = (Bitmap)image.Clone();
            // Skipped by SetRectangle when the image is under 8 pixels in either dimension,
            // leaving the 0 by 0 size with only X and Y set.
            SetRectangle(rectangle.X, rectangle.Y, image.Width, image.Height);
            Center = new Point(x + image.Width / 2, y + image.Height / 2);
            TipText = String.Format("Image Center @ {0}, {1}", Center.X, Center.Y);
            Initialize();
        }

        public override void Draw(Graphics g)
        {
            // Graphics.Transform returns a copy, so t holds the original to restore afterward and
            // temp is a separate matrix to modify.
            Matrix t = g.Transform;
            Matrix temp = g.Transform;
                
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            
            // Label size in device units from Dpi.MToDX, used to mirror coordinates when the page
            // is turned.
            DrawAreaWH = new int[] { Dpi.MToDX(Common.LableWidth), Dpi.MToDX(Common.LableHeight) };

            // Driverless printing: coordinates are mapped into the turned page, then rotated by
            // the extra turn and shifted so the rotated code lands inside its box.
            if (IsPrint.IsNOdriverPrint && Common.IsFree_drive_print())
            {
                // Objects marked not to print are skipped entirely; the graphics transform has not
                // been touched yet.
                if (!this.Isprint) { return; }

                int Awidth = DrawAreaWH[0];
                int Aheight = DrawAreaWH[1];
                // turnAngle is the extra turn on top of the page orientation. For example, Rotation 270
                // with direct 90 gives 180.
                int turnAngle = Rotation - direct;
                switch (direct)
                {
                    // Page turned 90: the label's x becomes the page y, mirrored against the label
                    // height. For example, Aheight 400, x 10, y 20 and width 50 give x 20 and y
                    // 340.
                    case 90:
                        float temp1 = x;
                        x = y;
                        y = Aheight - temp1 - width;
                        // Prepended operations act in the object's own space before the existing
                        // transform. The translations below therefore move the drawing origin
                        // relative to the rotated axes.
                        temp.RotateAt(turnAngle, new PointF(x, y), MatrixOrder.Prepend);

                        switch (this.Rotation)
                        {
                            case 0:
                                temp.Translate(x - width, y, MatrixOrder.Prepend);
                                break;
                            case 90:
                                temp.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 180:
                                temp.Translate(x, y - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                temp.Translate(x - height, y - width, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    case 180:
                        // Page turned 180: both axes are mirrored so the box's far corner becomes
                        // its new origin.
                        x = Awidth - x - width;
                        y = Aheight - y - height;
                        temp.RotateAt(turnAngle, new PointF(x, y), MatrixOrder.Prepend);

                        switch (this.Rotation)
                        {
                            case 0:
                                temp.Translate(x - width, y - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                temp.Translate(x - height, y, MatrixOrder.Prepend);
                                break;
                            case 180:
                                temp.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 270:
                                temp.Translate(x, y - width, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    case 270:
                        float t1 = x;
                        // Page turned 270: the page x is mirrored from the label's y and height,
                        // and the page y takes the old x.
                        x = Awidth - y - height;
                        y = t1;
                        temp.RotateAt(turnAngle, new PointF(x, y), MatrixOrder.Prepend);

                        switch (this.Rotation)
                        {
                            case 0:
                                temp.Translate(x, y - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                temp.Translate(x - height, y - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                temp.Translate(x - width, y, MatrixOrder.Prepend);
                                break;
                            case 270:
                                temp.Translate(x, y, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    default:
                        // No page turn: the extra turn equals Rotation, applied around the box's
                        // top-left corner.
                        temp.RotateAt(turnAngle, new PointF(x, y), MatrixOrder.Prepend);
                        switch (this.Rotation)
                        {
                            case 0:
                                temp.Translate(x, y, MatrixOrder.Prepend);
                                break;
                            case 90:
                                temp.Translate(x, y - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                temp.Translate(x - width, y - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                temp.Translate(x - height, y, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                }



            }
            else if (IsPrint.Printing)
                {
                    if (!this.Isprint ) { return; }

                    int Awidth = DrawAreaWH[0];
                    int Aheight = DrawAreaWH[1];
                    // Driver printing uses the same coordinate mapping as driverless printing.
                    // Math.Abs lets negative angles such as -90 select the same case.
                    int angle = direct == Rotation ? Rotation : direct;

                    if (Math.Abs(angle) == 90)
                    {
                        float temp1 = x;
                        x = y;
                        y = Aheight - temp1 - width;
                    }

                    if (Math.Abs(angle) == 180)
                    {
                        x = Awidth - x - width;
                        y = Aheight - y - height;
                    }

                    if (Math.Abs(angle) == 270)
                    {
                        float t1 = x;
                        x = Awidth - y - height;
                        y = t1;
                    }
                    // Appended operations act after the existing transform, in page space.
                    // Translation is applied first, then rotation around the mapped point.
                    temp.Translate(x, y, MatrixOrder.Append);

                    if (direct != Rotation)
                    {
                        // Rotation turns the code by its difference from the page turn. The
                        // offsets below push the rotated image back into its box, using width or
                        // height depending on which side swung outside.
                        temp.RotateAt(Rotation - direct, new PointF(x, y), MatrixOrder.Append);

                        
                        if (direct == 90)
                        {
                            if (Rotation == 0)         { temp.Translate(0, width, MatrixOrder.Append);             }
                            if (Rotation == 180)       { temp.Translate(height, 0, MatrixOrder.Append );           }
                            if (Rotation == 270)      { temp.Translate(height, width, MatrixOrder.Append );       }
                        }
                        else if (direct == 180 )
                        {
                            if (Rotation == 0)        { temp.Translate(width, height, MatrixOrder.Append );        }
                            if (Rotation == 90)       { temp.Translate(0, height, MatrixOrder.Append );            }
                            if (Rotation == 270)      { temp.Translate(width ,0, MatrixOrder.Append );             }
                        }
                        else if (direct == 270)
                        {
                            if (Rotation == 0)      { temp.Translate(height, 0, MatrixOrder.Append );              }
                            if (Rotation == 90)     { temp.Translate(height, width, MatrixOrder.Append );          }
                            if (Rotation == 180)    {temp.Translate(0,width, MatrixOrder.Append );                 }
                        }
                        else
                        {
                            if (Rotation == 90)     {temp.Translate(width, 0, MatrixOrder.Append );                }
                            if (Rotation == 180)    {temp.Translate(width, height, MatrixOrder.Append );           }
                            if (Rotation == 270)    {temp.Translate(0,height, MatrixOrder.Append );                }
                        }
                    }
                    
                }
                else
                {
                    // Screen drawing: the position is scaled by the zoom factor, and the rotation
                    // is prepended around the origin so it acts before that translation.
                    temp.Translate(x * CZoom.getZoom(), y * CZoom.getZoom(), MatrixOrder.Append);
                    temp.RotateAt(this.Rotation, new PointF(0, 0), MatrixOrder.Prepend);

                    // A positive GDI+ angle turns clockwise, so at 90 the code swings into
                    // negative x. Shifting by the stored width, which createCode set to the code's
                    // height, brings it back inside the box.
                    if (this.Rotation == 90) { temp.Translate(width * CZoom.getZoom(), 0, MatrixOrder.Append); }
                    if (this.Rotation == 180) { temp.Translate(width * CZoom.getZoom(), height * CZoom.getZoom() , MatrixOrder.Append); }
                    if (this.Rotation == 270) { temp.Translate(0 , height * CZoom.getZoom(), MatrixOrder.Append); }
                    
                }

                // Must be set before createCode, which always paints at (0, 0) in the current
                // transform.
                g.Transform = temp;

            // Restoring t afterward keeps later objects unaffected. Disposing both matrices is
            // safe because the Transform setter keeps its own copy.
            createCode(g);
            g.Transform = t; 
            t.Dispose();
            temp.Dispose();
        }

        
        public override void SetAttributes()
        {
           
            // Opens the property dialog modally on this object; the form is disposed when it
            // closes.
            using (FormPDF pdf = new FormPDF( this  ))
            {
                pdf.ShowDialog();
            }
        }

		public void SetRectangle(float x, float y, float width, float height)
		{
            // Sizes under 8 in either dimension are ignored entirely, position included.
            if (width < 8 || height < 8) 
            { 
                return; 
            }
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height =  height;
		}

		/// <summary>
		/// Handles are numbered 1 to 8 clockwise from top-left, matching the cases in MoveHandleTo.
		/// </summary>
		public override int HandleCount
		{
			get
			{
				return 8;
			}
		}

        /// <summary>
        /// Returns a handle number when a live handle is hit, 0 for a hit inside the body, and -1
        /// for a miss.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    // Only the three handles on the code's trailing corner are active for each
                    // rotation: 4-6 at 0, 6-8 at 90, 1, 2 and 8 at 180, and 2-4 at 270. Any other
                    // angle tests all eight. DrawTracker uses the same sets, and both must change
                    // together.
                    if (Rotation == 0 || Rotation == 360)
                    {
                        switch (i)
                        {
                            case 4:
                            case 5:
                            case 6:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 90)
                    {
                        switch (i)
                        {
                            case 6:
                            case 7:
                            case 8:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 180)
                    {
                        switch (i)
                        {
                            case 1:
                            case 2:
                            case 8:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 270)
                    {
                        switch (i)
                        {
                            case 2:
                            case 3:
                            case 4:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (GetHandleRectangle(i).Contains(point))
                    { return i; }
                
                }
            }

            // Also reached when a selected object's handles miss.
            if (PointInObject(point))  { return 0; }
            
            return -1;		
        }


		/// <summary>
		/// Tests the unrotated stored rectangle, which already holds the rotated footprint after a
		/// draw.
		/// </summary>
		protected override bool PointInObject(Point point)
        {
			return rectangle.Contains(point);
		}

		public override void DrawTracker(Graphics g)
		{
            // Nothing is drawn for unselected objects or when del is set.
            if (this.Selected && !del)
            {
                //绘制外边选中区域
                Pen aPen = new Pen(Color.Red, 0.5f / CZoom.getZoom());
                aPen.DashStyle = DashStyle.Custom;
                aPen.DashPattern = new float[] { 2.0F, 2.0F };

                // Corner handles 1, 3, 5 and 7 in order, closed by repeating 1, give the outline.
                PointF[] p = new PointF[5];
                p[0] = GetHandle(1);
                p[1] = GetHandle(3);
                p[2] = GetHandle(5);
                p[3] = GetHandle(7);
                p[4] = GetHandle(1);

                g.DrawLines(aPen, p);

                //绘制缩放手柄
                Pen aPen2=new Pen(Color.Blue);
                // Only the same handle subset that HitTest accepts is drawn, so what the user sees
                // is what can be grabbed.
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (Rotation == 0 || Rotation == 360)
                    {
                        switch (i)
                        {
                            case 4:
                            case 5:
                            case 6:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 90)
                    {
                        switch (i)
                        {
                            case 6:
                            case 7:
                            case 8:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 180)
                    {
                        switch (i)
                        {
                            case 1:
                            case 2:
                            case 8:
                                break;
                            default:
                                continue;
                        }
                    }
                    if (Rotation == 270)
                    {
                        switch (i)
                        {
                            case 2:
                            case 3:
                            case 4:
                                break;
                            default:
                                continue;
                        }
                    }
                    g.DrawEllipse(aPen2, GetHandleRectangle(i));
                }
                aPen.Dispose();
                aPen2.Dispose();
            }
		}

		/// <summary>
		/// Does not resize the rectangle. It compares the dragged edge with the current one and
		/// steps hs or ws by one per call, and createCode then resizes the rectangle on the next
		/// draw. Locked objects ignore drags.
		/// </summary>
		public override void MoveHandleTo(PointF point, int handleNumber)
		{
            //如果锁定禁止移动
            if (Locked) { return; }

            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;
            float mx = point.X;
            float my = point.Y;
			
			// Each handle moves only its own edges; the other edges keep the current rectangle's
			// values.
			switch (handleNumber)
			{
				case 1:
					left = mx;
					top = my;
					break;
				case 3:
					right = mx;
					top = my;
					break;
				case 5:
					right = mx;
					bottom = my;
					break;
				case 7:
					left = mx;
					bottom = my;
					break;
				case 2:
					top = my;
					break;
				case 4:
					right = mx;
					break;
				case 6:
					bottom = my;
					break;
				case 8:
					left = mx;
					break;
			}
            
            
            // At 0, a right-edge drag of at least 50 changes hs and a bottom drag of at least 20
            // changes ws. For example, dragging handle 4 60 pixels right takes hs from 2 to 3.
            if (Rotation == 0 || Rotation == 360)
            {
                if (right - Rectangle.Right >= 50)
                {  hs = hs + 1; }
                if (right - Rectangle.Right <= -50)
                { hs = hs -1; }

                ////上下距离
                if (bottom - Rectangle.Bottom >= 20)
                {ws = ws+1;} 
                if (bottom - Rectangle.Bottom <= -20)
                {ws = ws - 1;} 
            }
            // At 90 the code's columns run down the label, so bottom drags change hs and left
            // drags change ws, with dragging left widening it.
            if (Rotation == 90)
            {
                //上下距离
                if (left - Rectangle.Left >= 50)
                {ws = ws - 1; }
                if (left - Rectangle.Left <= -50)
                {ws = ws + 1; }

                ////宽
                if (bottom - Rectangle.Bottom >= 20)
                {hs = hs + 1; }
                if (bottom - Rectangle.Bottom <= -20)
                {hs = hs - 1; }
            }
            // At 180 the growing edges are left and top, so moving them outward, which is a
            // negative difference, increases the sizes.
            if (Rotation == 180)
            {
                if (left - Rectangle.Left >= 50)
                {hs = hs - 1;}
                if (left - Rectangle.Left <= -50)
                {hs = hs + 1;}
                
                ////上下距离
                if (top -Rectangle.Top >= 20)
                {ws = ws - 1;}
                if (top - Rectangle.Top <= -20)
                {ws = ws + 1;}
            }
            // At 270 the right edge maps to ws and the top edge to hs, with moving the top upward
            // increasing hs.
            if (Rotation == 270)
            {
                //宽
                if (right - Rectangle.Right >= 50)
                {ws = ws + 1;}
                if (right - Rectangle.Right <= -50)
                {ws = ws - 1;}

                ////上下距离
                if (top - Rectangle.Top >= 20)
                { hs = hs - 1; }
                if (top - Rectangle.Top <= -20)
                { hs = hs + 1; }
            }
            // Module sizes are clamped to 1 to 5 after any step, so repeated drags cannot push
            // them outside that range.
            if (ws < 1) { ws                = 1 ; }
            if (hs < 1) { hs                = 1 ; }
            if (ws > 5) { ws                = 5 ; }
            if (hs > 5) { hs                = 5 ; }
		}

        /// <summary>
        /// The parameter hides the field of the same name, so the property supplies this object's
        /// own bounds.
        /// </summary>
        public override bool IntersectsWith(RectangleF rectangle)
        {
            return Rectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Locked objects ignore moves; otherwise the offset is added and the object is marked
        /// dirty.
        /// </summary>
        public override void Move(float deltaX, float deltaY)
        {
            // 如果锁定禁止移动
            if (Locked) { return; }

            rectangle.X += deltaX;
            rectangle.Y += deltaY;

            Dirty = true;
        }

        public override RectangleF getPoints()
        {
            return rectangle;
        }

        public override void Dump()
        {
            base.Dump();
            Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(CultureInfo.InvariantCulture));
        }

        public override void Normalize()
        {
            // Delegates to DrawRectangle's normalizer, not to the static helpers below.
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }


        #region Serialization Load and Save

        // Saves to Serialization Stream

        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // The rectangle is stored as whole numbers via Convert.ToInt32, which rounds to
            // nearest with ties to even, so fractional positions are lost on save.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), new System.Drawing.Rectangle( Convert.ToInt32( rectangle.Left),Convert.ToInt32( rectangle.Top),Convert.ToInt32( rectangle.Width),Convert.ToInt32( rectangle.Height )));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryImage, orderNumber, objectIndex), _image);
            // The Width key holds ws and the Height key holds hs. LoadFromStream reads them back
            // in the same pairing, so both methods must change together.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth , orderNumber, objectIndex), ws);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryHeight, orderNumber, objectIndex), hs);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText  , orderNumber, objectIndex), Text);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), ValueColumnList);
            // Base-class values are written after this object's own keys.
            base.SaveToStream( info, orderNumber, objectIndex );
        }

        // Loads from Serialization Stream

        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // Any missing or mistyped key stops reading there. Values already read are kept, and
            // the rest keep their prior values.
            try
            {
                rectangle = (System.Drawing.Rectangle)info.GetValue(string.Format( CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex ), typeof(System.Drawing.Rectangle));
                _image = (Bitmap)info.GetValue(string.Format( CultureInfo.InvariantCulture, "{0}{1}-{2}", entryImage, orderNumber, objectIndex ), typeof(Bitmap));
                ws     = info.GetInt32(string.Format( CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth, orderNumber, objectIndex ));
                hs     = info.GetInt32(string.Format( CultureInfo.InvariantCulture, "{0}{1}-{2}", entryHeight, orderNumber, objectIndex ));
                Text    = info.GetString(string.Format( CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText, orderNumber, objectIndex ));
                ValueColumnList = (ArrayList)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), typeof(ArrayList));
            }
            catch
            {
                
            }
            // Base values load even when the object's own keys failed.
            base.LoadFromStream( info, orderNumber, objectIndex );
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Creates a rectangle with all values >= 0
        /// </summary>
        /// <param name="x1">First x</param>
        /// <param name="y1">First y</param>
        /// <param name="x2">Second x</param>
        /// <param name="y2">Second y</param>
        /// <returns>Normalized Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // Swaps corners so width and height are never negative. For example, (30, 40, 10, 5)
            // gives X 10, Y 5, width 20 and height 35.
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
            return new System.Drawing.Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// Creates a rectangle with all values >= 0
        /// </summary>
        /// <param name="p1">First Point</param>
        /// <param name="p2">Second Point</param>
        /// <returns>Normalized Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            // Routes two points through the four-coordinate version.
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Creates a rectangle with all values >= 0
        /// </summary>
        /// <param name="r">Rectangle To Normalize</param>
        /// <returns>Normalized Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(System.Drawing.Rectangle r)
        {
            // Converts a rectangle to its two corners so negative widths or heights are flipped
            // into place.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
        #endregion
    }
}
