/*
 * A drawable label element that turns a text value into a QR, PDF417, MaxiCode or DataMatrix
 * symbol and paints it inside its rectangle. Draw first builds a transform for one of three cases
 * (driverless printing, ordinary printing, or on-screen with zoom). It then resolves the value
 * from the literal text, the current database row or the sequence list, and calls createQRCode to
 * rebuild the cached bitmap only when that value changed or no bitmap exists. QrCodeWidth and
 * QrCodeHeight are the shared size state: createQRCode scales them by 5 into pixels, MoveHandleTo
 * grows or shrinks them in steps of 5, and the rectangle holds them swapped when Rotation is 90 or
 * 270. HitTest, DrawTracker and MoveHandleTo resize through a single handle picked by Rotation,
 * and SaveToStream and LoadFromStream write and read the same keyed fields before handing off to
 * the base class.
 */
namespace DrawTools
{
    using MyControls.ClassUI;
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Runtime.Serialization;
    using ZXing;
    using ZXing.Common;
    using ZXing.QrCode;

    /// <summary>
    /// Keeps two size pairs that must stay in step: QrCodeWidth/QrCodeHeight in unrotated label
    /// units, and the rectangle, which carries those units swapped for 90 and 270 degrees.
    /// </summary>
    public class DrawQRCode : DrawObject
    {
        #region 自定义
        //二维码默认宽度
        public const int QrCodeDefaultWidth = 55;
        //二维码默认高度
        public const int QrCodeDefaultHeight = 55;
        //PDF417 默认宽度
        public const int PdfCodeDefaultWidth = 90;
        //PDF417 默认高度
        public const int PdfCodeDefaultHeight = 15;
        /// <summary>
        /// Character set handed to the QR encoder as CharacterSet. The PDF417, MaxiCode and
        /// DataMatrix branches of createQRCode do not read it.
        /// </summary>
        public string codeDes = "UTF-8";

        #endregion

        /// <summary>
        /// Key prefixes for serialization. Each key is the prefix followed by order number, a dash
        /// and object index, so entryRectangle with order 3 and index 0 gives "Rect3-0".
        /// </summary>
        private const string entryRectangle = "Rect";
        private const string entryImage = "Image";
        private const string entryWidth = "Width";
        private const string entryHeight = "Height";
        private const string entryText = "Text";
        private const string entryDataList = "DataList";
        private const string entryCodeType = "CodeType";

        /// <summary>
        /// Literal value used when GetTextType is neither database nor number. In those two modes
        /// Draw overwrites it with the resolved value.
        /// </summary>
        private string text = "12345678";
        /// <summary>
        /// Symbol size in label units. createQRCode multiplies each side by 5 to get encoder
        /// pixels, so the default 55 becomes 275 by 275 pixels.
        /// </summary>
        private int qrCodeWidth = QrCodeDefaultWidth;
        private int qrCodeHeight = QrCodeDefaultHeight;

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
        public int QrCodeWidth
        {
            get { return qrCodeWidth; }
            set { qrCodeWidth = value; }
        }
        public int QrCodeHeight
        {
            get { return qrCodeHeight; }
            set { qrCodeHeight = value; }
        }

        /// <summary>
        /// Box on the canvas used for hit testing, moving, tracker drawing and serialization. At 90
        /// or 270 degrees its Width holds QrCodeHeight and its Height holds QrCodeWidth.
        /// </summary>
        private RectangleF rectangle;
        /// <summary>
        /// Bitmap cached from the last createQRCode run. It stays null when the text is empty or
        /// the encoder threw, and Draw paints nothing while it is null.
        /// </summary>
        private Bitmap _image = null;
        // 显示二维码类型
        private CodeType showCodeType;
        // 二维码类型
        public CodeType ShowCodeType
        {
            get { return showCodeType; }
            set { showCodeType = value; }
        }

        public override RectangleF Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// Selects the encoder in createQRCode. The field starts as QRCode because that is the
        /// first member, and any value other than DataMatrix, PDF417 or MaxiCode falls through to
        /// the QR branch.
        /// </summary>
        public enum CodeType
        {
            QRCode,
            PDF417,
            MaxiCode,
            DataMatrix
        }

