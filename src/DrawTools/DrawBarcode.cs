using System;
using System.Windows.Forms; 
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Collections;
using DrawTools.ClassUI;  
using DrawTools;

namespace DrawTools
{
    /// <summary>
    /// Summary description for DrawBarcode.
    /// </summary>
    public class DrawBarcode : DrawObject
    {

        const string entryRectangle = "Rect";
        const string entryImage = "Image";
        const string entryImageOriginal = "OriginalImage";
        const string entryText = "Text";
        const string entryFontName = "FontName";
        const string entryFontBold = "FontBold";
        const string entryFontItalic = "FontItalic";
        const string entryFontSize = "FontSize";
        const string entryFontStrikeout = "FontStrikeout";
        const string entryFontUnderline = "FontUnderline"; 
        const string entryWidth = "Width";
        const string entryHeight = "Height";
        const string entryCode = "Code";
        const string entryType = "Type"; 

        /*二进制打印参数*/
        const string entryDataList = "DataList"; 
        private bool code = true; 
        private String text = "12345678"; 
        private BarcodeLib.TYPE type = BarcodeLib.TYPE.QR; 
        private RectangleF rectangle;
        private Image _image;
        private Font _font;
        private float BARWIDTH = Dpi.MToDX_Float(3.73126f) * 10;
        private float BARHEIGHT = 40;
        /*二进制打印参数 over*/


        #region properties
        public bool Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public String Text
        {
            get
            {
                return text;
            }
            set
            {
                //2011-12-29 消除换行符

                String temp = value;

                temp = temp.Replace(Environment.NewLine, String.Empty );
                 
            
                text = temp;
            }
        }
        public BarcodeLib.TYPE Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public Font TheFont
        {
            get
            {
                if (_font == null)
                {
                    _font = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Regular);
                }
                return _font;
            }
            set
            {
                //2012-1-5 当字体大小小于1时，打印机只能打印一点，需要对BARHEIGHT进行判定
                if (_font != null && value != null)
                {
                    BARHEIGHT += value.Height - _font.Height;
                    BARWIDTH += TextRenderer.MeasureText(Text, value).Width - TextRenderer.MeasureText(Text, _font).Width;

                    if (Rotation == 90 || Rotation == 270)
                    {
                        setRectangle(BARHEIGHT, BARWIDTH);
                    }
                    else
                    {
                        setRectangle(BARWIDTH, BARHEIGHT);
                    }
                }
                _font = value;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// 创建二位码
        /// </summary>
        /// <returns></returns>
        public Bitmap createCode(Graphics g)
        {

            Bitmap result = null;

            try
            {

                if (GetTextType == TextType.database)
                {
                    if (Common.DataSource == null || Common.DataSource.Rows.Count <= 0)
                    {
                        GetTextType = TextType.common;
                    }
                }

                if (GetTextType == TextType.number)
                {
                    if (seq.getSequenceList() == null || seq.getSequenceList().Rows.Count <= 0)
                    {
                        GetTextType = TextType.common;
                    }
                }

                String text = String.Empty;

                //---- 条码属性

                switch (GetTextType)
                {
                    case TextType.database:
                        //数据库取值赋值
                        if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource != Common.DataSource)
                        {
                            DataSource = Common.DataSource;
                        }

                        if (CurrentRecord >= DataSource.Rows.Count)
                        {
                            CurrentRecord = DataSource.Rows.Count - 1;
                        }
                        foreach (string colName in ValueColumnList)
                        {
                            try
                            {
                                if (DataSource.Columns.Contains(colName) && CurrentRecord >= 0)
                                {
                                    text += DataSource.Rows[CurrentRecord][colName].ToString();
                                }
                            }
                            catch { }
                        }
                        break;
                    case TextType.number:
                        //序列号取值赋值
                        int rows = Common.DataSource == null ? 0 : Common.DataSource.Rows.Count;
                        if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource.Rows.Count != rows)
                        {
                            if (DataSource == null || DataSource.Rows.Count != rows)
                            {
                                seq.SequenceRecord = rows == 0 ? 1 : rows;
                            }
                            DataSource = seq.getSequenceList();
                        }
                        if (CurrentRecord >= DataSource.Rows.Count)
                        {
                            CurrentRecord = DataSource.Rows.Count - 1;
                        }

                        if (DataSource.Columns.Contains("xuliehao") && CurrentRecord >= 0)
                        {
                            text = DataSource.Rows[CurrentRecord]["xuliehao"].ToString();
                        }

                        break;
                    default:
                        text = Text;
                        break;
                }
                Text = text;

                //------- 二维码 图片
                BarcodeLib.Barcode barcode = new BarcodeLib.Barcode();

                if (Text.IndexOf("0:00:00") >= 0)
                {
                    Text = Common.UpdateTime(Text);
                }

                barcode.IncludeLabel = Code;
                Image _textImage = null;

                try
                {
                    _textImage = barcode.Encode(Type,
                           Text
                           , Color.Black , Color.Transparent , TheFont , BARWIDTH , BARHEIGHT , g , rectangle.X ,rectangle.Y );
                    if (_textImage != null)
                    {
                        result = (Bitmap)_textImage;
                    }
                }
                catch
                {
                    Selected = false;
                }

            }
            catch (Exception ex)
            {
                SystemLogs.RecordLogs(ex, String.Empty);
            }
            return result;
        }

