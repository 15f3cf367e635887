/*
 * Models one text item on a drawing area: it resolves its text (plain, bound to a data source, or
 * taken from a sequence table), draws it with rotation, alignment and wrapping, resizes through
 * its handles, and saves and reloads its settings. The text is held as an array of lines whose
 * splitting depends on dtype. The bounds, the font and the stretch factors xzoom and yzoom are
 * kept in step by the SetRectangle overloads, which Draw and MoveHandleTo call after the text or
 * size changes. Serialization stores each field under a key built from a stem, an order number and
 * an object index, and dtype must be loaded before the text is split again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// Handle a single line of text.
    /// </summary>
	public class DrawText: DrawObject
	{
        /// <summary>
        /// The text starts empty while dtype is still 0, so the setter stores a single empty line
        /// and _theText holds one element rather than none.
        /// </summary>
        public DrawText()
        {
            TheText = "";
            Initialize();
        }

        /// <summary>
        /// The bounds are taken exactly as given, without measuring the text. Because dtype is
        /// still 0, the setter turns textToDraw into one line with its Environment.NewLine
        /// sequences removed.
        /// </summary>
        public DrawText( int x, int y, int width, int height, String textToDraw, Font textFont, Color textColor)
		{
			rectangle.X = x;
			rectangle.Y = y;
			rectangle.Width = width;
			rectangle.Height = height;
			
			TheText = textToDraw;
			TheFont = textFont;
			Color = textColor;

			Initialize();
		}

        /// <summary>
        /// Only the position is set, so the object keeps the field defaults for text and font and
        /// has zero width and height until a SetRectangle call sizes it.
        /// </summary>
        public DrawText(int x, int y)
        {
            rectangle.X = x;
            rectangle.Y = y;

            Initialize();
        }

        /// <summary>
        /// Lines as they are laid out. TheText joins and splits them, but every layout loop in
        /// Draw, MoveHandleTo and SetRectangle walks this array directly.
        /// </summary>
        private string[] _theText = { "12345678" };
        /// <summary>
        /// Font is immutable, so every size or style change in this class replaces the whole object
        /// instead of editing it.
        /// </summary>
        private Font _font = new Font("宋体", 12f);
        /// <summary>
        /// Bounds after rotation. For Rotation 90 or 270 the Height is the extent along the text
        /// and the Width the extent across it, which is why the code swaps the two in those cases.
        /// </summary>
        private RectangleF rectangle;

        /// <summary>
        /// MoveHandleTo sets this at the start of every handle drag, even on a locked object, and
        /// nothing in this class clears it.
        /// </summary>
        public Boolean IsMove = false;

        [Description("是否为复制")]
        [DisplayName("是否为复制")]
        public Boolean IsCopy
        {
            get { return isCopy; }
            set { isCopy = value; }
        }

        [Description("文本")]
        [Localizable(true)]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        [Bindable(true)]
        [DisplayName("文本")]
        public string TheText
        {
            // With dtype 1 the lines are joined by CR LF; in any other mode they are joined with
            // nothing between them. For example, lines AB and CD give AB, CR LF, CD when dtype is
            // 1 and ABCD otherwise.
            get
            {
                string text = string.Empty;
                for (int i = 0; i < this._theText.Length; i++)
                {
                    if ((i > 0) && (this.dtype == 1))
                    {
                        text = text + "\r\n";
                    }
                    text = text + this._theText[i];
                }
                return text;
            }
            // The split follows dtype at the moment of assignment. Changing dtype later does not
            // split the stored lines again, so TheText has to be assigned again after such a
            // change.
            set
            {
                if (this.dtype == 1)
                {
                    // Splitting on either CR or LF with empty entries removed drops blank lines:
                    // A, two line breaks, B becomes two lines. An empty string gives an empty
                    // array, not one empty line.
                    this._theText = value.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    // Single-line mode keeps exactly one element and removes only whole
                    // Environment.NewLine sequences. Like the split branch, it needs a non-null
                    // value.
                    this._theText = new string[] { value.Replace(Environment.NewLine, string.Empty) };
                }
            }
        }

        [Description("字体")]
        [DisplayName("字体")]
        public Font TheFont
        {
            get { return this._font; }
            set { this._font = value; }
        }

        /// <summary>
        /// When true, characters are drawn in white. In the run branch of Draw the band behind each
        /// run is first filled with Color, which gives inverted text.
        /// </summary>
        public Boolean fb = false;

        /// <summary>
        /// 0 keeps the text as one line that never wraps; 1 keeps separate lines and wraps any run
        /// longer than the line extent. The value also decides which handles HitTest and
        /// DrawTracker offer and how MoveHandleTo resizes.
        /// </summary>
        public int dtype = 0;

        /// <summary>
        /// Placement of a run in the run branch of Draw. 1 sets start to linewidth minus pw, 2
        /// centres the run, 3 shares the free space out between the characters, and any other value
        /// starts at zero.
        /// </summary>
        public int align = 1;

        /// <summary>
        /// Extra gap between neighbouring characters. Every measurement leaves it out when align is
        /// 3, because the gap is then computed from the free space.
        /// </summary>
        public float setWordDistance = 0f;

        Boolean isCopy = false;

        /// <summary>
        /// Read only for single-line text with align 3. Only value 3 spreads the characters; values
        /// 1 and 2 keep them tight and move the start instead.
        /// </summary>
        public int mdq = 3;//对齐方式  1  靠右，2  居中，3  两端

        /// <summary>
        /// Becomes true once a side-handle drag or a justified SetRectangle changes the zoom
        /// factors. While it is true, Draw scales characters by xzoom and yzoom and divides its
        /// offsets by the same factor.
        /// </summary>
        Boolean isScaleHandle = false;

        /// <summary>
        /// Stretch factors applied to character measurements. For vertical text, yzoom acts along
        /// the text and xzoom across it. MoveHandleTo keeps them at 0.1 or above, and justified
        /// text caps them at 1.
        /// </summary>
        float xzoom = 1f;
        float yzoom = 1f;

        /// <summary>
        /// The cast truncates toward zero, so 89.9 becomes 89. Draw's switches treat any angle
        /// other than 0, 90, 180 and 270 through their default branches.
        /// </summary>
        public void setInitRoation(float r)
        {
            this.Rotation = (int)r;
        }

        /// <summary>
        /// The raw bounds. Setting them does not refit the text or change the font.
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
        /// <summary>
        /// Create a copy of this text
        /// </summary>
        /// <returns></returns>
        public override DrawObject Clone()
        {
            // Builds an independent copy. The font and the line array are cloned, and the
            // rectangle, a value type, is copied and then shifted by 5 on each axis so the copy
            // does not sit exactly over the source.
            DrawText drawText = new DrawText();
            drawText.TheFont = (Font)this.TheFont.Clone();
            // The array is copied directly rather than through TheText, so the lines stay as they
            // are whatever dtype the new object has at this point.
            drawText._theText = (String[])this._theText.Clone();
            drawText.rectangle = this.rectangle;
            drawText.dtype = this.dtype;
            drawText.rectangle.X += 5;
            drawText.rectangle.Y += 5;
            drawText.ISvertical = this.ISvertical;
            drawText.isScaleHandle = this.isScaleHandle;
            drawText.xzoom = this.xzoom;
            drawText.yzoom = this.yzoom;
            drawText.Rotation = this.Rotation;
            drawText.direct = this.direct;
            // Only the copy is marked; the source keeps its own flag.
            drawText.IsCopy = true;

            drawText.fb = this.fb;
            drawText.setWordDistance = this.setWordDistance;
            drawText.align = this.align;
            drawText.mdq = this.mdq;

            drawText.GetTextType = this.GetTextType;
            drawText.seq = this.seq;
            drawText.DataSource = this.DataSource;
            // ArrayList.Clone is shallow: the list itself is separate, but its entries are the
            // same objects.
            drawText.ValueColumnList = (ArrayList)this.ValueColumnList.Clone();
            drawText.FilePath = this.FilePath;
            drawText.IsHead = this.IsHead;
            drawText.TableName = this.TableName;
            drawText.SequenceHex = this.SequenceHex;
            drawText.SequenceStep = this.SequenceStep;
            drawText.sequenceCurrent = this.sequenceCurrent;
            drawText.sequencefirst = this.sequencefirst;
            drawText.SequenceIncremental = this.SequenceIncremental;
            drawText.SequenceCharCount = this.SequenceCharCount;

            FillDrawObjectFields(drawText);

            return drawText;
        }
        /// <summary>
        /// Render this text object to the specified graphics object.
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // Empty text cannot stay selected, so any selection is dropped before drawing.
            if (String.IsNullOrEmpty(TheText))
            {
                this.Selected = false;
            }
            // Graphics.Transform returns a copy, so this keeps the incoming transform to be
            // restored and disposed at the end and on the early returns.
            Matrix transform = g.Transform;
            // Size of the drawing area, obtained through Dpi.MToDX. Both printing paths use it to
            // measure positions from the far edges when direct is not 0.
            DrawAreaWH = new int[] { Dpi.MToDX(Common.LableWidth), Dpi.MToDX(Common.LableHeight) };
            //若选取数据源并且绘图面板没有数据就启用设置数据
            if (GetTextType == DrawObject.TextType.database)
            {
                // When the shared data is missing, GetTextType itself is switched to common text.
                // Later draws therefore also show plain text until something sets the type back.
                if (Common.DataSource == null || Common.DataSource.Rows.Count <= 0)
                {
                    GetTextType = DrawObject.TextType.common;
                }
            }
            else if (GetTextType == DrawObject.TextType.number)
            {
                // The same fallback applies to sequence text when the sequence list is missing or
                // has no rows.
                if (seq.getSequenceList() == null || seq.getSequenceList().Rows.Count <= 0)
                {
                    GetTextType = DrawObject.TextType.common;
                }
            }
            String textValue = String.Empty;
            switch (GetTextType)
            {
                case DrawObject.TextType.database:
                    // After the fallback above, Common.DataSource has at least one row here. The
                    // object's own source is replaced whenever it differs, and CurrentRecord is
                    // then clamped to the last row; with 3 rows, a record of 7 becomes 2.
                    if (DataSource == null || DataSource.Rows.Count <= 0 || DataSource != Common.DataSource)
                    {
                        DataSource = Common.DataSource;
                    }
                    if (CurrentRecord >= DataSource.Rows.Count)
                    {
                        CurrentRecord = DataSource.Rows.Count - 1;
                    }
                    // Values from every listed column are trimmed and concatenated with no
                    // separator. Columns missing from the table are skipped, and an exception on
                    // one value is swallowed so the other columns still contribute.
                    foreach (string str in ValueColumnList)
                    {
                        try
                        {
                            if (DataSource.Columns.Contains(str) && CurrentRecord >= 0)
                            {
                                textValue += this.DataSource.Rows[CurrentRecord][str].ToString().Trim();
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The bounds are refit only when the bound value actually changed, because
                    // SetRectangle measures every character.
                    if (!TheText.Equals(textValue))
                    {
                        TheText = textValue;
                        SetRectangle(this.TheFont);
                    }
                    break;
                case DrawObject.TextType.number:
                    // rows is the shared row count, or 0 when there is no shared source. If the
                    // sequence table is missing, empty or a different size, SequenceRecord is set
                    // to rows (at least 1) before the table is fetched again; 20 shared rows
                    // against a 1-row table set it to 20.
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
                    // The value is read from the column named xuliehao of the current record.
                    // Without that column the text becomes empty.
                    if (DataSource.Columns.Contains("xuliehao") && CurrentRecord >= 0)
                    {
                        textValue = this.DataSource.Rows[CurrentRecord]["xuliehao"].ToString();
                    }
                    if (!TheText.Equals(textValue))
                    {
                        TheText = textValue;
                        SetRectangle(this.TheFont);
                    }
                    break;
                default:
                    break;
            }
            // turnAngle is the rotation relative to the output direction, folded into 0 to 359.
            // For example, Rotation 90 with direct 180 gives -90, which becomes 270.
            int turnAngle = this.Rotation - this.direct;
            if (turnAngle >= 360)
            {
                turnAngle -= 360;
            }
            if (turnAngle < 0)
            {
                turnAngle += 360;
            }
            Matrix m = g.Transform;
            float rx = rectangle.X;
            float ry = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            float mx = 0, my = 0, x = 0, y = 0;
            // For quarter turns the origin shifts by half the side difference, so that rotating
            // the text box about its centre lands it inside the stored bounds. Example: width 20,
            // height 100 and Rotation 90 give mx = rx - 40. Rotating the local 100 by 20 box about
            // (10, 50) maps it to x 40..60 and y 40..140, and the shift then places it at
            // rx..rx+20 and ry..ry+100.
            switch (Rotation)
            {
                case 90:
                    mx = rx + (w - h) / 2;
                    my = ry + (w - h) / 2;
                    break;
                case 270:
                    mx = rx - (w - h) / 2;
                    my = ry - (w - h) / 2;
                    break;
                default:
                    mx = rx;
                    my = ry;
                    break;
            }
            // The centre of the stored box, used as the rotation pivot on screen.
            x = w / 2;
            y = h / 2;
            // Driverless printing. The position is rewritten as seen on a page turned by direct,
            // and the box is then rotated by the relative angle about that point. Every Translate
            // is prepended, so it acts in text space before that rotation.
            if (IsPrint.IsNOdriverPrint && Common.IsFree_drive_print())
            {
                // Objects not meant for printing draw nothing. Both matrices are disposed here
                // because the method returns before its normal cleanup.
                if (!Isprint) { m.Dispose(); transform.Dispose(); return; }
                int w2 = DrawAreaWH[0];
                int h2 = DrawAreaWH[1];
                // turnAngle is recomputed here without folding, so it may be negative; RotateAt
                // accepts that, and the inner switches key on Rotation.
                turnAngle = this.Rotation - this.direct;
                switch (direct)
                {
                    case 90:
                        // A page turned by 90 makes the old top the new left and measures the new
                        // top from the bottom of the area. With area height 300, rx 50, ry 20 and
                        // width 100, rx becomes 20 and ry becomes 150.
                        float temp = rx;
                        rx = ry;
                        ry = h2 - temp - rectangle.Width;
                        m.RotateAt(turnAngle, new PointF(rx, ry), MatrixOrder.Prepend);
                        switch (this.Rotation)
                        {
                            case 0:
                                m.Translate(rx - rectangle.Width, ry, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m.Translate(rx, ry, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m.Translate(rx, ry - rectangle.Height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m.Translate(rx - rectangle.Height, ry - rectangle.Width, MatrixOrder.Prepend);
                                break;
                            default:
                                break;
                        }
                        break;
                    case 180:
                        // Both coordinates are measured from the opposite corner. In a 400 by 300
                        // area, a 100 by 40 box at 50, 20 moves to 250, 240.
                        rx = w2 - rx - rectangle.Width;
                        ry = h2 - ry - rectangle.Height;
                        m.RotateAt(turnAngle, new PointF(rx, ry), MatrixOrder.Prepend);
                        switch (this.Rotation)
                        {
                            case 0:
                                m.Translate(rx - rectangle.Width, ry - rectangle.Height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m.Translate(rx - rectangle.Height, ry, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m.Translate(rx, ry, MatrixOrder.Prepend);
                                break;
                            case 270:

                                m.Translate(rx, ry - rectangle.Width, MatrixOrder.Prepend);
                                break;
                            default:
                                break;
                        }
                        break;
                    case 270:
                        // The new left is the old top measured from the right edge, and the new
                        // top is the old left. With area width 400, rx 50, ry 20 and height 40,
                        // this gives rx 340 and ry 50.
                        float temp1 = rx;
                        rx = w2 - ry - rectangle.Height;
                        ry = temp1;

                        m.RotateAt(turnAngle, new PointF(rx, ry), MatrixOrder.Prepend);
                        switch (this.Rotation)
                        {
                            case 0:
                                m.Translate(rx, ry - rectangle.Height, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m.Translate(rx - rectangle.Height, ry - rectangle.Width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m.Translate(rx - rectangle.Width, ry, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m.Translate(rx, ry, MatrixOrder.Prepend);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        // With direct 0 the position is used unchanged, and only the offset that
                        // depends on Rotation is added.
                        m.RotateAt(turnAngle, new PointF(rx, ry), MatrixOrder.Prepend);
                        switch (this.Rotation)
                        {
                            case 0:
                                m.Translate(rx, ry, MatrixOrder.Prepend);
                                break;
                            case 90:
                                m.Translate(rx, ry - rectangle.Width, MatrixOrder.Prepend);
                                break;
                            case 180:
                                m.Translate(rx - rectangle.Width, ry - rectangle.Height, MatrixOrder.Prepend);
                                break;
                            case 270:
                                m.Translate(rx - rectangle.Height, ry, MatrixOrder.Prepend);
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            else if (IsPrint.Printing)
            {
                if (!Isprint) { m.Dispose(); transform.Dispose(); return; }
                // Printing with a driver. The area size is needed only when direct is not 0. The
                // translations are appended, so they act after the rotation, which is prepended
                // about the box centre by turnAngle.
                int w2 = 0; int h2 = 0;
                if (direct != 0)
                {
                    w2 = DrawAreaWH[0];
                    h2 = DrawAreaWH[1];
                }
                switch (direct)
                {
                    case 90:
                        // Each case picks the offset that puts the relatively rotated box where it
                        // falls on a page turned by direct. The (w - h) / 2 terms play the same
                        // part as in mx and my for quarter turns.
                        if (turnAngle == 0)
                            m.Translate(ry, h2 - w - rx, MatrixOrder.Append);//先平移之前的形状方向的参数
                        else if (turnAngle == 90 || turnAngle == 270)
                            m.Translate(ry - (w - h) / 2, h2 - w - rx + (w - h) / 2, MatrixOrder.Append);//先平移之前的形状方向的参数
                        else
                            m.Translate(ry - (w - h), h2 - h - rx, MatrixOrder.Append);//先平移之前的形状方向的参数
                        break;
                    case 270:
                        if (turnAngle == 0)
                            m.Translate(w2 - ry - w + (w - h), rx, MatrixOrder.Append);
                        else if (turnAngle == 180)
                            m.Translate(w2 - ry - w, rx + (w - h), MatrixOrder.Append);
                        else
                            m.Translate(w2 - ry - w + (w - h) / 2, rx + (w - h) / 2, MatrixOrder.Append);//先平移之前的形状方向的参数
                        break;
                    case 180:
                        // With turnAngle 0 or 180, the box is mirrored through the centre of the
                        // area; area width 400, rx 50 and w 100 give an x offset of 250.
                        if (turnAngle == 0 || turnAngle == 180)
                            m.Translate(w2 - rx - w, h2 - ry - h, MatrixOrder.Append);//先平移之前的形状方向的参数
                        else if (turnAngle == 90)
                            m.Translate(w2 - rx - w + (w - h) / 2, h2 - ry - h + (w - h) / 2, MatrixOrder.Append);//先平移之前的形状方向的参数
                        else
                            m.Translate(w2 - rx - w - (w - h) / 2, h2 - ry - h - (w - h) / 2, MatrixOrder.Append);//先平移之前的形状方向的参数
                        break;
                    default:
                        // direct 0 uses the same corrected origin as the screen path, without the
                        // view zoom.
                        m.Translate(mx, my, MatrixOrder.Append);//先平移之前的形状方向的参数
                        break;
                }
                m.RotateAt(turnAngle, new PointF(w / 2, h / 2), MatrixOrder.Prepend);//打印的时候反转回去
            }
            else
            {
                // On screen, the origin is multiplied by the view zoom because the appended
                // translation acts after the transform the caller already set. The rotation by
                // Rotation is prepended, so it happens in unzoomed text space; direct plays no
                // part here.
                m.Translate(mx * CZoom.getZoom(), my * CZoom.getZoom(), MatrixOrder.Append);//先平移之前的形状方向的参数
                m.RotateAt(Rotation, new PointF(x, y), MatrixOrder.Prepend);//打印的时候反转回去
            }
            // The Graphics keeps its own copy of the matrix, so m can be disposed at once. The
            // per-character code below reuses the variable for new copies.
            g.Transform = m;
            m.Dispose();
            // Text containing 0:00:00 is passed through Common.UpdateTime on every draw, and the
            // bounds are refit before any layout is measured.
            if (TheText.IndexOf("0:00:00") >= 0)
            {
                TheText = Common.UpdateTime(TheText);
                SetRectangle(this.TheFont);
            }
            float pw = 0;//平均后的字符串宽度（不包括 linespace ）
            float ph = 0;//平均后的字符串高度
            // Extra space between lines. It stays 0, so each line follows the previous one by its
            // measured height.
            float linespace = 0;
            // Offset of the current line across the text, growing by the height of each drawn run.
            float iph = 0;
            // linewidth is the room along the text and lineheight the room across it; they swap
            // for quarter turns because the stored bounds are already rotated.
            float linewidth = rectangle.Width;
            float lineheight = rectangle.Height;
            if (Rotation == 90 || Rotation == 270)
            {
                linewidth = rectangle.Height;
                lineheight = rectangle.Width;
            }

            // disalign is the index where the pending run starts, subwidth the largest byte count
            // of any character in that run, and linshi the top of the next background band used
            // when fb is set.
            int disalign = 0;
            int j = 0;
            int subwidth = 0;
            float linshi = 0;
            foreach (String str in _theText)
            {
                disalign = 0;
                for (int i = 0; i < str.Length; i++)
                {
                    // Each step measures the run from disalign to i inclusive, so pw always covers
                    // the whole pending run. The run is drawn only when it ends the line or, in
                    // wrapping mode, overflows.
                    string temp = str.Substring(disalign, (i - disalign + 1));
                    Size tempZfc = TextRenderer.MeasureText(temp, this.TheFont);
                    // Encoding.Default uses the system code page, so under a double-byte code page
                    // an ideograph counts 2 bytes and an ASCII letter 1. A run holding any
                    // multi-byte character turns on the vertical centering offset below.
                    int charBytes = Encoding.Default.GetByteCount(str.Substring(i, 1));
                    if (charBytes > subwidth) subwidth = charBytes;
                    if (ISvertical)
                    {
                        // Vertical characters stack, so the run length is one character height per
                        // character times yzoom plus the gaps, and the cross size is the widest
                        // single character.
                        pw = (tempZfc.Height * (i - disalign + 1) * yzoom) + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                        Size temp1 = TextRenderer.MeasureText(str.Substring(i, 1), this.TheFont);
                        if (temp1.Width > ph) ph = temp1.Width;
                    }
                    else
                    {
                        // Horizontally the whole run is measured at once and scaled by xzoom, and
                        // each gap adds setWordDistance. A 60-wide run of 4 characters at xzoom 1
                        // with distance 2 gives pw 66.
                        pw = tempZfc.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                        ph = tempZfc.Height;
                    }
                    float start = 0;
                    // Single-line text with align 3 is drawn once, when its last character is
                    // reached, with pw taken unscaled. With linewidth 200, pw 120 and 5
                    // characters: mdq 3 gives gaps of 20 from start 0, mdq 2 no gaps from start
                    // 40, and mdq 1 no gaps from start 80.
                    if (dtype == 0 && align == 3 && i == str.Length - 1)
                    { //等宽对齐
                        if (ISvertical)
                        {
                            pw = tempZfc.Height * (i - disalign + 1);
                        }
                        else
                        {
                            pw = tempZfc.Width;
                        }
                        float _setwordlinspace = 0;
                        if (this.mdq == 3)
                        {
                            // A one-character line has no gaps, and this also avoids dividing by
                            // zero.
                            _setwordlinspace = (str.Length - 1) > 0 ? (linewidth - pw) / (str.Length - 1) : 0;
                        }
                        else
                        {
                            _setwordlinspace = 0;
                        }
                        // Text longer than the line never gets negative gaps; it overflows
                        // instead, unless the scaling below shrinks it.
                        if (_setwordlinspace < 0)
                        {
                            _setwordlinspace = 0;
                        }
                        if (this.mdq == 1)
                        {
                            start = linewidth - pw - (_setwordlinspace * (str.Length - 1));
                        }
                        else if (this.mdq == 2)
                        {
                            start = ((linewidth - pw - (_setwordlinspace * (str.Length - 1))) / 2);
                        }
                        else
                        {
                            start = 0;
                        }
                        if (start < 0)
                        {
                            start = 0;
                        }
                        // When scaling is active and the text is wider than the line, each
                        // character's transform is scaled by the zoom. Start and gap are divided
                        // by that zoom so their final size stays in unscaled units.
                        if (isScaleHandle && linewidth < pw)
                        {
                            if (ISvertical)
                            {
                                start = start / yzoom;
                                _setwordlinspace = _setwordlinspace / yzoom;
                            }
                            else
                            {
                                start = start / xzoom;
                                _setwordlinspace = _setwordlinspace / xzoom;
                            }
                        }
                        Brush brush;
                        if (this.fb)
                        {
                            brush = new SolidBrush(Color.White);
                        }
                        else
                            brush = new SolidBrush(this.Color);
                        for (int k = 0; k < str.Length; k++)
                        {
                            // Each character builds its own transform on the current one and
                            // restores it afterwards, so scaling and the vertical turn never build
                            // up across characters.
                            Matrix state = g.Transform;
                            string tempzfcstring = str.Substring(k, 1);
                            int width = Encoding.Default.GetByteCount(tempzfcstring);
                            Size temp1 = TextRenderer.MeasureText(tempzfcstring, this.TheFont);
                            Size temp2 = TextRenderer.MeasureText("|" + tempzfcstring + tempzfcstring + "|", this.TheFont);
                            Size temp3 = TextRenderer.MeasureText("|" + tempzfcstring + tempzfcstring + tempzfcstring + "|", this.TheFont);
                            // MeasureText pads every string by the same margin, so the width added
                            // by a third copy is the character's advance without padding, and
                            // judge is half the leftover from the single measure. For example,
                            // widths of 17, 26 and 35 give ticha 9 and judge 4. The copies stand
                            // between two bars because Mono's MeasureText drops trailing spaces,
                            // which would give a space no advance.
                            float ticha = temp3.Width - temp2.Width;
                            float tihe = temp1.Height;
                            float judge = (temp1.Width - ticha) / 2;
                            // Scaling is applied only when the text is wider than the line and
                            // both factors are positive. For vertical text the factors swap,
                            // because the character is turned below.
                            if (isScaleHandle && linewidth < pw && xzoom > 0 && yzoom > 0)
                            {
                                m = g.Transform;
                                if (ISvertical)
                                {
                                    m.Scale(yzoom, xzoom, MatrixOrder.Prepend);
                                }
                                else
                                {
                                    m.Scale(xzoom, yzoom, MatrixOrder.Prepend);
                                }

                                g.Transform = m;
                                m.Dispose();
                            }
                            if (ISvertical)
                            {
                                // Vertical characters are moved down by the line offset plus the
                                // cross size and turned by -90 about their drawing point, so they
                                // read upright in a column. In a run with any multi-byte
                                // character, single-byte ones (odd width) are shifted by judge to
                                // centre them.
                                m = g.Transform;
                                m.Translate(0, iph + ph, MatrixOrder.Prepend);
                                m.RotateAt(-90, new PointF(start, iph), MatrixOrder.Prepend);
                                m.Translate(iph + (subwidth > 1 ? judge * (width % 2) : 0), 0, MatrixOrder.Prepend);
                                g.Transform = m;
                                m.Dispose();
                            }
                            g.DrawString(tempzfcstring, this.TheFont, brush, start, iph);
                            if (ISvertical)
                            {
                                // The next character advances by its height in vertical layout, or
                                // by ticha horizontally, plus the gap.
                                start += tihe + _setwordlinspace;
                            }
                            else
                            {
                                start += ticha + _setwordlinspace;
                            }
                            g.Transform = state;
                            state.Dispose();
                        }
                        brush.Dispose();
                        ph = 0;
                        pw = 0;
                        subwidth = 0;
                    }
                    else if (pw > linewidth && dtype == 1 || i == str.Length - 1)
                    {
                        if (fb)
                        {
                            using (Brush block = new SolidBrush(Color))
                            {
                                // The band is filled in the unscaled line transform, its size
                                // divided by the zoom factors, with 0.5 of extra height.
                                g.FillRectangle(block, new RectangleF(0, linshi, linewidth / xzoom, ph / yzoom + 0.5f));
                            }
                        }
                        if (dtype == 1)
                        {
                            // An overflowing run gives back its last character: the run is
                            // shortened, i steps back so that character starts the next run, and
                            // pw is reduced or measured again. With room for 100, if ABCD reaches
                            // 110, ABC is drawn and D begins the next line. A single character
                            // wider than the line is still drawn on its own, so the loop keeps
                            // moving.
                            if (pw > linewidth && temp.Length > 1)
                            {
                                if (ISvertical)
                                {
                                    tempZfc = TextRenderer.MeasureText(temp.Substring(temp.Length - 1, 1), this.TheFont);
                                    temp = temp.Substring(0, temp.Length - 1);
                                    i--;
                                    pw -= tempZfc.Height * yzoom + (align == 3 ? 0 : setWordDistance);
                                }
                                else
                                {
                                    temp = temp.Substring(0, temp.Length - 1);
                                    tempZfc = TextRenderer.MeasureText(temp, this.TheFont);
                                    i--;
                                    pw = tempZfc.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                                }
                            }
                        }
                        float setwordlinspace = 0;
                        if (align == 3)
                        {
                            // In justified mode the free space is shared over the gaps. It can be
                            // negative when the run is wider than the line, which pulls characters
                            // together. Room 100, pw 70 and 4 characters give gaps of 10.
                            setwordlinspace = (temp.Length - 1) > 0 ? (linewidth - pw) / (temp.Length - 1) : 0;
                        }
                        else
                        {
                            setwordlinspace = this.setWordDistance;
                        }
                        if (align != 3)
                        {

                            // start was reset to 0 above, so align 3 starts at the line edge. With
                            // linewidth 200 and pw 150, align 1 starts at 50 and align 2 at 25.
                            if (align == 1)
                            {
                                start = linewidth - pw;
                            }
                            else if (align == 2)
                            {
                                start = ((linewidth - pw) / 2);
                            }
                            else
                            {
                                start = 0;
                            }
                        }
                        // Here the division applies whenever scaling is on, matching the test the
                        // loop below uses for its own scale.
                        if (isScaleHandle)
                        {
                            if (ISvertical)
                            {
                                start = start / yzoom;
                                setwordlinspace = setwordlinspace / yzoom;
                            }
                            else
                            {
                                start = start / xzoom;
                                setwordlinspace = setwordlinspace / xzoom;
                            }
                        }
                        Brush b;
                        if (fb)
                        {
                            b = new SolidBrush(Color.White);
                        }
                        else
                        {
                            b = new SolidBrush(this.Color);
                        }
                        for (int k = 0; k < temp.Length; k++)
                        {
                            Matrix state = g.Transform;
                            string tempzfcstring = temp.Substring(k, 1);
                            int width = Encoding.Default.GetByteCount(tempzfcstring);
                            Size temp1 = TextRenderer.MeasureText(tempzfcstring, this.TheFont);
                            Size temp2 = TextRenderer.MeasureText("|" + tempzfcstring + tempzfcstring + "|", this.TheFont);
                            Size temp3 = TextRenderer.MeasureText("|" + tempzfcstring + tempzfcstring + tempzfcstring + "|", this.TheFont);
                            float ticha = temp3.Width - temp2.Width;
                            float tihe = temp1.Height;
                            float judge = (temp1.Width - ticha) / 2;
                            if (isScaleHandle && xzoom > 0 && yzoom > 0)
                            {
                                m = g.Transform;
                                if (ISvertical)
                                {
                                    m.Scale(yzoom, xzoom, MatrixOrder.Prepend);
                                }
                                else
                                {
                                    m.Scale(xzoom, yzoom, MatrixOrder.Prepend);
                                }
                                g.Transform = m;
                                m.Dispose();
                            }
                            if (ISvertical)
                            {
                                m = g.Transform;
                                m.Translate(0, iph + ph, MatrixOrder.Prepend);
                                m.RotateAt(-90, new PointF(start, iph), MatrixOrder.Prepend);
                                m.Translate(iph + (subwidth > 1 ? judge * (width % 2) : 0), 0, MatrixOrder.Prepend);
                                g.Transform = m;
                                m.Dispose();
                            }
                            g.DrawString(tempzfcstring, this.TheFont, b, start, iph);
                            if (ISvertical)
                            {
                                start += tihe + setwordlinspace;
                            }
                            else
                            {
                                start += ticha + setwordlinspace;
                            }
                            g.Transform = state;
                            state.Dispose();
                        }
                        b.Dispose();
                        // The next line moves down by the run height. linshi tracks the next band
                        // top for wrapping text, and in single-line mode it takes the run's cross
                        // size.
                        iph += linespace + ph;
                        j++;
                        if (dtype == 1)
                        {
                            linshi += ph;
                        }
                        else
                        {
                            if (Rotation == 0 || Rotation == 180)
                            {
                                linshi = ph;
                            }
                            else
                            {
                                linshi = pw;
                            }
                        }
                        ph = 0;
                        pw = 0;
                        subwidth = 0;
                        // The next run starts after the last character drawn. After a give-back, i
                        // was already decremented, so this points at the returned character.
                        disalign = i + 1;
                    }
                }
            }
            // The caller's transform is restored and its saved copy disposed, so the per-line and
            // per-character changes above leave nothing behind.
            g.Transform = transform;
            transform.Dispose();
        }
        /// <summary>
        /// The number of handles in the text rectangle
        /// </summary>
        public override int HandleCount
        {
            // Eight handles. Judging by MoveHandleTo, the odd numbers are corners and 2, 4, 6 and
            // 8 are the top, right, bottom and left edges.
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Hit testing.
        /// Return value: -1 - no hit
        ///                0 - hit anywhere
        ///                1..n - handle number
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int HitTest(Point point)
        {
            if (Selected)
            {
                // Handles are checked before the body, so a click on a handle wins. Wrapping text
                // offers only the two handles that change line length: 4 and 8 when upright or
                // upside down, 2 and 6 for quarter turns.
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (dtype == 1)
                    {
                        if (Rotation == 90 || Rotation == 270)
                        {
                            switch (i)
                            {
                                case 2:
                                case 6:
                                    break;
                                default:
                                    continue;
                            }
                        }
                        else
                        {
                            switch (i)
                            {
                                case 4:
                                case 8:
                                    break;
                                default:
                                    continue;
                            }
                        }
                    }
                    if (GetHandleRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            // A hit anywhere else in the bounds returns 0. The stored rectangle already has the
            // rotated dimensions, so no rotation is needed for this test.
            if (PointInObject(point))
            {
                return 0;
            }
            return -1;			// Nothing 
        }

        /// <summary>
        /// Check if point is inside the rectangle bounds
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected override bool PointInObject(Point point)
        {
            return rectangle.Contains(point);
        }

        /// <summary>
        /// Draw the tracker rectangle around the bounds of the text container
        /// </summary>
        /// <param name="g"></param>
        public override void DrawTracker(Graphics g)
        {
            if (Selected)
            {
                if (del) { return; }
                // The width is divided by the view zoom, so the dashed line does not thicken as
                // the view zooms in.
                Pen trackerPen = new Pen(Color.Red, 0.5f / CZoom.getZoom());
                trackerPen.DashStyle = DashStyle.Custom;
                trackerPen.DashPattern = new float[] { 2, 2 };
                // The outline runs through the four corner handles and back to the first one,
                // which closes it.
                PointF[] pointFArray = new PointF[] {
					GetHandle(1),
					GetHandle(3),
					GetHandle(5),
					GetHandle(7),
					GetHandle(1)
				};
                g.DrawLines(trackerPen, pointFArray);
                // Draw small rectangles on the corners of the outer rectangle
                Pen handlePen = new Pen(Color.Blue);
                for (int i = 1; i <= HandleCount; i++)
                {
                    // Besides wrapping text, justified single-line text also shows only the two
                    // handles along the text here.
                    if (dtype == 1 || (dtype == 0 && align == 3))
                    {
                        if (Rotation == 90 || Rotation == 270)
                        {
                            switch (i)
                            {
                                case 2:
                                case 6:
                                    break;
                                default:
                                    continue;
                            }
                        }
                        else
                        {
                            switch (i)
                            {
                                case 4:
                                case 8:
                                    break;
                                default:
                                    continue;
                            }
                        }
                    }
                    g.DrawEllipse(handlePen, GetHandleRectangle(i));
                }
                trackerPen.Dispose();
                handlePen.Dispose();
            }
        }
        /// <summary>
        /// Move the specified handle
        /// </summary>
        /// <param name="drawArea"></param>
        /// <param name="movePoint"></param>
        /// <param name="handleNumber"></param>
        /// <param name="handlePoint"></param>
        /// <param name="selectHandlePoint"></param>
        public override void MoveHandleTo(DrawArea drawArea, PointF movePoint, int handleNumber, PointF handlePoint, PointF selectHandlePoint)
        {
            // IsMove is set before the lock check, so even a locked object records that a drag
            // happened.
            IsMove = true;
            if (Locked) { return; }
            float left = Rectangle.Left;
            float top = Rectangle.Top;
            float right = Rectangle.Right;
            float bottom = Rectangle.Bottom;
            float selectX = selectHandlePoint.X;
            float selectY = selectHandlePoint.Y;
            float initHandleX = handlePoint.X;
            float initHandleY = handlePoint.Y;
            float currMoveX = movePoint.X;
            float currMoveY = movePoint.Y;

            float width = rectangle.Width;
            float height = rectangle.Height;
            // temp is the same array as _theText; it is only read here. For dtype 0 the setter
            // leaves exactly one element, so temp[0] exists.
            String[] temp = _theText;
            float tempWidth = 0;//填充框的宽度
            float tempHeight = 0;//填充框的高度

            if (dtype == 0)
            {
                switch (handleNumber)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                        // A corner drag is ignored unless the pointer moves outward from the
                        // starting handle on both axes: left and up for handle 1, right and down
                        // for handle 5.
                        if (handleNumber == 1)
                        {
                            if (currMoveX > initHandleX || currMoveY > initHandleY)
                            {
                                return;
                            }
                        }
                        if (handleNumber == 3)
                        {
                            if (currMoveX < initHandleX || currMoveY > initHandleY)
                            {
                                return;
                            }
                        }
                        if (handleNumber == 5)
                        {
                            if (currMoveX < initHandleX || currMoveY < initHandleY)
                            {
                                return;
                            }
                        }
                        if (handleNumber == 7)
                        {
                            if (currMoveX > initHandleX || currMoveY < initHandleY)
                            {
                                return;
                            }
                        }
                        // The font size scales by the area the pointer travelled relative to the
                        // box area. A 100 by 20 box (2000) dragged 100 by 40 (4000) gives ref1
                        // 0.5, so 12 points becomes 24. A drag along one axis makes handleS 0, so
                        // ref1 is infinite and the size 0, which the lower limit raises to 4.
                        float rectS = width * height;
                        float handleS = Math.Abs(currMoveX - initHandleX) * Math.Abs(currMoveY - initHandleY);
                        float ref1 = rectS / handleS;
                        float _fsize = (float)Math.Round(this.TheFont.Size / ref1, 1);
                        if (_fsize < 4) { _fsize = 4; }
                        if (_fsize > 72) { _fsize = 72; }
                        TheFont = new Font(TheFont.FontFamily, _fsize, this.TheFont.Style);
                        // The owner form's setTextFont receives this object once the new font is
                        // in place.
                        drawArea.Owner.frm.setTextFont(this);
                        String targetString = temp[0];
                        // Each pass measures the whole first line again. The pass index matters
                        // only in vertical layout, where it finds the widest single character.
                        for (int j = 0; j < targetString.Length; j++)
                        {
                            Size mystringsize = TextRenderer.MeasureText(targetString, this.TheFont);
                            if (ISvertical)
                            {
                                tempWidth = mystringsize.Height * targetString.Length * yzoom + (align == 3 ? 0 : (setWordDistance * (targetString.Length - 1)));
                                Size temp1 = TextRenderer.MeasureText(targetString.Substring(j, 1), this.TheFont);
                                if (temp1.Width * xzoom > tempHeight) tempHeight = temp1.Width * xzoom;
                            }
                            else
                            {
                                tempWidth = mystringsize.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (targetString.Length - 1)));
                                tempHeight = mystringsize.Height * yzoom;
                            }
                        }
                        //根据旋转换算宽高
                        if (Rotation == 0 || Rotation == 180)
                        {
                            width = tempWidth;
                            height = tempHeight;
                        }
                        else
                        {
                            width = tempHeight;
                            height = tempWidth;
                        }
                        //根据旋转换算上下左右的值
                        if (handleNumber == 1 || handleNumber == 3)
                        {
                            // Top corners put the top one new height above the handle's starting
                            // y, and left corners put the left one new width before its x; the
                            // other corners keep the current top and left. Handle 1 at y 200 with
                            // a new height of 48 gives a top of 152.
                            top = handlePoint.Y - height;
                        }
                        if (handleNumber == 1 || handleNumber == 7)
                        {
                            left = handlePoint.X - width;
                        }
                        break;
                    default:
                        switch (handleNumber)
                        {
                            case 2:
                                // An edge handle moves only its own edge to the pointer. Sizes
                                // under 5 are raised to 5, and the zoom factors absorb the change
                                // instead of the font.
                                top = movePoint.Y;
                                break;
                            case 4:
                                right = movePoint.X;
                                break;
                            case 6:
                                bottom = movePoint.Y;
                                break;
                            case 8:
                                left = movePoint.X;
                                break;
                            default:
                                break;
                        }
                        width = right - left;
                        height = bottom - top;
                        if (width < 5) { width = 5; }
                        if (height < 5) { height = 5; }
                        isScaleHandle = true;
                        String target = temp[0];
                        for (int j = 0; j < target.Length; j++)
                        {
                            Size mystringsize = TextRenderer.MeasureText(target, this.TheFont);
                            if (ISvertical)
                            {
                                tempWidth = mystringsize.Height * target.Length;
                                Size temp1 = TextRenderer.MeasureText(target.Substring(j, 1), this.TheFont);
                                if (temp1.Width > tempHeight) tempHeight = temp1.Width;
                            }
                            else
                            {
                                tempWidth = mystringsize.Width;
                                tempHeight = mystringsize.Height;
                            }
                        }
                        // The fixed gaps are taken out of the extent along the text before the
                        // zoom is computed, and added back at the end, so only the characters
                        // stretch. Upright text measuring 80 with 4 gaps of 5 and a new width of
                        // 140 leaves 120, gives xzoom 1.5, and the width returns to 140.
                        float setWordW = (align == 3 ? 0 : setWordDistance * (target.Length - 1));
                        if (Rotation == 0 || Rotation == 180)
                        {
                            width -= setWordW;
                            if (handleNumber == 4 || handleNumber == 8)
                            {
                                if (ISvertical)
                                {
                                    yzoom = width / tempWidth;
                                }
                                else
                                {
                                    xzoom = width / tempWidth;
                                }
                                // Zoom factors stay at 0.1 or above, and justified text may not
                                // stretch beyond 1.
                                if (xzoom < .1f)
                                {
                                    xzoom = .1f;
                                    width = tempWidth * xzoom;
                                }
                                if (yzoom < .1f)
                                {
                                    yzoom = .1f;
                                    width = tempWidth * yzoom;
                                }
                                if (this.align == 3)
                                {
                                    if (xzoom > 1f)
                                    {
                                        xzoom = 1f;
                                    }
                                    if (yzoom > 1f)
                                    {
                                        yzoom = 1f;
                                    }
                                }
                            }
                            if (handleNumber == 2 || handleNumber == 6)
                            {
                                if (ISvertical)
                                {
                                    xzoom = height / tempHeight;
                                }
                                else
                                {
                                    yzoom = height / tempHeight;
                                }
                            }
                        }
                        else
                        {
                            // With a quarter turn the stored width is the cross extent. Handles 4
                            // and 8 therefore set the cross zoom from tempHeight, and handles 2
                            // and 6 set the along zoom from tempWidth.
                            height -= setWordW;
                            if (handleNumber == 4 || handleNumber == 8)
                            {
                                if (ISvertical)
                                {
                                    xzoom = width / tempHeight;
                                }
                                else
                                {
                                    yzoom = width / tempHeight;
                                }
                            }
                            if (handleNumber == 2 || handleNumber == 6)
                            {
                                if (ISvertical)
                                {
                                    yzoom = height / tempWidth;
                                }
                                else
                                {
                                    xzoom = height / tempWidth;
                                }
                                if (xzoom < .1f)
                                {
                                    xzoom = .1f;
                                    height = tempWidth * xzoom;
                                }
                                if (yzoom < .1f)
                                {
                                    yzoom = .1f;
                                    height = tempWidth * yzoom;
                                }
                            }
                            if (this.align == 3)
                            {
                                if (xzoom > 1f)
                                {
                                    xzoom = 1f;
                                }
                                if (yzoom > 1f)
                                {
                                    yzoom = 1f;
                                }
                            }
                        }
                        if (Rotation == 0 || Rotation == 180)
                        {
                            width += setWordW;
                        }
                        else
                        {
                            height += setWordW;
                        }
                        break;
                }
            }
            else
            {
                // When dtype is not 0, only the line length is resized: left and right edges when
                // upright, top and bottom for quarter turns. The cross extent is then rebuilt from
                // the wrapped runs.
                if (Rotation == 0 || Rotation == 180)
                {
                    if (handleNumber == 4)
                    {
                        right = movePoint.X;
                    }
                    if (handleNumber == 8)
                    {
                        left = movePoint.X;
                    }
                }
                else
                {
                    if (handleNumber == 2)
                    {
                        top = movePoint.Y;
                    }
                    if (handleNumber == 6)
                    {
                        bottom = movePoint.Y;
                    }
                }
                width = right - left;
                height = bottom - top;
                float vSize = 0;
                // vSize is the widest single scaled character (its height for vertical text). The
                // line may not be narrower than that, or no character would fit.
                foreach (String targetString in temp)
                {
                    for (int j = 0; j < targetString.Length; j++)
                    {
                        String tempStr = targetString.Substring(j, 1);
                        Size mystringsize = TextRenderer.MeasureText(tempStr, this.TheFont);
                        if (ISvertical)
                        {
                            vSize = vSize > mystringsize.Height * yzoom ? vSize : mystringsize.Height * yzoom;
                        }
                        else
                        {
                            vSize = vSize > mystringsize.Width * xzoom ? vSize : mystringsize.Width * xzoom;
                        }
                    }
                }
                if (Rotation == 0 || Rotation == 180)
                {
                    if (width <= vSize)
                    {
                        width = vSize;
                    }
                }
                if (Rotation == 90 || Rotation == 270)
                {
                    if (height <= vSize)
                    {
                        height = vSize;
                    }
                }
                float lowWidthAndHeight = width;
                if (Rotation == 90 || Rotation == 270)
                {
                    lowWidthAndHeight = height;
                }
                int disalign = 0;
                float highTemp = 0;
                // The lines are wrapped again with the same give-back rule as Draw, and each run
                // adds its height to highTemp; three runs of height 16 make a cross extent of 48.
                foreach (string targetString in temp)
                {
                    disalign = 0;
                    for (int i = 0; i < targetString.Length; i++)
                    {
                        string tempStr = targetString.Substring(disalign, (i - disalign + 1));
                        Size mystringsize = TextRenderer.MeasureText(tempStr, this.TheFont);
                        if (ISvertical)
                        {
                            tempWidth = mystringsize.Height * (i - disalign + 1) * yzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                            Size temp1 = TextRenderer.MeasureText(targetString.Substring(i, 1), this.TheFont);
                            if (temp1.Width * xzoom > tempHeight) tempHeight = temp1.Width * xzoom;
                        }
                        else
                        {
                            tempWidth = mystringsize.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                            tempHeight = mystringsize.Height * yzoom;
                        }
                        if (tempWidth > lowWidthAndHeight || i == targetString.Length - 1)
                        {
                            //分行太长时换行
                            if (tempWidth > lowWidthAndHeight && tempStr.Length > 1)
                            {
                                if (ISvertical)
                                {
                                    mystringsize = TextRenderer.MeasureText(tempStr.Substring(tempStr.Length - 1, 1), this.TheFont);
                                    tempStr = tempStr.Substring(0, tempStr.Length - 1);
                                    i--;
                                    tempWidth -= mystringsize.Height * yzoom + (align == 3 ? 0 : setWordDistance);
                                }
                                else
                                {
                                    tempStr = tempStr.Substring(0, tempStr.Length - 1);
                                    mystringsize = TextRenderer.MeasureText(tempStr, this.TheFont);
                                    i--;
                                    tempWidth = mystringsize.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                                }
                            }
                            highTemp += tempHeight;
                            tempWidth = 0;
                            tempHeight = 0;
                            disalign = i + 1;
                        }
                    }
                }
                if (Rotation == 0 || Rotation == 180)
                {
                    height = highTemp;
                }
                else
                {
                    width = highTemp;
                }
            }
            SetRectangle(left, top, width, height);
        }
        /// <summary>
        /// Set the rectangle without updating the screen
        /// </summary>
        /// <param name="font"></param>
        public void SetRectangle(Font font)
        {
            // Refits the bounds to the text, keeping the current extent along the text as the line
            // width.
            float lineWidth = rectangle.Width;
            if (Rotation == 90 || Rotation == 270)
            {
                lineWidth = rectangle.Height;
            }
            SetRectangle(font, lineWidth);
        }
        /// <summary>
        /// Measures every run as Draw would and sets the bounds to the longest run by the sum of
        /// the run heights, turned for quarter turns. For wrapping or justified text, a positive
        /// lineWidth fixes the extent along the text. In justified single-line mode the zoom along
        /// the text is also changed so the run fills the line.
        /// </summary>
        public void SetRectangle(Font font, float lineWidth)
        {
            float width = 0;//填充框的宽度
            float height = 0;//填充框的高度
            String[] temp = _theText;
            float rectWidth = rectangle.Width;
            float rectHeight = rectangle.Height;
            if (Rotation == 90 || Rotation == 270)
            {
                rectWidth = rectangle.Height;
                rectHeight = rectangle.Width;
            }
            if (lineWidth > 0)
            {
                if (dtype == 1 || (dtype == 0 && align == 3))
                {
                    rectWidth = lineWidth;
                }
            }
            int disalign = 0;
            float tempWidth = 0;//暂时使用的宽高
            float tempHeight = 0;
            float widthspace = 0;//最大字符宽度
            float heightspace = 0;
            foreach (String targetString in temp)
            {
                disalign = 0;
                for (int i = 0; i < targetString.Length; i++)
                {
                    // Runs are measured with the given font, while the widest single character,
                    // widthspace, is measured with TheFont.
                    string tempStr = targetString.Substring(disalign, (i - disalign + 1));
                    Size mystringsize = TextRenderer.MeasureText(tempStr, font);
                    string strItem = targetString.Substring(i, 1);
                    Size mystringsize1 = TextRenderer.MeasureText(strItem, this.TheFont);
                    if (ISvertical)
                    {
                        tempWidth = mystringsize.Height * (i - disalign + 1) * yzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                        Size mystringsize2 = TextRenderer.MeasureText(targetString.Substring(i, 1), font);
                        if (mystringsize2.Width * xzoom > tempHeight) tempHeight = mystringsize2.Width * xzoom;
                        widthspace = widthspace > mystringsize1.Height * yzoom ? widthspace : mystringsize1.Height * yzoom;
                    }
                    else
                    {
                        tempWidth = mystringsize.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                        tempHeight = mystringsize.Height * yzoom;
                        widthspace = widthspace > mystringsize1.Width * xzoom ? widthspace : mystringsize1.Width * xzoom;
                    }
                    // The line never becomes narrower than the widest character seen so far, and
                    // lineWidth follows, so the final override keeps that minimum.
                    if (rectWidth < widthspace)
                    {
                        rectWidth = widthspace;
                        lineWidth = widthspace;
                    }
                    if (tempWidth > rectWidth && dtype == 1 || i == targetString.Length - 1)
                    {
                        if (tempWidth > rectWidth && dtype == 1 && tempStr.Length > 1)
                        {
                            if (ISvertical)
                            {
                                mystringsize = TextRenderer.MeasureText(tempStr.Substring(tempStr.Length - 1, 1), font);
                                tempStr = tempStr.Substring(0, tempStr.Length - 1);
                                i--;
                                tempWidth -= mystringsize.Height * yzoom + (align == 3 ? 0 : setWordDistance);
                            }
                            else
                            {
                                tempStr = tempStr.Substring(0, tempStr.Length - 1);
                                mystringsize = TextRenderer.MeasureText(tempStr, font);
                                i--;
                                tempWidth = mystringsize.Width * xzoom + (align == 3 ? 0 : (setWordDistance * (i - disalign)));
                            }
                        }
                        if (dtype == 0 && align == 3)
                        {
                            float _setwordlinspace = ISvertical ? yzoom : xzoom;
                            if (tempWidth != rectWidth)
                            {
                                _setwordlinspace = rectWidth / (tempWidth / _setwordlinspace);
                                if (ISvertical)
                                {
                                    yzoom = _setwordlinspace;
                                }
                                else
                                {
                                    xzoom = _setwordlinspace;
                                }
                                isScaleHandle = true;
                            }
                            if (this.xzoom > 1f)
                            {
                                xzoom = 1f;
                            }
                            if (this.yzoom > 1f)
                            {
                                yzoom = 1f;
                            }
                        }
                        // heightspace keeps the longest run, which becomes the extent along the
                        // text.
                        if (tempWidth > heightspace)
                        {
                            heightspace = tempWidth;
                        }
                        height += tempHeight;
                        tempWidth = 0;
                        tempHeight = 0;
                        disalign = i + 1;
                    }
                }
            }
            // Upright or upside-down text uses the along extent as its width; quarter turns swap
            // the two.
            if (Rotation == 0 || Rotation == 180)
            {
                width = heightspace;
                height = height;
            }
            else
            {
                width = height;
                height = heightspace;
            }
            if (lineWidth > 0)
            {
                if (dtype == 1 || (dtype == 0 && align == 3))
                {
                    if (Rotation == 0 || Rotation == 180)
                    {
                        width = lineWidth;
                    }
                    else
                    {
                        height = lineWidth;
                    }
                }
            }
            //计算后更改所有资源
            float left = this.rectangle.X;
            float top = this.rectangle.Y;
            // For 180 the bottom edge stays where it was, and for 90 the right edge does. At 180,
            // a top of 100 with old height 40 and new height 60 gives a top of 80, so the bottom
            // stays at 140.
            if (Rotation == 180)
            {
                top = top - height + rectHeight;
            }
            if (Rotation == 90)
            {
                left = left - width + rectHeight;
            }
            SetRectangle(left, top, width, height);
        }

        public void SetRectangle(float left, float top, float width, float height)
        {
            // A size of zero or less leaves the old bounds untouched, so text that measures
            // nothing keeps its last rectangle.
            if (width <= 0 || height <= 0) { return; }
            rectangle = new RectangleF(left, top, width, height);
        }
        /// <summary>
        /// Calculate the size (bounding rectangle) for an array of strings
        /// </summary>
        /// <param name="textArray"></param>
        /// <returns></returns>
        private Size MeasureSize(String[] textArray)
        {
            Size size = new Size(0, 0);
            if (textArray == null) { return size; }
            int width = 0;
            int height = 0;
            foreach (String str in textArray)
            {
                Size stringSize = TextRenderer.MeasureText(str, this.TheFont);
                int strlen = stringSize.Width + (align == 3 ? 0 : (int)Math.Round(setWordDistance * (str.Length - 1)));
                if (strlen > width) { width = strlen; }
                height += stringSize.Height;
            }
            size.Width = width;
            size.Height = height;
            return size;
        }
        /// <summary>
        /// Allow the user to edit the text via dialog box.
        /// This function is called from a double click.
        /// </summary>
        public override void SetAttributes()
        {
            // The dialog is modal and receives this object; it is disposed once it closes.
            using (FormText dlg = new FormText(this))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Check if the rectangle intersects with another rectangle.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public override bool IntersectsWith(RectangleF rectangle)
        {
            // The parameter hides the field of the same name, so the property supplies this
            // object's bounds.
            return Rectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Move shape
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        public override void Move(float deltaX, float deltaY)
        {
            // A locked object does not move. Otherwise only the position changes, the text is not
            // refit, and Dirty is set.
            if (Locked) { return; }
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            // request modification
            Dirty = true;
        }

        /// <summary>
        /// Return text rectangle
        /// </summary>
        public override RectangleF getPoints()
        {
            return rectangle;
        }

        /// <summary>
        /// Set text rectangle
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void setRectangle(float width, float height)
        {
            // The font size comes from the height, or from the width for vertical text, clamped to
            // 1 through 1024; a box 30 high gives a 30-point font.
            rectangle.Width = width;
            rectangle.Height = height;
            float textsize = rectangle.Height;
            if (ISvertical)
            {
                textsize = width;
            }
            if (textsize < 1f)
            {
                textsize = 1f;
            }
            if (textsize > 1024f)
            {
                textsize = 1024f;
            }
            TheFont = new Font(TheFont.FontFamily, textsize, this.TheFont.Style);
        }

        public override void Dump()
        {
        }
        /// <summary>
        /// Normalize the text rectangle by making sure that both width and height are non-negative.
        /// </summary>
        public override void Normalize()
        {
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }

        /// <summary>
        /// Key stems. Each value is stored as stem, order number, hyphen and object index, so Text
        /// with order 2 and index 5 becomes Text2-5. The DH keys hold dtype, fb, setWordDistance
        /// and align, in that order.
        /// </summary>
        const string entryRectangle = "Rect";
        const string entryText = "Text";
        const string entryFontName = "FontName";
        const string entryFontBold = "FontBold";
        const string entryFontItalic = "FontItalic";
        const string entryFontSize = "FontSize";
        const string entryFontStrikeout = "FontStrikeout";
        const string entryFontUnderline = "FontUnderline";
        const string entryDH = "DH";
        const string entryDH0 = "DH0";
        const string entryDH1 = "DH1";
        const string entryDH2 = "DH2";
        const string entryScaleHandle = "isScaleHandle";
        const string entryXZoom = "XZoom";
        const string entryYZoom = "YZoom";
        const string entryDataList = "DataList";
        /// <summary>
        /// Fill serialization info object with extra data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="orderNumber"></param>
        /// <param name="objectIndex"></param>
        public override void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", "mdq", orderNumber, objectIndex), mdq);
            // The bounds are stored as a whole-number Rectangle. Convert.ToInt32 rounds to nearest
            // with ties to even, so 10.5 becomes 10 and 11.5 becomes 12.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex),
               new System.Drawing.Rectangle(Convert.ToInt32(Rectangle.Left), Convert.ToInt32(Rectangle.Top), Convert.ToInt32(Rectangle.Width), Convert.ToInt32(Rectangle.Height)));
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText, orderNumber, objectIndex), TheText);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontName, orderNumber, objectIndex), TheFont.Name);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontBold, orderNumber, objectIndex), TheFont.Bold);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontItalic, orderNumber, objectIndex), TheFont.Italic);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontSize, orderNumber, objectIndex), TheFont.Size);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontStrikeout, orderNumber, objectIndex), TheFont.Strikeout);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontUnderline, orderNumber, objectIndex), TheFont.Underline);

            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH, orderNumber, objectIndex), dtype);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH0, orderNumber, objectIndex), fb);
            // The gap is saved rounded to a whole number, so a distance of 2.4 comes back as 2.
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH1, orderNumber, objectIndex), Math.Round(setWordDistance));
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH2, orderNumber, objectIndex), align);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryScaleHandle, orderNumber, objectIndex), isScaleHandle);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryXZoom, orderNumber, objectIndex), xzoom);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryYZoom, orderNumber, objectIndex), yzoom);
            info.AddValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), ValueColumnList);
            base.SaveToStream(info, orderNumber, objectIndex);
        }
        /// <summary>
        /// Extract the extra data from the serialization info object
        /// </summary>
        /// <param name="info"></param>
        /// <param name="orderNumber"></param>
        /// <param name="objectIndex"></param>
        public override void LoadFromStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // All reads sit in one try block. The first missing or mistyped entry ends the
            // reading, and the fields after it keep their current values; the base fields are
            // still read afterwards.
            try
            {
                this.mdq = (int)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", "mdq", orderNumber, objectIndex), typeof(int));
                // The stored whole-number Rectangle converts to RectangleF implicitly.
                this.rectangle = (System.Drawing.Rectangle)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRectangle, orderNumber, objectIndex), typeof(System.Drawing.Rectangle));
                string text = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryText, orderNumber, objectIndex));
                // This first assignment splits the text under whatever dtype the object has at
                // this point.
                TheText = text;
                string name = info.GetString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontName, orderNumber, objectIndex));
                bool bold = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontBold, orderNumber, objectIndex));
                bool italic = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontItalic, orderNumber, objectIndex));
                float size = (float)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontSize, orderNumber, objectIndex), typeof(float));
                bool strikeout = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontStrikeout, orderNumber, objectIndex));
                bool underline = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFontUnderline, orderNumber, objectIndex));

                FontStyle style = FontStyle.Regular;
                if (bold)
                    style |= FontStyle.Bold;
                if (italic)
                    style |= FontStyle.Italic;
                if (strikeout)
                    style |= FontStyle.Strikeout;
                if (underline)
                    style |= FontStyle.Underline;
                // A new Font is built from the name, size and style flags. No unit is stored, so
                // the constructor's default unit applies.
                TheFont = new Font(name, size, style);

                this.dtype = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH, orderNumber, objectIndex));
                // The text is split again by the saved dtype, so wrapping text keeps its lines.
                TheText = text;
                this.fb = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH0, orderNumber, objectIndex));
                this.setWordDistance = info.GetSingle(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH1, orderNumber, objectIndex));
                this.align = info.GetInt32(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDH2, orderNumber, objectIndex));
                isScaleHandle = info.GetBoolean(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryScaleHandle, orderNumber, objectIndex));
                this.xzoom = info.GetSingle(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryXZoom, orderNumber, objectIndex));
                this.yzoom = info.GetSingle(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryYZoom, orderNumber, objectIndex));
                this.ValueColumnList = (ArrayList)info.GetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDataList, orderNumber, objectIndex), typeof(ArrayList));

            }
            catch { }
            base.LoadFromStream(info, orderNumber, objectIndex);
        }
    }

}