        /// <summary>
        /// Rebuilds _image from Text with the encoder chosen by ShowCodeType. It may change
        /// QrCodeWidth and QrCodeHeight for PDF417. Draw calls it when the resolved text changes,
        /// when no image exists, and after time formatting.
        /// </summary>
        public void createQRCode()
        {
            try
            {
                // Disposes the old bitmap before dropping the reference, so repeated redraws do
                // not pile up undisposed GDI bitmaps.
                if (_image != null) _image.Dispose();
                _image = null;

                // Empty or null text leaves _image null, and Draw then skips painting.
                if (string.IsNullOrEmpty(Text)) return;

                // Five pixels per size unit, worked out before the branches. The PDF417 branch
                // recomputes both values after it adjusts the size.
                int widthtpx = QrCodeWidth * 5;
                int heightpx = QrCodeHeight * 5;

                if (ShowCodeType == CodeType.DataMatrix)
                {
                    // DataMatrix takes its pixel size from the encoder itself. widthtpx and
                    // heightpx are not passed, so the drawn size comes only from the rectangle.
                    DataMatrix.net.DmtxImageEncoder encoder = new DataMatrix.net.DmtxImageEncoder();
                    _image = encoder.EncodeImage(Text);
                }
                else if (ShowCodeType == CodeType.PDF417)
                {
                    // Raises the width to at least 90 units and the height to at least 15 before
                    // the aspect rule below.
                    if (QrCodeWidth < PdfCodeDefaultWidth)
                    {
                        QrCodeWidth = PdfCodeDefaultWidth;
                    }

                    if (QrCodeHeight < PdfCodeDefaultHeight)
                    {
                        QrCodeHeight = PdfCodeDefaultHeight;
                    }

                    // Ties PDF417 height to one sixth of the width with integer division, which
                    // overrides the height clamp above. For example, width 90 gives 15 and width
                    // 100 gives 16.
                    QrCodeHeight = QrCodeWidth / 6;

                    // Pixel size follows the adjusted units. Width 120 gives height 20, so the
                    // encoder gets 600 by 100 pixels.
                    widthtpx = QrCodeWidth * 5;
                    heightpx = QrCodeHeight * 5;

                    ClassPDF.Pdf417lib TEC_Pdf417 = new ClassPDF.Pdf417lib();
                    _image = TEC_Pdf417.encodeBitmap(Text, widthtpx, heightpx);
                }
                else if (ShowCodeType == CodeType.MaxiCode)
                {
                    DrawTools.ClassZintCode.ZintCodeLib mx = new DrawTools.ClassZintCode.ZintCodeLib();
                    // MaxiCode goes through the Zint wrapper with the same 5x pixel size, asking
                    // for an image result.
                    _image = mx.Encode(Text, 
                                    DrawTools.ClassZintCode.ZintCodeLib.Symbology.BARCODE_MAXICODE, 
                                    DrawTools.ClassZintCode.ZintCodeLib.SaveType.Image, widthtpx, heightpx);
                }
                else
                {
                    // 创建二维码
                    QrCodeEncodingOptions qrCode = new QrCodeEncodingOptions();
                    // ECI output is turned off and the quiet-zone margin set to 0, so the symbol
                    // fills the requested pixel box edge to edge.
                    qrCode.DisableECI = true;
                    qrCode.Width = widthtpx;
                    qrCode.Height = heightpx;
                    //设置内容编码，字符串编码，支持中文  GB2312  UTF-8
                    qrCode.CharacterSet = codeDes;
                    qrCode.Margin = 0;
                    BarcodeWriter writer = new BarcodeWriter();
                    writer.Format = BarcodeFormat.QR_CODE;
                    writer.Options = qrCode;
                    _image = writer.Write(Text);
                }

                if (_image == null) return;
            }
            catch (Exception _ex)
            {
                // Errors are only logged. Because _image was cleared at the start, a throwing
                // encoder leaves no image and Draw shows nothing.
                ClassUI.SystemLogs.RecordLogs(_ex, string.Empty);
            }
        }

        /// <summary>
        /// Converts a ZXing module matrix into a bitmap with one pixel per module. Set bits become
        /// colorBlack and clear bits become colorWhite, pixel by pixel with SetPixel.
        /// </summary>
        private Bitmap BitMatrixToBitmap(BitMatrix matrix)
        {
            //黑色色块
            Color colorBlack = ColorTranslator.FromHtml("0xFF000000");
            //白色色块
            Color colorWhite = ColorTranslator.FromHtml("0xFFFFFFFF");
            int w = matrix.Width;
            int h = matrix.Height;

            // The bitmap has the matrix's exact width and height, with no scaling and no margin
            // added.
            Bitmap bitmap = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    Color color;
                    if (matrix[x, y])
                    {
                        color = colorBlack;
                    }
                    else
                    {
                        color = colorWhite;
                    }
                    bitmap.SetPixel(x, y, color);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Recentres the rectangle around its current middle while swapping its sides to match
        /// Rotation. It assumes the rectangle still holds the other orientation, and it does
        /// nothing when no image exists.
        /// </summary>
        public void setQRCodeRotate()
        {
            if (this._image == null) return;

            if (this.Rotation == 90 || this.Rotation == 270)
            {
                // The shift is half the difference in integer arithmetic. With width 90 and height
                // 15, X moves by +37 and Y by -37, then the box becomes 15 wide and 90 tall.
                this.rectangle.X += (this.QrCodeWidth - this.QrCodeHeight) / 2;
                this.rectangle.Y += (this.QrCodeHeight - this.QrCodeWidth) / 2;
                this.rectangle.Width = this.QrCodeHeight;
                this.rectangle.Height = this.QrCodeWidth;
            }
            else
            {
                // The reverse shift for 0 or 180 degrees puts the unrotated width and height back
                // into the rectangle.
                this.rectangle.X += (this.QrCodeHeight - this.QrCodeWidth) / 2;
                this.rectangle.Y += (this.QrCodeWidth - this.QrCodeHeight) / 2;
                this.rectangle.Width = this.QrCodeWidth;
                this.rectangle.Height = this.QrCodeHeight;
            }
        }

        /// <summary>
        /// Produces a copy placed 5 units right and 5 units down, so a pasted duplicate does not
        /// sit exactly on top of the source.
        /// </summary>
        public override DrawObject Clone()
        {
            DrawQRCode qrCode = new DrawQRCode();
            qrCode.Text = Text;
            // The bitmap is cloned so each object owns its own. Disposing it in one object's
            // createQRCode then cannot break the other's drawing.
            qrCode._image = this._image == null ? this._image : (Bitmap)this._image.Clone();
            qrCode.rectangle = this.rectangle;
            qrCode.rectangle.X += 5;
            qrCode.rectangle.Y += 5;
            qrCode.Rotation = this.Rotation;
            // direct is copied with Rotation because Draw's print transforms depend on the
            // difference between the two.
            qrCode.direct = this.direct;
            qrCode.QrCodeWidth = QrCodeWidth;
            qrCode.QrCodeHeight = QrCodeHeight;
            qrCode.ShowCodeType = ShowCodeType;
            qrCode.codeDes = codeDes;

            qrCode.GetTextType = this.GetTextType;
            qrCode.seq = this.seq;
            // DataSource stays a shared reference, while ValueColumnList gets its own ArrayList
            // holding the same column-name entries.
            qrCode.DataSource = this.DataSource;
            qrCode.ValueColumnList = (ArrayList)this.ValueColumnList.Clone();
            qrCode.FilePath = this.FilePath;
            qrCode.IsHead = this.IsHead;
            qrCode.TableName = this.TableName;
            qrCode.SequenceHex = this.SequenceHex;
            qrCode.SequenceStep = this.SequenceStep;
            qrCode.sequenceCurrent = this.sequenceCurrent;
            qrCode.sequencefirst = this.sequencefirst;
            qrCode.SequenceIncremental = this.SequenceIncremental;
            qrCode.SequenceCharCount = this.SequenceCharCount;
            // The base class copies its remaining common fields into the new object.
            this.FillDrawObjectFields(qrCode);
            return qrCode;
        }

        public DrawQRCode()
        {
            SetRectangle(0, 0, 1, 1);
            this.Initialize();
        }

        /// <summary>
        /// Width and height of 1 act as a placeholder. Once an image exists, Draw replaces them
        /// with QrCodeWidth and QrCodeHeight.
        /// </summary>
        public DrawQRCode(int x, int y)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = 1;
            rectangle.Height = 1;

            this.Initialize();
        }