        //判断可否调整大小
        public bool isResizeFontSize()
        {
            if (Type == BarcodeLib.TYPE.ITF ||
                Type == BarcodeLib.TYPE.CODABAR || Type == BarcodeLib.TYPE.CODE128
                || Type == BarcodeLib.TYPE.CODE_128_A || Type == BarcodeLib.TYPE.QR
                || Type == BarcodeLib.TYPE.DM || Type == BarcodeLib.TYPE.PDF_417 
                || Type == BarcodeLib.TYPE.MaxiCode || Type == BarcodeLib.TYPE.AZTEC
                 )
            {
                return false;
            }

            return true;
        }

        public override DrawObject Clone()
        {
            DrawBarcode barcode = new DrawBarcode();
            //二进制打印参数
            barcode.TheFont = (Font)TheFont.Clone();
            barcode.Text = Text;
            barcode._image = _image == null ? _image : ((Image)_image.Clone());
            barcode.rectangle = rectangle;
            barcode.rectangle.X += 5;
            barcode.rectangle.Y += 5;
            barcode.Rotation = Rotation;
            barcode.direct = direct;
            barcode.Code = Code;
            barcode.BARWIDTH = BARWIDTH;
            barcode.BARHEIGHT = BARHEIGHT;

            barcode.Type = Type;
            barcode.GetTextType = GetTextType;
            barcode.seq = seq;
            barcode.DataSource = DataSource;
            barcode.ValueColumnList = (ArrayList)ValueColumnList.Clone();
            barcode.FilePath = FilePath;
            barcode.IsHead = IsHead;
            barcode.TableName = TableName;

            barcode.SequenceHex = SequenceHex;
            barcode.SequenceStep = SequenceStep;
            barcode.sequenceCurrent = sequenceCurrent;
            barcode.sequencefirst = sequencefirst;
            barcode.SequenceIncremental = SequenceIncremental;
            barcode.SequenceCharCount = SequenceCharCount;

            FillDrawObjectFields(barcode);
            return barcode;
        }
        public override System.Drawing.RectangleF Rectangle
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
        public DrawBarcode()
        {
            SetRectangle(0, 0, 1, 1);
            Initialize();
        }
        public DrawBarcode(int x, int y)
        {
            SetRectangle(x, y, BARWIDTH, BARHEIGHT);
            Initialize();
        }
        public override void Draw(Graphics g)
        {
            Matrix mtxOld = g.Transform;

            DrawAreaWH = new int[]{
                Dpi.MToDX(Common.LableWidth),
                Dpi.MToDX(Common.LableHeight)
            };

            Matrix mtx = mtxOld.Clone();
            float X0 = rectangle.Left;
            float Y1 = rectangle.Top;
            float fOldWidth = rectangle.Width;
            float fOldHeight = rectangle.Height;

            int iResultDir = 360 - direct + Rotation;

            if (iResultDir < 0)
            {
                iResultDir += 360;
            }
            if (iResultDir >= 360)
            {
                iResultDir -= 360;
            }


            if (IsPrint.Printing)
            {
                if (!Isprint)
                {
                    mtx.Dispose();
                    mtxOld.Dispose();
                    return;
                }
                mtx.RotateAt(iResultDir, new PointF(X0, Y1),
                        MatrixOrder.Append);
                if (direct == 0 || direct == 360)
                {

                    if (Rotation == 90)
                    {
                        mtx.Translate(fOldWidth, 0, MatrixOrder.Append);
                    }
                    if (Rotation == 180)
                    {
                        mtx.Translate(fOldWidth, fOldHeight, MatrixOrder.Append);
                    }
                    if (Rotation == 270)
                    {
                        mtx.Translate(0, fOldHeight, MatrixOrder.Append);
                    }
                }
                else if (direct == 90)
                {
                    if (iResultDir == 0)
                    {
                        mtx.Translate(Y1 - X0, (DrawAreaWH[1] - X0
                                - fOldWidth - Y1), MatrixOrder.Append);
                    }
                    if (iResultDir == 90)
                    {
                        mtx.Translate((Y1 + fOldHeight) - X0, (DrawAreaWH[1] - X0
                                - fOldWidth - Y1), MatrixOrder.Append);
                    }
                    if (iResultDir == 180)
                    {
                        mtx.Translate((Y1 + fOldHeight) - X0, (DrawAreaWH[1] - X0
                                - Y1), MatrixOrder.Append);
                    }
                    if (iResultDir == 270)
                    {
                        mtx.Translate(Y1 - X0, (DrawAreaWH[1] - X0 - Y1),
                                MatrixOrder.Append);
                    }
                }
                else if (direct == 180)
                {
                    if (iResultDir == 0)
                    {
                        mtx.Translate(DrawAreaWH[0] - fOldWidth
                                - X0 * 2, DrawAreaWH[1] - fOldHeight - Y1
                                * 2, MatrixOrder.Append);
                    }
                    if (iResultDir == 90)
                    {
                        mtx.Translate(DrawAreaWH[0] - X0 * 2, DrawAreaWH[1]
                                - fOldHeight - Y1 * 2, MatrixOrder.Append);
                    }
                    if (iResultDir == 180)
                    {
                        mtx.Translate(DrawAreaWH[0] - X0 * 2, DrawAreaWH[1] - Y1 * 2,
                                MatrixOrder.Append);
                    }
                    if (iResultDir == 270)
                    {
                        mtx.Translate(DrawAreaWH[0] - fOldWidth - X0 * 2,
                                DrawAreaWH[1] - Y1 * 2, MatrixOrder.Append);
                    }
                }
                else
                {
                    if (iResultDir == 0)
                    {
                        mtx.Translate((DrawAreaWH[0] - Y1
                                - fOldHeight - X0), X0 - Y1, MatrixOrder.Append);
                    }
                    if (iResultDir == 90)
                    {
                        mtx.Translate(DrawAreaWH[0] - Y1 - X0, X0 - Y1,
                                MatrixOrder.Append);
                    }
                    if (iResultDir == 180)
                    {
                        mtx.Translate(DrawAreaWH[0] - Y1 - X0, X0 + fOldWidth - Y1,
                                MatrixOrder.Append);
                    }
                    if (iResultDir == 270)
                    {
                        mtx.Translate((DrawAreaWH[0] - Y1 - fOldHeight) - X0,
                                (X0 + fOldWidth) - Y1, MatrixOrder.Append);
                    }
                }
            }
            else
            {
                if (Rotation != 0)
                {

                    mtx.RotateAt(Rotation, new PointF(X0, Y1),
                             MatrixOrder.Prepend);
                    if (Rotation == 90)
                    {
                        fOldWidth *= CZoom.getZoom();
                    }
                    if (Rotation == 180)
                    {
                        fOldWidth *= CZoom.getZoom();
                        fOldHeight *= CZoom.getZoom();
                    }
                    if (Rotation == 270)
                    {
                        fOldHeight *= CZoom.getZoom();
                    }
                }
                if (Rotation == 90)
                {
                    mtx.Translate(fOldWidth, 0, MatrixOrder.Append);
                }
                if (Rotation == 180)
                {
                    mtx.Translate(fOldWidth, fOldHeight, MatrixOrder.Append);
                }
                if (Rotation == 270)
                {
                    mtx.Translate(0, fOldHeight, MatrixOrder.Append);
                }
            }


            g.Transform = mtx;
            mtx.Dispose();

            Image oldImage = _image;
            _image = this.createCode(g);
            if (oldImage != null) oldImage.Dispose();

            g.Transform = mtxOld;
            mtxOld.Dispose();
        }
        public void SetRectangle(float x, float y)
        {
            rectangle.X = x;
            rectangle.Y = y;
            if (Rotation == 90 || Rotation == 270)
            {
                rectangle.Width = BARHEIGHT;
                rectangle.Height = BARWIDTH;
            }
            else
            {
                rectangle.Width = BARWIDTH;
                rectangle.Height = BARHEIGHT;
            }
        }
        public void SetRectangle(float x, float y, float width, float height)
        {
            if (rectangle.Height == height && rectangle.Width == width && rectangle.X == x && rectangle.Y == y)
            {
                return;
            }
            if (width > 1 && height > 1)
            {
                if (Rotation == 90 || Rotation == 270)
                {
                    BARHEIGHT = width;
                    BARWIDTH = height;
                }
                else
                {
                    BARWIDTH = width;
                    BARHEIGHT = height;
                }
            }
            else
            {
                return;
            }
            rectangle.X = x;
            rectangle.Y = y;
            if (Rotation == 90 || Rotation == 270)
            {
                rectangle.Width = BARHEIGHT;
                rectangle.Height = BARWIDTH;
            }
            else
            {
                rectangle.Width = BARWIDTH;
                rectangle.Height = BARHEIGHT;
            }
        }
        public override int HandleCount
        {
            get
            {
                return 8;
            }
        }
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            if (PointInObject(point))
            {
                return 0;
            }
            return -1;
        }
        protected override bool PointInObject(Point point)
        {
            return rectangle.Contains(point);
        }
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            if (Locked)
            {
                return;
            }
            float left = Rectangle.Left, top = Rectangle.Top, right = Rectangle.Right, bottom = Rectangle.Bottom, x = point.X, y = point.Y;
            if (handleNumber == 1 || handleNumber == 3 || handleNumber == 5 || handleNumber == 7)
            {
                if (handleNumber == 1)
                {
                    left = x;
                    top = y;
                }
                if (handleNumber == 3)
                {
                    right = x;
                    top = y;
                }
                if (handleNumber == 5)
                {
                    right = x;
                    bottom = y;
                }
                if (handleNumber == 7)
                {
                    left = x;
                    bottom = y;
                }
            }
            else
            {
                if (handleNumber == 2)
                {
                    top = y;
                }
                if (handleNumber == 4)
                {
                    right = x;
                }
                if (handleNumber == 6)
                {
                    bottom = y;
                }
                if (handleNumber == 8)
                {
                    left = x;
                }
            }

            Dirty = true;

            //大于 最小值

            int minWidth = 70;
            int minHeight = 20;

            if (TheFont != null)
            {
                int textWidth = TextRenderer.MeasureText(this.Text, TheFont).Width;
                if (minWidth < textWidth)
                {
                    minWidth = textWidth;
                }
                minHeight = TheFont.Height + 5;

            }

            float X = 0;
            float Y = 0;

            float Width = 0;
            float Height = 0;

            if (Rotation == 0 || Rotation == 180)
            {
                X = right - left < minWidth ?
                (handleNumber == 1 ||
                 handleNumber == 7 ||
                 handleNumber == 8 ?
                  rectangle.Right - minWidth :
                  rectangle.Left) :
                left;

                Y = bottom - top < minHeight ?
                 (handleNumber == 1 ||
                  handleNumber == 2 ||
                  handleNumber == 3 ?
                   rectangle.Bottom - minHeight :
                   rectangle.Top) :
                 top;

                Height = (bottom - top < minHeight ? minHeight : (bottom - top));

                Width = (right - left < minWidth ? minWidth : (right - left));
            }
            else
            {
                X = right - left < minHeight ?
                (handleNumber == 1 ||
                 handleNumber == 7 ||
                 handleNumber == 8 ?
                  rectangle.Right - minHeight :
                  rectangle.Left) :
                left;

                Y = bottom - top < minWidth ?
                 (handleNumber == 1 ||
                  handleNumber == 2 ||
                  handleNumber == 3 ?
                   rectangle.Bottom - minWidth :
                   rectangle.Top) :
                 top;

                Height = (bottom - top < minWidth ? minWidth : (bottom - top));

                Width = (right - left < minHeight ? minHeight : (right - left));
            }

            SetRectangle(X, Y, Width, Height);
        }
        public override bool IntersectsWith(RectangleF rectangle)
        {
            return Rectangle.IntersectsWith(rectangle);
        }

        public override RectangleF getPoints()
        {
            return Rectangle;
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

        public override void SetAttributes()
        {
            using (FormBarcode barcode = new FormBarcode(this))
            {
                barcode.ShowDialog();
            }
        }

        public override void setRectangle(float width, float height)
        {
            rectangle.Width = width;
            rectangle.Height = height;
        }

        #region debug Code
#if TRACE
        public override void Dump()
        {
            base.Dump();
            Trace.WriteLine("rectangle.X = " +
                rectangle.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Y = " +
                rectangle.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Width = " +
                rectangle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Height = " +
                rectangle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
#endif
        #endregion

        public override void Normalize()
        {
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }
        public override void SaveToStream(SerializationInfo info,
        int orderNumber, int objectIndex)
        {
            info.AddValue(String.Format(
                System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                entryRectangle, orderNumber, objectIndex),
                new Rectangle(Convert.ToInt32(rectangle.Left),
                    Convert.ToInt32(rectangle.Top),
                    Convert.ToInt32(rectangle.Width),
                    Convert.ToInt32(rectangle.Height)));
            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryImage, orderNumber, objectIndex), _image);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryText, orderNumber, objectIndex), Text);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontName, orderNumber, objectIndex), TheFont.Name);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontBold, orderNumber, objectIndex), TheFont.Bold);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontItalic, orderNumber, objectIndex), TheFont.Italic);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontSize, orderNumber, objectIndex), TheFont.Size);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontStrikeout, orderNumber, objectIndex), TheFont.Strikeout);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryFontUnderline, orderNumber, objectIndex), TheFont.Underline);



            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryWidth, orderNumber, objectIndex), Convert.ToInt32(BARWIDTH) );


            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryHeight, orderNumber, objectIndex), Convert.ToInt32(BARHEIGHT));


            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryType, orderNumber, objectIndex), Type);

            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryCode, orderNumber, objectIndex), Code);


            //二进制打印参数
            info.AddValue(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), ValueColumnList);


            base.SaveToStream(info, orderNumber, objectIndex);
        }
        public override void LoadFromStream(SerializationInfo info,
        int orderNumber, int objectIndex)
        {
            try
            {
                rectangle = (Rectangle)info.GetValue(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryRectangle, orderNumber, objectIndex), typeof(Rectangle));

                _image = (Bitmap)info.GetValue(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryImage, orderNumber, objectIndex), typeof(Bitmap));

                BARWIDTH = info.GetInt32(String.Format(
                  System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                  entryWidth, orderNumber, objectIndex));


                BARHEIGHT = info.GetInt32(String.Format(
                  System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                  entryHeight, orderNumber, objectIndex));

                Text = info.GetString(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryText, orderNumber, objectIndex));

                Code = info.GetBoolean(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryCode, orderNumber, objectIndex));

                Type = (BarcodeLib.TYPE)info.GetValue(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryType, orderNumber, objectIndex), typeof(BarcodeLib.TYPE));

                //二进制打印参数
                ValueColumnList = (ArrayList)info.GetValue(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryDataList, orderNumber, objectIndex), typeof(ArrayList));
               
                string FontName = info.GetString(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontName, orderNumber, objectIndex));

                bool FontBold = info.GetBoolean(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontBold, orderNumber, objectIndex));

                bool FontItalic = info.GetBoolean(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontItalic, orderNumber, objectIndex));

                float FontSize = (float)info.GetValue(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontSize, orderNumber, objectIndex), typeof(float));

                bool FontStrikeout = info.GetBoolean(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontStrikeout, orderNumber, objectIndex));

                bool FontUnderline = info.GetBoolean(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}",
                    entryFontUnderline, orderNumber, objectIndex));


                FontStyle _adjustStyle = FontStyle.Regular;
                if (FontBold) { _adjustStyle |= FontStyle.Bold; };
                if (FontItalic) { _adjustStyle |= FontStyle.Italic; };
                if (FontStrikeout) { _adjustStyle |= FontStyle.Strikeout; };
                if (FontUnderline) { _adjustStyle |= FontStyle.Underline; };
                TheFont = new Font(FontName, FontSize, _adjustStyle);
            }
            catch
            {
            }
            base.LoadFromStream(info, orderNumber, objectIndex);
        }

        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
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

        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width,
                r.Y + r.Height);
        }

        #endregion
    }
}