        public DrawQRCode(int x, int y, Bitmap image)
        {
            rectangle.X = x;
            rectangle.Y = y;
            // The caller's bitmap is cloned, so the caller may dispose its own copy afterwards.
            _image = (Bitmap)image.Clone();
            // SetRectangle ignores sizes under 8, so an image smaller than 8 pixels on either side
            // does not change the rectangle.
            this.SetRectangle(rectangle.X, rectangle.Y, image.Width, image.Height);

            // Center is the middle of the image in integer math. A 55 by 55 image at (10, 10)
            // gives (37, 37).
            this.Center = new Point(x + (image.Width / 2), y + (image.Height / 2));
            this.TipText = string.Format("Image Center @ {0}, {1}", this.Center.X, this.Center.Y);

            this.Initialize();
        }

        /// <summary>
        /// Paints the symbol with a transform assembled from rectangle, Rotation, direct and zoom.
        /// The value is resolved and the image rebuilt only when needed, and g.Transform is
        /// restored at the end.
        /// </summary>
        public override void Draw(Graphics g)
        {
            //如果 当前对象为空则不被选中状态
            if (string.IsNullOrEmpty(Text))
            {
                // An element with no text cannot stay selected, so no tracker is drawn around an
                // invisible symbol.
                Selected = false;
            }

            // Graphics.Transform returns a copy, so temp is an untouched snapshot for restoring at
            // the end. ctms below is a separate copy to modify.
            Matrix temp = g.Transform;

            int[] tem = new int[2];
            // The label size is converted to device units, and the print branches mirror positions
            // against it.
            tem[0] = Dpi.MToDX(Common.LableWidth);
            tem[1] = Dpi.MToDX(Common.LableHeight);
            DrawAreaWH = tem;

            Matrix ctms = g.Transform;

            float aptemx = rectangle.X;
            float aptemy = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            //非虚拟打正常不翻转
            if (IsPrint.IsNOdriverPrint && Common.IsFree_drive_print())
            {
                // Returning here happens before g.Transform is assigned, so the graphics state is
                // left unchanged and nothing is drawn.
                if (!Isprint) return; //不支持打印

                int newW = DrawAreaWH[0];
                int newH = DrawAreaWH[1];

                // Rotation relative to the orientation the object was created in (direct). The
                // remap below handles direct, and this angle handles the rest.
                int newRotation = Rotation - direct;

                // Mirrors the top-left corner into a frame turned by direct. The matching inner
                // switch then prepends a translation that puts the rotated image's corner back
                // onto that point.
                switch (direct)
                {
                    case 90:
                        float tempx = aptemx;
                        aptemx = aptemy;
                        // With direct 90 the new x is the old y and the new y is the label height
                        // minus old x minus width. On a 300-high label, x=50 and width=60 give
                        // y=190.
                        aptemy = newH - tempx - width;

                        // RotateAt and Translate are both prepended, so drawing coordinates are
                        // translated first and rotated about the mapped point second.
                        ctms.RotateAt(newRotation, new PointF(aptemx, aptemy), MatrixOrder.Prepend);

                        switch (Rotation)
                        {
                            case 0:
                                ctms.Translate(aptemx - width, aptemy, MatrixOrder.Prepend);
                                break;
                            case 90:
                                ctms.Translate(aptemx, aptemy, MatrixOrder.Prepend);
                                break;
                            case 180:
                                ctms.Translate(aptemx, aptemy - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                ctms.Translate(aptemx - height, aptemy - width, MatrixOrder.Prepend);
                                break;
                        }

                        break;
                    case 180:
                        // With direct 180 both axes are mirrored. A 400 by 300 label with a 60 by
                        // 60 box at (50, 40) maps to (290, 200).
                        aptemx = newW - aptemx - width;
                        aptemy = newH - aptemy - height;

                        ctms.RotateAt(newRotation, new PointF(aptemx, aptemy), MatrixOrder.Prepend);

                        switch (Rotation)
                        {
                            case 0:
                                ctms.Translate(aptemx - width, aptemy - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                ctms.Translate(aptemx - height, aptemy, MatrixOrder.Prepend);
                                break;
                            case 180:
                                ctms.Translate(aptemx, aptemy, MatrixOrder.Prepend);
                                break;
                            case 270:
                                ctms.Translate(aptemx, aptemy - width, MatrixOrder.Prepend);
                                break;
                        }
                        break;
                    case 270:
                        float temx = aptemx;
                        // With direct 270 the new x is the label width minus old y minus height,
                        // and the new y is the old x.
                        aptemx = newW - aptemy - height;
                        aptemy = temx;

                        ctms.RotateAt(newRotation, new PointF(aptemx, aptemy), MatrixOrder.Prepend);

                        switch (Rotation)
                        {
                            case 0:
                                ctms.Translate(aptemx, aptemy - height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                ctms.Translate(aptemx - height, aptemy - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                ctms.Translate(aptemx - width, aptemy, MatrixOrder.Prepend);
                                break;
                            case 270:
                                ctms.Translate(aptemx, aptemy, MatrixOrder.Prepend);
                                break;
                        }

                        break;
                    default:
                        // direct 0, or any value other than 90, 180 or 270, keeps the position and
                        // only applies the rotation and offset.
                        ctms.RotateAt(newRotation, new PointF(aptemx, aptemy), MatrixOrder.Prepend);

                        switch (Rotation)
                        {
                            case 0:
                                ctms.Translate(aptemx, aptemy, MatrixOrder.Prepend);
                                break;
                            case 90:
                                ctms.Translate(aptemx, aptemy - width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                ctms.Translate(aptemx - width, aptemy - height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                ctms.Translate(aptemx - height, aptemy, MatrixOrder.Prepend);
                                break;
                        }

                        break;
                }
            }
            else
            {
                //控制打印方向状态
                //分两种情况：打印与画时大小区域控制方式
                if (IsPrint.Printing)
                {
                    // Printing through a driver: objects not marked printable are skipped before
                    // the transform is touched.
                    if (!Isprint) return; //不支持打印

                    int newW = DrawAreaWH[0];
                    int newH = DrawAreaWH[1];

                    //旋转状态是否改变，
                    //以（对象创建时的方向）为标准旋转角度即：direct
                    int rt = 0;
                    // Both branches leave rt equal to direct, so the remap always follows the
                    // creation orientation.
                    if (direct == Rotation)
                    {
                        rt = Rotation;
                    }
                    else
                    {
                        rt = direct;
                    }
                    //如果旋转状态改变按标准计算位置状态。
                    if (Math.Abs(rt) == 90)
                    {
                        // Math.Abs lets -90, -180 and -270 use the same mirroring as their
                        // positive forms.
                        float temx = aptemx;
                        aptemx = aptemy;
                        aptemy = newH - temx - width;
                    }
                    if (Math.Abs(rt) == 180)
                    {
                        aptemx = newW - aptemx - width;
                        aptemy = newH - aptemy - height;
                    }
                    if (Math.Abs(rt) == 270)
                    {
                        float temx = aptemx;
                        aptemx = newW - aptemy - height;
                        aptemy = temx;
                    }

                    // The mapped corner is appended after the existing transform, then the
                    // relative rotation is applied around it.
                    ctms.Translate(aptemx, aptemy, MatrixOrder.Append);

                    if (direct != Rotation)
                    {
                        // After rotating by Rotation minus direct about the corner, the image
                        // would leave its box. Each branch below appends a width or height offset
                        // that brings it back in.
                        ctms.RotateAt(Rotation - direct, new PointF(aptemx, aptemy), MatrixOrder.Append);

                        // For example, direct 90 with Rotation 0 gives a -90 turn, which lifts the
                        // image above the corner by its width, so it is moved down by width.
                        if (direct == 90)
                        {
                            if (Rotation == 0) ctms.Translate(0, width, MatrixOrder.Append);
                            if (Rotation == 180) ctms.Translate(height, 0, MatrixOrder.Append);
                            if (Rotation == 270) ctms.Translate(height, width, MatrixOrder.Append);
                        }
                        else if (direct == 180)
                        {
                            if (Rotation == 0) ctms.Translate(width, height, MatrixOrder.Append);
                            if (Rotation == 90) ctms.Translate(0, height, MatrixOrder.Append);
                            if (Rotation == 270) ctms.Translate(width, 0, MatrixOrder.Append);
                        }
                        else if (direct == 270)
                        {
                            if (Rotation == 0) ctms.Translate(height, 0, MatrixOrder.Append);
                            if (Rotation == 90) ctms.Translate(height, width, MatrixOrder.Append);
                            if (Rotation == 180) ctms.Translate(0, width, MatrixOrder.Append);
                        }
                        else
                        {
                            if (Rotation == 90) ctms.Translate(width, 0, MatrixOrder.Append);
                            if (Rotation == 180) ctms.Translate(width, height, MatrixOrder.Append);
                            if (Rotation == 270) ctms.Translate(0, height, MatrixOrder.Append);
                        }
                    }
                }
                else
                {
                    // On screen the position is scaled by zoom and appended, so it acts in the
                    // zoomed frame after any rotation.
                    ctms.Translate(aptemx * CZoom.getZoom(), aptemy * CZoom.getZoom(), MatrixOrder.Append);
                    // The rotation is prepended about the origin and acts on the image's own
                    // coordinates, which start at (0, 0).
                    ctms.RotateAt(Rotation, new PointF(0, 0), MatrixOrder.Prepend);

                    width = width * CZoom.getZoom();
                    height = height * CZoom.getZoom();

                    // A clockwise turn about the origin pushes the image to negative x, negative y
                    // or both. These zoomed shifts bring it back to the box's top-left corner.
                    if (Rotation == 90)
                    {
                        ctms.Translate(width, 0, MatrixOrder.Append);
                    }
                    if (Rotation == 180)
                    {
                        ctms.Translate(width, height, MatrixOrder.Append);
                    }
                    if (Rotation == 270)
                    {
                        ctms.Translate(0, height, MatrixOrder.Append);
                    }
                }
            }


            // Matrix.Scale prepends by default. Dividing by zoom here cancels the zoom factor
            // multiplied into the DrawImage size below.
            ctms.Scale(1f / CZoom.getZoom(), 1f / CZoom.getZoom());
            g.Transform = ctms;

            // 读取数据库字段
            if (GetTextType == TextType.database)
            {
                // Without rows in the shared data source, database mode falls back to literal
                // text. This change persists on the object.
                if (Common.DataSource == null || Common.DataSource.Rows.Count <= 0)
                    GetTextType = TextType.common;
            }
            // 系统变量
            if (GetTextType == TextType.number)
            {
                // Sequence mode falls back to literal text in the same way when the sequence list
                // is missing or has no rows.
                if (seq.getSequenceList() == null || seq.getSequenceList().Rows.Count <= 0)
                    GetTextType = TextType.common;
            }

            // Holds the value resolved for this draw. Comparing it with Text below decides whether
            // the image must be rebuilt.
            string SecondText = string.Empty;
            switch (GetTextType)
            {
                case TextType.database:
                    {
                        // The object follows the shared data source whenever its own reference is
                        // missing, empty or different.
                        if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource != Common.DataSource)
                        {
                            DataSource = Common.DataSource;
                        }
                        // The record index is clamped to the last row. With 3 rows and
                        // CurrentRecord 5, row 2 is used.
                        if (CurrentRecord >= DataSource.Rows.Count)
                        {
                            CurrentRecord = DataSource.Rows.Count - 1;
                        }
                        // Values from every listed column of the current row are joined with no
                        // separator. Missing columns are skipped, and errors are swallowed so one
                        // bad column does not stop the rest.
                        foreach (string str in ValueColumnList)
                        {
                            try
                            {
                                if (DataSource.Columns.Contains(str) && CurrentRecord >= 0)
                                {
                                    SecondText += DataSource.Rows[CurrentRecord][str].ToString();
                                }
                            }
                            catch { }
                        }

                        break;
                    }
                case TextType.number:
                    {
                        // The sequence list is rebuilt when the local source is missing, empty or
                        // has a different row count from the shared data, so there is one sequence
                        // value per data row.
                        int rows = Common.DataSource == null ? 0 : Common.DataSource.Rows.Count;
                        if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource.Rows.Count != rows)
                        {
                            if (DataSource == null || DataSource.Rows.Count != rows)
                            {
                                // The sequence length follows the data row count, and at least one
                                // value is generated when there is no data.
                                seq.SequenceRecord = rows == 0 ? 1 : rows;
                            }
                            DataSource = seq.getSequenceList();
                        }
                        if (CurrentRecord >= DataSource.Rows.Count)
                        {
                            CurrentRecord = DataSource.Rows.Count - 1;
                        }
                        // The value is read from the xuliehao column of the current sequence row,
                        // if that column exists.
                        if (DataSource.Columns.Contains("xuliehao") && CurrentRecord >= 0)
                        {
                            SecondText = DataSource.Rows[CurrentRecord]["xuliehao"].ToString();
                        }
                        break;
                    }
                default:
                    SecondText = Text;
                    break;
            }

            // The image is rebuilt only when the resolved value changed or none exists yet, which
            // keeps repeated redraws from re-encoding.
            if (!this.Text.Equals(SecondText) || this._image == null)
            {
                this.Text = SecondText;
                createQRCode();
            }

            //判别编辑文本是否有时间类时时间格式化

            if (this.Text.IndexOf("0:00:00") >= 0)
            {
                // Text containing a zero time gets Common.UpdateTime applied and is re-encoded.
                // This check runs on every draw while that text remains.
                this.Text = Common.UpdateTime(this.Text);
                createQRCode();
            }

            if (this._image != null)
            {
                // The 1-unit placeholder size is replaced by the stored symbol size once an image
                // exists.
                if (this.rectangle.Width == 1 || this.rectangle.Height == 1)
                {
                    this.rectangle.Width = this.QrCodeWidth;
                    this.rectangle.Height = this.QrCodeHeight;
                } 

                // Nearest-neighbour scaling keeps module edges sharp, since blending would blur
                // the symbol's black and white cells.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.SmoothingMode = SmoothingMode.AntiAlias;

                float _BarWidth = this.rectangle.Width;
                float _BarHeight = this.rectangle.Height;

                // The rectangle already holds swapped sides at 90 or 270 degrees. The image is
                // drawn unrotated and turned by the transform, so the sides are swapped back.
                if (this.Rotation == 90 || this.Rotation == 270)
                {
                    _BarWidth = this.rectangle.Height;
                    _BarHeight = this.rectangle.Width;
                }
                // The image is drawn at the origin of the prepared transform, with size multiplied
                // by zoom to offset the earlier 1/zoom scale.
                g.DrawImage(this._image, new RectangleF(0, 0, _BarWidth * CZoom.getZoom(), _BarHeight * CZoom.getZoom()));
            }
            // Restoring the saved transform keeps this object's rotation and offset from leaking
            // into later objects drawn with g.
            g.Transform = temp;
        }

        public override void SetAttributes()
        {
            // Opens the property dialog modally and disposes it when it closes.
            using (FormQRCode dlg = new FormQRCode(this))
            {
                dlg.ShowDialog();
            }
        }

        public void SetRectangle(float x, float y,float width, float height)
        {
            // Sizes under 8 on either side are ignored entirely, position included. A 5 by 40
            // request leaves the rectangle as it was.
            if (width < 8 || height < 8) return;
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }
        
        public override int HandleCount
        {
            get
            {
                 // Eight handles exist, but HitTest and DrawTracker enable only one of them,
                 // picked by Rotation.
                 return 8;
            }
        }

        /// <summary>
        /// Returns the handle number under point, 0 for the body, or -1 for a miss. Handles are
        /// tested only while selected.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    // Only the handle that MoveHandleTo treats as the far corner for the current
                    // angle is live. That is 5 at 0 or 360, 7 at 90, 1 at 180 and 3 at 270, and
                    // other angles test all eight.
                    if (this.Rotation == 0 || this.Rotation == 360)
                    {
                        if (i != 5) continue;
                    }
                    if (this.Rotation == 90)
                    {
                        if (i != 7) continue;
                    }
                    if (this.Rotation == 180)
                    {
                        if (i != 1) continue;
                    }
                    if (this.Rotation == 270)
                    {
                        if (i != 3) continue;
                    }

                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            // The body test runs after the handles, so a handle overlapping the box takes
            // priority.
            if (PointInObject(point))
                return 0;
            return -1;
        }

         protected override bool PointInObject(Point point)
        {
            // Plain axis-aligned containment on the stored rectangle, which already reflects the
            // swapped sides.
            return rectangle.Contains(point);
        }

        /// <summary>
        /// Draws the selection outline through handles 1, 3, 5 and 7 back to 1, plus a blue circle
        /// on the one live handle. Nothing is drawn when unselected or when del is set.
        /// </summary>
        public override void DrawTracker(Graphics g)
        {
            if (!this.Selected || del)
            {
                return;
            }

            // Pen width is divided by zoom so the dashed line keeps about the same thickness as
            // zoom changes.
            Pen TrackerPen = new Pen(Color.Red, 0.5f / CZoom.getZoom());

            TrackerPen.DashStyle = DashStyle.Custom;
            TrackerPen.DashPattern = new float[] { 2f, 2f };

            PointF[] PF = new PointF[5];
            PF[0] = this.GetHandle(1);
            PF[1] = this.GetHandle(3);
            PF[2] = this.GetHandle(5);
            PF[3] = this.GetHandle(7);
            PF[4] = this.GetHandle(1);

            g.DrawLines(TrackerPen, PF);

            Pen aPen = new Pen(Color.Blue);
            // Uses the same per-rotation handle filter as HitTest, so the circle marks the handle
            // that actually responds.
            for (int i = 1; i <= HandleCount; i++)
            {
                if (this.Rotation == 0 || this.Rotation == 360)
                {
                    if (i != 5) continue;
                }
                if (this.Rotation == 90)
                {
                    if (i != 7) continue;
                }
                if (this.Rotation == 180)
                {
                    if (i != 1) continue;
                }
                if (this.Rotation == 270)
                {
                    if (i != 3) continue;
                }

                g.DrawEllipse(aPen, GetHandleRectangle(i));
            }
            TrackerPen.Dispose();
            aPen.Dispose();
        }

        /// <summary>
        /// Turns a handle drag into a size change in fixed steps of 5 units and rebuilds the
        /// rectangle from QrCodeWidth and QrCodeHeight rather than from the pointer.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            if (this.Locked) return;

            
            // These hold the edges before the drag. The comparisons below measure the dragged edge
            // against the current Rectangle.
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;

            float new_x = point.X;
            float new_y = point.Y;


            // Corner handles move two edges and side handles move one. Handle 5 is treated as
            // right and bottom, 7 as left and bottom, 1 as left and top, and 3 as right and top.
            switch (handleNumber)
            {

                case 1:
                case 3:
                case 5:
                case 7:

                    if (handleNumber == 1)
                    {
                        left = new_x;
                        top = new_y;
                    }
                    if (handleNumber == 3)
                    {
                        right = new_x;
                        top = new_y;
                    }
                    if (handleNumber == 5)
                    {
                        right = new_x;
                        bottom = new_y;
                    }
                    if (handleNumber == 7)
                    {
                        left = new_x;
                        bottom = new_y;
                    }
                    break;
                default:

                    if (handleNumber == 2)
                    {
                        top = new_y;
                    }
                    if (handleNumber == 4)
                    {
                        right = new_x;
                    }
                    if (handleNumber == 6)
                    {
                        bottom = new_y;
                    }
                    if (handleNumber == 8)
                    {
                        left = new_x;
                    }
                    break;
            }

            // The object is marked changed even when the drag was too small to alter the size.
            this.Dirty = true;

            // PDF417 changes width and height separately. Each axis steps by exactly 5 once its
            // edge moved at least 5 units, however far it moved.
            if (ShowCodeType == CodeType.PDF417)
            {
                if (this.Rotation == 0 || this.Rotation == 360)
                {
                    // At 0 degrees, dragging the right edge from 100 to 107 adds 5 to the width,
                    // while a 4-unit drag changes nothing.
                    if (right - this.Rectangle.Right >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                    }
                    if (right - this.Rectangle.Right <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                    }

                    if (bottom - this.Rectangle.Bottom >= 5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                    }
                    if (bottom - this.Rectangle.Bottom <= -5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                    }
                }
                // At 90 degrees the screen axes are swapped. Left-edge motion changes the symbol
                // height, and bottom-edge motion changes the width.
                if (this.Rotation == 90)
                {
                    if (left - this.Rectangle.Left >= 5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                    }
                    if (left - this.Rectangle.Left <= -5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                    }

                    if (bottom - this.Rectangle.Bottom >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                    }
                    if (bottom - this.Rectangle.Bottom <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                    }

                }
                if (this.Rotation == 180)
                {
                    if (left - this.Rectangle.Left >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                    }
                    if (left - this.Rectangle.Left <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                    }

                    if (top - this.Rectangle.Top >= 5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                    }
                    if (top - this.Rectangle.Top <= -5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                    }

                }
                if (this.Rotation == 270)
                {
                    if (right - this.Rectangle.Right >= 5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                    }
                    if (right - this.Rectangle.Right <= -5)
                    {
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                    }

                    if (top - this.Rectangle.Top >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                    }
                    if (top - this.Rectangle.Top <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                    }
                }

                // Same minimums as createQRCode. A later createQRCode run still recomputes the
                // height as width divided by 6.
                if (QrCodeHeight < PdfCodeDefaultHeight)
                {
                    QrCodeHeight = PdfCodeDefaultHeight;
                }
                if (QrCodeWidth < PdfCodeDefaultWidth)
                {
                    QrCodeWidth = PdfCodeDefaultWidth;
                }

            }
            else
            {
                // Other symbologies keep a square step. Both sides grow or shrink by 5 only when
                // both dragged edges moved at least 5 in the same direction.
                if (this.Rotation == 0 || this.Rotation == 360)
                {
                    if (right - this.Rectangle.Right >= 5)
                    {
                        if (bottom - this.Rectangle.Bottom >= 5)
                        {
                            this.QrCodeWidth = this.QrCodeWidth + 5;
                            this.QrCodeHeight = this.QrCodeHeight + 5;
                        }
                    }

                    if (right - this.Rectangle.Right <= -5)
                    {
                        if (bottom - this.Rectangle.Bottom <= -5)
                        {
                            this.QrCodeWidth = this.QrCodeWidth - 5;
                            this.QrCodeHeight = this.QrCodeHeight - 5;
                        }
                    }
                }
                // At 90 degrees the left edge is pinned to exactly 5 units from its old place, or
                // to its old place when there is no step. The box then grows or shrinks away from
                // the fixed corner by whole steps.
                if (this.Rotation == 90)
                {
                    //修正位置
                    if (left - this.Rectangle.Left <= - 5 && bottom - this.Rectangle.Bottom >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                        left = this.Rectangle.Left - 5;
                    }
                    else if (left - this.Rectangle.Left >= 5 && bottom - this.Rectangle.Bottom <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                        left = this.Rectangle.Left + 5;
                    }
                    else
                    {
                        left = this.Rectangle.Left;
                    }

                }
                // At 180 degrees the live handle moves left and top, so both are pinned by the
                // same rule.
                if (this.Rotation == 180)
                {
                    if (left - this.Rectangle.Left <= -5 && top - this.Rectangle.Top <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                        left = this.Rectangle.Left - 5;
                        top = this.Rectangle.Top - 5;
                    }
                    else if (left - this.Rectangle.Left >= 5 && top - this.Rectangle.Top >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                        left = this.Rectangle.Left + 5;
                        top = this.Rectangle.Top + 5;
                    }
                    else
                    {
                        left = this.Rectangle.Left;
                        top = this.Rectangle.Top;
                    }
                }
                // At 270 degrees the top edge is pinned, and the left edge keeps its value from
                // before the drag.
                if (this.Rotation == 270)
                {
                    if (right - this.Rectangle.Right >= 5 && top - this.Rectangle.Top <= -5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth + 5;
                        this.QrCodeHeight = this.QrCodeHeight + 5;
                        top = this.Rectangle.Top - 5;
                    }
                    else if (right - this.Rectangle.Right <= -5 && top - this.Rectangle.Top >= 5)
                    {
                        this.QrCodeWidth = this.QrCodeWidth - 5;
                        this.QrCodeHeight = this.QrCodeHeight - 5;
                        top = this.Rectangle.Top + 5;
                    }
                    else
                    {
                        top = this.Rectangle.Top;
                    }
                }
                // Any side below 30 resets both sides to 30, so a non-PDF417 symbol returns to a
                // 30 by 30 square.
                if (QrCodeWidth < 30 || QrCodeHeight < 30)
                {
                    QrCodeWidth = 30;
                    QrCodeHeight = 30;
                }
                
            }
            // The rectangle stores the sides swapped at 90 or 270 degrees, matching
            // setQRCodeRotate and Draw.
            int rotateWidth = QrCodeWidth;
            int rotateHeight = QrCodeHeight;
            if (this.Rotation == 90 || this.Rotation == 270)
            {
                rotateWidth = QrCodeHeight;
                rotateHeight = QrCodeWidth;
            }
            // SetRectangle ignores sizes under 8, but the minimums above keep both sides at 15 or
            // more.
            SetRectangle(left, top, rotateWidth, rotateHeight);
        }

        public override bool IntersectsWith(RectangleF rectangle)
        {
            // Used for rubber-band selection against the stored, already-rotated rectangle.
            return this.Rectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Moves the box by the given offset unless Locked, and flags the object as changed.
        /// </summary>
        public override void Move(float deltaX, float deltaY)
        {
            if (this.Locked) return;

            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            this.Dirty = true;
        }

        //获取对象 矩形区域
        public override RectangleF getPoints()
        {
            // Returns the stored rectangle by value, so callers cannot change this object through
            // it.
            return rectangle;
        }

        public override void Dump()
        {
            // Writes the base object's trace first, then the rectangle fields in culture-invariant
            // form.
            base.Dump();
            Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(CultureInfo.InvariantCulture));
        }

        public override void Normalize()
        {
            // Swaps edges so width and height are not negative after a drag past the opposite
            // edge.
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }

        //序列化数据
        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // The rectangle is saved as whole numbers. Convert.ToInt32 rounds halves to even, so
            // 10.5 becomes 10 and 11.5 becomes 12.
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), new System.Drawing.Rectangle(Convert.ToInt32(rectangle.Left), Convert.ToInt32(rectangle.Top), Convert.ToInt32(rectangle.Width), Convert.ToInt32(rectangle.Height)));
            // The bitmap is stored as well, so a loaded object can draw before it re-encodes.
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryImage, orderNumber, objectIndex), this._image);
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth, orderNumber, objectIndex), QrCodeWidth);
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryHeight, orderNumber, objectIndex), QrCodeHeight);
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText, orderNumber, objectIndex), Text);
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), ValueColumnList);
            info.AddValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryCodeType, orderNumber, objectIndex), ShowCodeType);

            // Base fields are written after these, under the same order and index keys.
            base.SaveToStream(info, orderNumber, objectIndex);
        }

        //还原数据
        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // One catch covers every read but Height's. Once another key is missing, that field and
            // all later ones keep their current values, and the base data still loads.
            try
            {
            // The integer Rectangle converts implicitly to RectangleF, so any fraction lost on
            // save stays lost.
            this.rectangle = (System.Drawing.Rectangle)info.GetValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), typeof(System.Drawing.Rectangle));
            this._image = (Bitmap)info.GetValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryImage, orderNumber, objectIndex), typeof(Bitmap));
            this.QrCodeWidth = info.GetInt32(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryWidth, orderNumber, objectIndex));
            // Height starts equal to width, so data without a Height key loads as a square.
            this.QrCodeHeight = QrCodeWidth;
            this.Text = info.GetString(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText, orderNumber, objectIndex));
            // 兼容风格中没有height存储位置信息而引起的BUG
            try { this.QrCodeHeight = info.GetInt32(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryHeight, orderNumber, objectIndex)); } catch { }
            // ValueColumnList and ShowCodeType are read after Height. A missing key aborts only
            // the reads from that point on.
            this.ValueColumnList = (ArrayList)info.GetValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), typeof(ArrayList));
            this.ShowCodeType = (CodeType)info.GetValue(String.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryCodeType, orderNumber, objectIndex), typeof(CodeType));
            }
            catch { }
            // The base class loads outside the try, so its fields are read even when the block
            // above gave up early.
            base.LoadFromStream(info, orderNumber, objectIndex);
        }

        // Helpers
        public static System.Drawing.Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // Swaps the coordinates when needed so the result always has non-negative width and
            // height.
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
            // For example, points (10, 20) and (4, 5) give a rectangle at (4, 5) that is 6 wide
            // and 15 tall.
            return new System.Drawing.Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            // Normalizes the box spanned by two corner points.
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangle(System.Drawing.Rectangle r)
        {
            // A rectangle with negative width or height is flipped so its origin becomes the
            // top-left corner.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
    }
    

}
