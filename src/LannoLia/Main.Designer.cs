namespace DrawTools
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using LannoLia;

    public partial class Main : Form
    {
        public enum DrawDirection
        {
            UP,
            RIGHT,
            DOWN,
            LEFT
        }

        private enum rulerTpye
        {
            inch,
            mm
        }


        private DocToolkit.DocManager docManager;
        public DocToolkit.DocManager DocManager { get { return docManager; } set { docManager = value; } }
        public DrawTools.DrawArea drawArea;
        public DocToolkit.DocManager mobanManager;

        private DocToolkit.DragDropManager dragDropManager;

        private DocToolkit.MruManager mruManager;

        public string printname = "";

        public MainForm frm;

        private int currentRecord;

        private int drawAreaWidth = 400;
        private int drawAreaHeight = 400;
        private float _zoom = 1.0f;
        private string excelPath = string.Empty;
        private string tableName = string.Empty;
        private bool isCellName = true;
        public int DrawAreaWidth { get { return drawAreaWidth; } set { drawAreaWidth = value; } }
        public int DrawAreaHeight { get { return drawAreaHeight; } set { drawAreaHeight = value; } }
        public float Zoom { get { return _zoom; } set { _zoom = value; } }
        public string ExcelPath { get { return excelPath; } set { excelPath = value; } }
        public string TableName { get { return tableName; } set { tableName = value; } }
        public bool IsCellName { get { return isCellName; } set { isCellName = value; } }
        public int CurrentRecord { get { return currentRecord; } set { currentRecord = value; } }

        public DrawDirection direction;

        const string registryPath = @"Software\SampleAuthor\DrawTools";

        Pen pen = new Pen(Color.Black, float.Epsilon);
        Font font = new Font("arial", 9);

        private int originlocationX;
        private int originlocationY;

        private System.ComponentModel.IContainer components;
        public ContextMenuStrip ctxtMenu;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        public PropertyGrid propertyGrid1;
        private ToolStripMenuItem 标签属性设置ToolStripMenuItem;
        private ToolStripMenuItem 属性ToolStripMenuItem;
        private ToolStripMenuItem 位置锁定ToolStripMenuItem;
        private ToolStripMenuItem 底层显示ToolStripMenuItem;

        public Rectangle DrawAreaRectabgle()
        {
            int rectWidth = 0;
            int rectHeight = 0;
            int screenWidth, screenHeight; int screenWidth2, screenHeight2;
            Rectangle rect = this.ClientRectangle;
            screenWidth = rect.Width - 16;
            screenHeight = this.ClientRectangle.Height - 16;//原来减去panel的16

            if (drawArea.direct == 0 || drawArea.direct == 180)
            {
                rectWidth = Dpi.MToDX(drawArea.W * Zoom);
                rectHeight = Dpi.MToDX(drawArea.H * Zoom);
            }
            else
            {
                rectWidth = Dpi.MToDX(drawArea.H * Zoom);
                rectHeight = Dpi.MToDX(drawArea.W * Zoom);
            }

            originlocationX = (screenWidth / 2) - (rectWidth / 2);
            originlocationY = (screenHeight / 2) - (rectHeight / 2);

            if (originlocationX < 25) { drawArea.PanX = 25; } else { drawArea.PanX = originlocationX; }
            if (originlocationY < 25) { drawArea.PanY = 25; } else { drawArea.PanY = originlocationY; }
            originlocationX = drawArea.PanX;
            originlocationY = drawArea.PanY;
            screenWidth2 = rectWidth < screenWidth ? screenWidth : rectWidth + 40;
            screenHeight2 = rectHeight < screenHeight ? screenHeight : rectHeight + 40;

            if (screenWidth2 <= screenWidth || screenHeight2 <= screenHeight)
            {
                if (screenWidth2 > screenWidth)
                {
                    screenHeight2 -= 17;
                }
                if (screenHeight2 > screenHeight)
                {
                    screenWidth2 -= 17;
                }
            }

            return new Rectangle(0, 0, screenWidth2, screenHeight2);
        }
        public Main()
        {
            InitializeComponent();
        }
        public Main(MainForm frm)
        {
            this.frm = frm;
            InitializeComponent();
        }
        private void Main_Load(object sender, EventArgs e)
        {
            System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DrawTools.label0.ico");
            this.Icon = new System.Drawing.Icon(stream);

            KeyPreview = true;
            WindowState = FormWindowState.Maximized;
            panel = new Panel();
            panel.Location = new Point(16, 16);
            panel.BackColor = Color.Transparent;
            panel.Size = new Size(this.ClientRectangle.Width - 16, this.ClientRectangle.Height - 16);
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(panel);
            panel.AutoScroll = true;
            panel.SendToBack();
            panel.Scroll += new ScrollEventHandler(Main_Scroll);
            panel.MouseWheel += new MouseEventHandler(Main_MouseWheel);
            panel.Focus();

            drawArea = new DrawTools.DrawArea(this);
            drawArea.Location = new Point(0, 0);
            drawArea.Owner = this;
            drawArea.Size = panel.Size;
            panel.Controls.Add(drawArea);

            Ruler_init();

            InitializeHelperObjects();
            drawArea.Initialize(this, docManager);

            idle = delegate
            {
                MySetStateOfControls();
            };
            Application.Idle += idle;
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Idle -= idle;
        }
        private void Main_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.ResetTransform();
            RoundRect_Paint(e.Graphics);
            Ruler_Paint(e.Graphics, rulerTpye.mm);
            Image img = DrawTools.Properties.Resources.up;
            try
            {
                switch (drawArea.direct)
                {
                    case 90: img = DrawTools.Properties.Resources.right; break;
                    case 180: img = DrawTools.Properties.Resources.down; break;
                    case 270: img = DrawTools.Properties.Resources.left; break;
                }
            }
            catch
            {
            }
            e.Graphics.DrawImage(img, 0, 0, 16, 16);
        }
        private void RoundRect_Paint(Graphics graphic)
        {
            if (this.Width == 0)
            {
                this.Width = this.ClientSize.Width;
            }
            if (this.Height == 0)
            {
                this.Height = this.ClientSize.Height;
            }

            Rectangle top = new Rectangle(15, 0, this.ClientSize.Width, 15);
            graphic.FillRectangle(Brushes.White, top);

            Rectangle left = new Rectangle(0, 15, 15, ClientSize.Height);
            graphic.FillRectangle(Brushes.White, left);
        }

        private void Ruler_init()
        {
            pen = new Pen(Color.Black, float.Epsilon);
            format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.Character;
        }
        private void Ruler_Paint(Graphics graphic, rulerTpye type)
        {
            int w = 1800;
            int h = 1800;
            float zoom = Zoom;
            float lineInterval = 0;
            float lineIntervaly = 0;

            int count = w;
            int countY = h;

            switch (type)
            {
                case rulerTpye.inch:
                    lineInterval = Dpi.InchToDX(1 * zoom);
                    lineIntervaly = Dpi.InchToDY(1 * zoom);
                    break;
                case rulerTpye.mm:
                default:
                    lineInterval = Dpi.MToDX_Float(1 * zoom);
                    lineIntervaly = Dpi.MToDX_Float(1 * zoom);
                    break;
            }

            Point[] point = new Point[count];
            Point[] point2 = new Point[count];
            for (int i = 0; i < point.Length; i++)
                point[i] = new Point((int)Math.Round(this.originlocationX + 15 + panel.AutoScrollPosition.X + ((i) * lineInterval)), 15);
            for (int i = 0; i < point2.Length; i++)
                point2[i] = new Point((int)Math.Round(this.originlocationX + 15 + panel.AutoScrollPosition.X + ((-i) * lineInterval)), 15);

            graphic.DrawLine(pen, new Point(15, 15), new Point(this.ClientRectangle.Width, 15));
            for (int i = 0; i < point.Length; i++)
            {
                if (i % 5 == 0)
                    if (i % 10 == 0)
                    {
                        graphic.DrawLine(pen, point[i], new Point(point[i].X, 0));
                        graphic.DrawString(i.ToString(), font, Brushes.Black, new PointF(point[i].X + 1, (15 - font.Height) / 2 - 2), format);
                    }
                    else
                        graphic.DrawLine(pen, point[i], new Point(point[i].X, 6));
                else
                    graphic.DrawLine(pen, point[i], new Point(point[i].X, 11));
            }
            for (int i = 0; i < point2.Length; i++)
            {
                if (point2[i].X < 15) break;
                if (i % 5 == 0)
                {
                    if (i % 10 == 0)
                    {
                        graphic.DrawLine(pen, point2[i], new Point(point2[i].X, 0));
                        graphic.DrawString(i.ToString(), font, Brushes.Black, new PointF(point2[i].X + 1, (15 - font.Height) / 2 - 2), format);
                    }
                    else
                        graphic.DrawLine(pen, point2[i], new Point(point2[i].X, 6));
                }
                else
                    graphic.DrawLine(pen, point2[i], new Point(point2[i].X, 11));
            }


            Point[] pointY = new Point[countY];
            Point[] pointY2 = new Point[countY];

            for (int i = 0; i < pointY.Length; i++)
                pointY[i] = new Point(15, (int)Math.Round(this.originlocationY + 15 + panel.AutoScrollPosition.Y + ((i) * lineIntervaly)));
            for (int i = 0; i < pointY2.Length; i++)
                pointY2[i] = new Point(15, (int)Math.Round(this.originlocationY + 15 + panel.AutoScrollPosition.Y + ((-i) * lineIntervaly)));

            graphic.DrawLine(pen, new Point(15, 15), new Point(15, this.ClientRectangle.Height));
            for (int i = 0; i < pointY.Length; i++)
            {
                if (i % 5 == 0)
                    if (i % 10 == 0)
                    {
                        graphic.DrawLine(pen, pointY[i], new Point(0, pointY[i].Y));
                        SizeF size = graphic.MeasureString(i.ToString(), font);
                        graphic.TranslateTransform(size.Width / 2, size.Height / 2);
                        graphic.RotateTransform(90, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                        if (i == 0)
                        {
                            graphic.TranslateTransform(4, -7, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                        else
                        {
                            graphic.TranslateTransform(1, -7, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                        graphic.DrawString(i.ToString(), font, Brushes.Black, new PointF(pointY[i].Y + 1, (15 - font.Height) / 2 - 2), format);
                        graphic.ResetTransform();
                    }
                    else
                        graphic.DrawLine(pen, pointY[i], new Point(6, pointY[i].Y));
                else
                    graphic.DrawLine(pen, pointY[i], new Point(11, pointY[i].Y));
            }
            for (int i = 0; i < pointY2.Length; i++)
            {
                if (pointY2[i].Y < 15) break;
                if (i % 5 == 0)
                {
                    if (i % 10 == 0)
                    {
                        graphic.DrawLine(pen, pointY2[i], new Point(0, pointY2[i].Y));
                        SizeF size = graphic.MeasureString(i.ToString(), font);
                        graphic.TranslateTransform(size.Width / 2, size.Height / 2);
                        graphic.RotateTransform(90, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                        if (i == 0)
                        {
                            graphic.TranslateTransform(4, -7, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                        else
                        {
                            graphic.TranslateTransform(1, -7, System.Drawing.Drawing2D.MatrixOrder.Append);
                        }
                        graphic.DrawString(i.ToString(), font, Brushes.Black, new PointF(pointY2[i].Y + 1, (15 - font.Height) / 2 - 2), format);
                        graphic.ResetTransform();
                    }
                    else
                        graphic.DrawLine(pen, pointY2[i], new Point(6, pointY2[i].Y));
                }
                else
                    graphic.DrawLine(pen, pointY2[i], new Point(11, pointY2[i].Y));
            }
        }

        private void AdjustZoom(float _amount)
        {
            if (this.panel != null)
            {
                this.panel.AutoScrollPosition = new Point(0, 0);
            }
            this.Zoom += _amount;
            if (this.Zoom < 1.0f)
            {
                this.Zoom = 1.0f;
            }
            if (this.Zoom > 10.0f)
            {
                this.Zoom = 10.0f;
            }
            Rectangle rect = DrawAreaRectabgle();
            this.drawArea.Left = rect.X;
            this.drawArea.Top = rect.Y;
            this.drawArea.Width = rect.Width;
            this.drawArea.Height = rect.Height;
            drawArea.Zoom = (Zoom % 0.5f) == 0 ? (float)Math.Round(decimal.Parse(Zoom.ToString()), 1) : (float)Math.Round(decimal.Parse(Zoom.ToString()), 0);
            Zoom = drawArea.Zoom;
            Common.Zoom = Zoom;
            this.Invalidate();
            frm.setZoomStatus(Math.Round(CZoom.getZoom() * 100) + "%");
        }
        public void ZoomIn() { this.AdjustZoom(0.5F); }

        public void ZoomOut() { this.AdjustZoom(-0.5F); }

        public void Zoomadapt()
        {
            if (this.panel != null)
            {
                this.panel.AutoScrollPosition = new Point(0, 0);
            }
            this.AutoScroll = false;
            int w = 0;
            int h = 0;
            switch (drawArea.direct)
            {
                case 0:
                case 180:
                    w = drawArea.W;
                    h = drawArea.H;
                    break;
                case 90:
                case 270:
                    w = drawArea.H;
                    h = drawArea.W;
                    break;
            }

            this.Zoom = (float)(Convert.ToDouble(this.ClientRectangle.Height - 40) / Dpi.MToDX(h));

            float nWidthZoom = (float)(Convert.ToDouble(this.ClientRectangle.Width - 40 - propertyGrid1.Width) / Dpi.MToDX(w));
            this.Zoom = this.Zoom > nWidthZoom ? nWidthZoom : this.Zoom;

            if (Common.Zoom == 0)
            {
                this.Zoom = 3;
                Common.Zoom = this.Zoom;
            }
            else
            {
                this.Zoom = Common.Zoom;
            }

            drawArea.Zoom = float.Parse(this.Zoom.ToString());
            this.Zoom = drawArea.Zoom;

            Rectangle rect = DrawAreaRectabgle();
            this.drawArea.Left = rect.X;
            this.drawArea.Top = rect.Y;
            this.drawArea.Width = rect.Width;
            this.drawArea.Height = rect.Height;
            this.Invalidate();
            frm.setZoomStatus(Math.Round(Zoom * 100) + "%");
        }

        public void FillRoundRectangle(Graphics g, Brush brush,
    Rectangle rect, int cornerRadius)
        {
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }
        }




        internal GraphicsPath CreateRoundedRectanglePath(Rectangle rect,
            int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2,
                cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y,
                rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y,
                cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2,
                rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2,
                rect.Y + rect.Height - cornerRadius * 2,
                cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom,
                rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2,
                cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2,
                rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();

            return roundedRect;
        }
        private void Main_MouseMove(object sender, MouseEventArgs e)
        {
            frm.setstatus_Mouse(e.X + " " + e.Y);
        }


        private void Main_Scroll(object sender, ScrollEventArgs e)
        {
            this.AutoScrollPosition = ((Panel)(sender)).AutoScrollPosition;
            this.Invalidate();
        }

        private void Main_MouseWheel(object sender, MouseEventArgs e)
        {
            this.Invalidate();
        }

        internal void Main_MouseClick(object sender, MouseEventArgs e)
        {
            if ((e != null && e.X >= 0 && e.X <= 15 && e.Y >= 0 && e.Y <= 15) ||
                (e == null && sender == null))
            {

                drawArea.direct += 90;
                drawArea.direct = drawArea.direct % (360);

                int direct = drawArea.direct;
                if (this.panel != null)
                {
                    this.panel.AutoScrollPosition = new Point(0, 0);
                }
                Rectangle rect = DrawAreaRectabgle();
                this.drawArea.Left = rect.X;
                this.drawArea.Top = rect.Y;
                this.drawArea.Width = rect.Width;
                this.drawArea.Height = rect.Height;
                int m = drawArea.TheLayers.ActiveLayerIndex;
                GraphicsList gl = drawArea.TheLayers[m].Graphics;
                for (int i = 0; i < gl.Count; i++)
                {
                    drawArea.TheLayers[m].Graphics[i].DrawAreaWH = new int[2] { Dpi.MToDX(drawArea.W), Dpi.MToDX(drawArea.H) };
                    try
                    {
                        gl[i].direct = drawArea.direct;
                        if (gl[i] is DrawLine)
                        {
                            ((DrawLine)gl[i]).setLineDirect();
                        }
                        if (gl[i] is DrawZhixian)
                        {
                            ((DrawZhixian)gl[i]).setLineDirect();
                        }
                    }
                    catch
                    {

                    }
                    RectangleF rf = gl[i].Rectangle;
                    RectangleF newRf = new RectangleF();
                    float x = 0;
                    float y = rf.Left;
                    float width = rf.Height;
                    float height = rf.Width;
                    switch (direct)
                    {
                        case 90:
                        case 270:
                            x = Dpi.MToDX(drawArea.H) - rf.Height - rf.Top;
                            break;
                        case 0:
                        case 180:
                        default:
                            x = Dpi.MToDX(drawArea.W) - rf.Height - rf.Top;
                            break;
                    }
                    newRf = new RectangleF(x, y, width, height);
                    drawArea.TheLayers[m].Graphics[i].Rotation += 90;
                    drawArea.TheLayers[m].Graphics[i].Rectangle = newRf;
                }
                this.Refresh();

            }
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            drawArea.Refresh();
        }

        #region 菜单事件
        private void 标签属性设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (Labelset n = new Labelset(this, frm))
            {
                n.ShowDialog();
            }
            Zoomadapt();
        }
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            delcommand();
        }
        public void delcommand()//删除操作
        {
            CommandDelete commandDelete = new CommandDelete(drawArea.TheLayers);
            // delete selected objects
            if (drawArea.TheLayers[0].Graphics.SelectionCount > 0)
            {
                MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
                DialogResult result = MessageBox.Show("确定要删除吗?", "删除对象", buttons);
                if (result == DialogResult.OK)
                {
                    drawArea.TheLayers[0].Graphics.DeleteSelection();
                    drawArea.isEdit = true;
                    drawArea.AddCommandToHistory(commandDelete);
                }
                drawArea.Refresh();
            }
        }
        public void textformat()
        {
            CommandChangeState commandmove = new CommandChangeState(drawArea.TheLayers);
            for (int i = 0; i < drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawObject obj = drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (obj != null)
                {
                    if (obj is DrawTools.DrawText)
                    {
                        DrawTools.DrawText it = (DrawTools.DrawText)obj;
                        it.TheFont = (System.Drawing.Font)(TextFormat.font.Clone());
                        if (it.dtype == 0)
                        {
                            RectangleF rf = it.getPoints();
                            double height = (Convert.ToDouble(rf.Height) / (int)it.TheFont.Size);
                            it.setRectangle((int)((it.getPoints().Width) / height), (int)it.TheFont.Size);
                        }
                    }
                }
            }
            drawArea.Refresh();
            drawArea.AddCommandToHistory(commandmove);
            drawArea.Refresh();
        }
        public void moveslight(int direct)//移动一个像素
        {
            drawArea.TheLayers[0].Graphics.MoveSelection(direct);
            drawArea.Refresh();
        }
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cutcommand();
        }
        public void cutcommand()//剪贴操作
        {
            Clipboards.list = drawArea.TheLayers[0].Graphics.CutSelection();
            drawArea.Refresh();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copycommand();
        }
        public void copycommand()//复制操作
        {
            Clipboards.list = drawArea.TheLayers[0].Graphics.CopySelection();
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pastecommand();
        }
        public void pastecommand()//粘贴操作
        {
            Clipboards.list = drawArea.TheLayers[0].Graphics.pasteSelection(Clipboards.list);
            drawArea.Refresh();
        }
        #endregion

        #region 初始化程序,参考并属于绘图控件(DrawControl)中的一部分
        private void InitializeHelperObjects()
        {
            // setup document manager
            DocToolkit.DocManagerData data = new DocToolkit.DocManagerData();
            data.FormOwner = this;
            data.UpdateTitle = true;
            data.FileDialogFilter = "DrawTools files (*.ctm)|*.ctm|DrawTools files (*.ctl)|*.ctl|All Files (*.*)|*.*";
            data.NewDocName = "Untitled.ctm";
            data.RegistryPath = registryPath;

            docManager = new DocToolkit.DocManager(data);
            docManager.RegisterFileType("ctl", "ctlfile", "PS_PrintFile");//将自定义的类型注册到Registry中

            //模板的管理
            DocToolkit.DocManagerData moban = new DocToolkit.DocManagerData();
            moban.FormOwner = this;
            moban.UpdateTitle = true;
            moban.FileDialogFilter = "DrawTools files (*.ctm)|*.ctm|All Files (*.*)|*.*";
            moban.NewDocName = "Untitled.ctm";
            moban.RegistryPath = registryPath;
            mobanManager = new DocToolkit.DocManager(moban);
            mobanManager.RegisterFileType("ctm", "ctmfile", "PS_PrintFile");


            docManager.SaveEvent += new DocToolkit.SaveEventHandler(this.docManager_SaveEvent);
            docManager.LoadEvent += new DocToolkit.LoadEventHandler(this.docManager_LoadEvent);

            mobanManager.SaveEvent += new DocToolkit.SaveEventHandler(this.docManager_SaveEvent);
            mobanManager.LoadEvent += new DocToolkit.LoadEventHandler(this.docManager_LoadEvent);
            docManager.OpenEvent += new DocToolkit.OpenFileEventHandler((sender, e) =>
                {
                    if (e.Succeeded)
                    {
                        mruManager.Add(e.FileName);
                    }
                    else
                    {
                        mruManager.Remove(e.FileName);
                    }
                });

            docManager.DocChangedEvent += (sender, e) =>
            {
                drawArea.ClearHistory();
            };

            docManager.ClearEvent += (sender, e) =>
            {
                bool docHasGraphics = false;
                for (int x = 0; x < drawArea.TheLayers.Count; x++)
                {
                    if (drawArea.TheLayers[x].Graphics.Count > 0)
                    {
                        docHasGraphics = true;
                        break;
                    }
                }
                if (docHasGraphics)
                {
                    drawArea.TheLayers.Clear();//激活新模板
                    drawArea.ClearHistory();
                    drawArea.Refresh();
                }
            };
            docManager.NewDocument();


            mobanManager.OpenEvent += new DocToolkit.OpenFileEventHandler((sender, e) =>
            {
                if (e.Succeeded)
                {
                    mruManager.Add(e.FileName);
                }
                else
                {
                    mruManager.Remove(e.FileName);
                }
            });

            mobanManager.DocChangedEvent += (sender, e) =>
            {
                drawArea.Refresh();
                drawArea.ClearHistory();
            };

            mobanManager.ClearEvent += (sender, e) =>
            {
                bool docHasGraphics = false;
                for (int x = 0; x < drawArea.TheLayers.Count; x++)
                {
                    if (drawArea.TheLayers[x].Graphics.Count > 0)
                    {
                        docHasGraphics = true;
                        break;
                    }
                }
                if (docHasGraphics)
                {
                    drawArea.TheLayers.Clear();//激活新模板
                    drawArea.ClearHistory();
                    drawArea.Refresh();
                }
            };
            mobanManager.NewDocument();


            // setup drag drop manager
            dragDropManager = new DocToolkit.DragDropManager(this);
            dragDropManager.FileDroppedEvent += (sender, e) =>
            {
                this.OpenDocument(e.FileArray.GetValue(0).ToString());
            };

            // setup MRU manager
            mruManager = new DocToolkit.MruManager();
            mruManager.Initialize(this, frm.recentFilesToolStripMenuItem, frm.文件FToolStripMenuItem, registryPath);

            mruManager.MruOpenEvent += (sender, e) =>
            {
                OpenDocument(e.FileName);
            };
        }

        private void HandleLoadException(Exception ex, DocToolkit.SerializationEventArgs e)
        {
            MessageBox.Show(this, "打开文件操作失败，文件名：" + e.FileName +
                    "\n原因：" + ex.Message, Application.ProductName);
            e.Error = true;
        }

        private void HandleSaveException(Exception ex, DocToolkit.SerializationEventArgs e)
        {
            MessageBox.Show(this, "保存文件操作失败，文件名：" + e.FileName +
                "\n原因：" + ex.Message, Application.ProductName);
            e.Error = true;
        }

        public void OpenDocument(string file)
        {
            docManager.OpenDocument(file);
        }

        /// <summary>
        /// 标签文件只含本程序的类型和下列框架类型（数据源 DataTable 带 System.Version）；其余类型一概不反序列化
        /// </summary>
        private sealed class LabelFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            private static readonly string[] frameworkTypes = { "mscorlib System.Boolean", "mscorlib System.Int32", "mscorlib System.Single",
                "mscorlib System.Double", "mscorlib System.String", "mscorlib System.Version", "mscorlib System.Collections.ArrayList",
                "System.Data System.Data.DataTable", "System.Drawing System.Drawing.Bitmap", "System.Drawing System.Drawing.Point",
                "System.Drawing System.Drawing.PointF", "System.Drawing System.Drawing.Rectangle", "System.Drawing System.Drawing.RectangleF" };

            public override Type BindToType(string assemblyName, string typeName)
            {
                string assembly = new System.Reflection.AssemblyName(assemblyName).Name;
                string own = typeof(Main).Assembly.GetName().Name;
                if (assembly == own || Array.IndexOf(frameworkTypes, assembly + " " + typeName) >= 0
                    || assembly == "mscorlib" && typeName.StartsWith("System.Collections.Generic.List`1[[DrawTools.Layer, " + own + ",", StringComparison.Ordinal))
                {
                    return null;
                }
                throw new System.Runtime.Serialization.SerializationException("标签文件中不应有的类型：" + typeName);
            }
        }

        private void docManager_LoadEvent(object sender, DocToolkit.SerializationEventArgs e)
        {
            e.Formatter.Binder = new LabelFileBinder();
            try
            {
                if (drawArea == null)
                {
                    frm.CommandNew();
                }
                drawArea.direct = (int)e.Formatter.Deserialize(e.SerializationStream);
                drawArea.W = (int)e.Formatter.Deserialize(e.SerializationStream);//读取对应的宽度
                drawArea.H = (int)e.Formatter.Deserialize(e.SerializationStream);//读取对应的高度

                drawArea.TheLayers = (Layers)e.Formatter.Deserialize(e.SerializationStream);
                try
                {
                    ExcelPath = (string)e.Formatter.Deserialize(e.SerializationStream);
                    TableName = (string)e.Formatter.Deserialize(e.SerializationStream);
                    IsCellName = (bool)e.Formatter.Deserialize(e.SerializationStream);

                    object ShuchuanObj = e.Formatter.Deserialize(e.SerializationStream);
                    if (ShuchuanObj != null && ShuchuanObj is System.Data.DataTable)
                    {
                        Common.DataSource = (System.Data.DataTable)(ShuchuanObj);
                        if (Common.DataSource.Rows.Count > 0)
                        {
                            drawArea.Refresh();
                        }
                    }

                    drawArea.RfidString = (string)e.Formatter.Deserialize(e.SerializationStream);
                    drawArea.isRFIDLabel = (bool)e.Formatter.Deserialize(e.SerializationStream);
                    drawArea.GetRFIDTextType = (DrawArea.RFIDTextType)e.Formatter.Deserialize(e.SerializationStream);
                    if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.database)
                    {
                        drawArea.RfidDataList = (System.Collections.ArrayList)e.Formatter.Deserialize(e.SerializationStream);
                        if (Common.DataSource != null && Common.DataSource.Rows.Count > CurrentRecord)
                        {
                            string text = string.Empty;
                            foreach (string clmn in drawArea.RfidDataList)
                            {
                                if (Common.DataSource.Columns.Contains(clmn))
                                    text += Common.DataSource.Rows[CurrentRecord][clmn].ToString();
                            }
                            drawArea.RfidString = text;
                        }
                    }

                    if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.number)
                    {
                        object obj = e.Formatter.Deserialize(e.SerializationStream);
                        if (obj != null) //RFID条码当中的流水号
                            drawArea.RfidNumberList = (System.Data.DataTable)(obj);

                        object serObj = e.Formatter.Deserialize(e.SerializationStream);
                        if (serObj != null)
                            drawArea.Sequence = (DrawTools.Sequence)(serObj);

                        if (drawArea.RfidNumberList != null && drawArea.RfidNumberList.Columns.Contains("xuliehao")
                            && drawArea.RfidNumberList.Rows.Count > CurrentRecord)
                        {
                            drawArea.RfidString = drawArea.RfidNumberList.Rows[CurrentRecord]["xuliehao"].ToString();
                        }
                    }
                }
                catch
                {
                }
            }
            catch (ArgumentNullException exc)
            {
                HandleLoadException(exc, e);
                DrawTools.ClassUI.SystemLogs.RecordLogs(exc, "读取模板异常，" + exc.ToString());
            }
            catch (System.Runtime.Serialization.SerializationException exc)
            {
                HandleLoadException(exc, e);
                DrawTools.ClassUI.SystemLogs.RecordLogs(exc, "读取模板异常，" + exc.ToString());
            }
            catch (System.Security.SecurityException exc)
            {
                HandleLoadException(exc, e);
                DrawTools.ClassUI.SystemLogs.RecordLogs(exc, "读取模板异常，" + exc.ToString());
            }
            catch (Exception exc)
            {
                HandleLoadException(exc, e);
                DrawTools.ClassUI.SystemLogs.RecordLogs(exc, "读取模板异常，" + exc.ToString());
            }
        }

        private void docManager_SaveEvent(object sender, DocToolkit.SerializationEventArgs e)
        {
            try
            {
                e.Formatter.Serialize(e.SerializationStream, drawArea.direct);
                e.Formatter.Serialize(e.SerializationStream, drawArea.W);
                e.Formatter.Serialize(e.SerializationStream, drawArea.H);
                e.Formatter.Serialize(e.SerializationStream, drawArea.TheLayers);

                //保存 Excel地址和表名
                try
                {
                    e.Formatter.Serialize(e.SerializationStream, ExcelPath);
                    e.Formatter.Serialize(e.SerializationStream, TableName);
                    e.Formatter.Serialize(e.SerializationStream, IsCellName);
                    e.Formatter.Serialize(e.SerializationStream, Common.DataSource);

                    e.Formatter.Serialize(e.SerializationStream, drawArea.RfidString);
                    e.Formatter.Serialize(e.SerializationStream, drawArea.isRFIDLabel);
                    e.Formatter.Serialize(e.SerializationStream, drawArea.GetRFIDTextType);

                    if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.database)
                    {
                        e.Formatter.Serialize(e.SerializationStream, drawArea.RfidDataList);
                    }
                    if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.number)
                    {
                        e.Formatter.Serialize(e.SerializationStream, drawArea.RfidNumberList);
                        e.Formatter.Serialize(e.SerializationStream, drawArea.Sequence);
                    }
                }
                catch
                {
                }
            }
            catch (ArgumentNullException ex)
            {
                HandleSaveException(ex, e);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                HandleSaveException(ex, e);
            }
            catch (System.Security.SecurityException ex)
            {
                HandleSaveException(ex, e);
            }
            catch (Exception exc)
            {
                DrawTools.ClassUI.SystemLogs.RecordLogs(exc, "保存模板异常，" + exc.ToString());
            }
        }
        #endregion

        private void 属性ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            attributecommand();
        }

        public void attributecommand()
        {
            if (drawArea.TheLayers[0].Graphics.SelectionCount == 1)
            {
                for (int i = 0; i < drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawObject obj = drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (obj.Selected)
                    {
                        if (obj.moban == 1) break;//模板对象无法弹出设置属性
                        obj.SetAttributes();
                        break;
                    }
                }
                drawArea.Refresh();
            }
        }

        //主体功能：这里用来设置工具栏的状态
        public void MySetStateOfControls()
        {
            if (!closed)
            {
                frm.setStatus(true);
            }
        }

        private void 设格式刷设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int count = drawArea.TheLayers[0].Graphics.SelectionCount;
            if (count == 1)
            {
                for (int i = 0; i < drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawObject obj = drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (obj.Selected)
                    {
                        if (obj.moban == 1) break;
                        if (!(obj is DrawText)) break;
                        DrawText dt = (DrawText)obj;//强制转换
                        TextFormat.font = (Font)dt.TheFont.Clone();
                        break;
                    }
                }
                drawArea.Refresh();
            }
        }

        private void 位置锁定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int count = drawArea.TheLayers[0].Graphics.SelectionCount;
            if (count == 1)
            {
                for (int i = 0; i < drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawObject obj = drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (obj.Selected)
                    {
                        if (obj.moban == 1) break;
                        try
                        {
                            if (obj is DrawLine)
                            {
                                DrawLine dt = (DrawLine)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawZhixian)
                            {
                                DrawZhixian dt = (DrawZhixian)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawRectangle)
                            {
                                DrawRectangle dt = (DrawRectangle)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawImage)
                            {
                                DrawImage dt = (DrawImage)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawTools.DrawBarcode)
                            {
                                DrawTools.DrawBarcode dt = (DrawTools.DrawBarcode)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawTools.DrawQRCode)
                            {
                                DrawTools.DrawQRCode dt = (DrawTools.DrawQRCode)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawTools.DrawText)
                            {
                                DrawTools.DrawText dt = (DrawTools.DrawText)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                            else if (obj is DrawTools.DrawPDF417)
                            {
                                DrawTools.DrawPDF417 dt = (DrawTools.DrawPDF417)obj;
                                if (dt.Locked) dt.Locked = false;
                                else dt.Locked = true;
                            }
                        }
                        catch
                        {

                        }

                        break;
                    }
                }
                drawArea.Refresh();
            }
        }

        private void ShowLocked(bool locked)
        {
            if (locked)
                位置锁定ToolStripMenuItem.Text = "位置锁定(已锁定)";
            else
                位置锁定ToolStripMenuItem.Text = "位置锁定(未锁定)";
        }

        private void ctxtMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (drawArea.TheLayers[0].Graphics.SelectionCount == 1)
            {
                for (int i = 0; i < drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawObject obj = drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (obj.Selected)
                    {
                        if (obj.moban == 1) break;
                        try
                        {
                            if (obj is DrawLine)
                            {
                                DrawLine dt = (DrawLine)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawZhixian)
                            {
                                DrawZhixian dt = (DrawZhixian)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawRectangle)
                            {
                                DrawRectangle dt = (DrawRectangle)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawImage)
                            {
                                DrawImage dt = (DrawImage)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawTools.DrawBarcode)
                            {
                                DrawTools.DrawBarcode dt = (DrawTools.DrawBarcode)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawTools.DrawQRCode)
                            {
                                DrawTools.DrawQRCode dt = (DrawTools.DrawQRCode)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawTools.DrawPDF417)
                            {
                                DrawTools.DrawPDF417 dt = (DrawTools.DrawPDF417)obj;
                                ShowLocked(dt.Locked);
                            }
                            else if (obj is DrawTools.DrawText)
                            {
                                DrawTools.DrawText dt = (DrawTools.DrawText)obj;
                                ShowLocked(dt.Locked);
                            }
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
        }

        private void 底层显示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int index = drawArea.TheLayers.ActiveLayerIndex;
            drawArea.TheLayers[index].Graphics.MoveSelectionToBack();
            drawArea.Refresh();
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (drawArea.isEdit)
            {
                DialogResult dr = MessageBox.Show("是否要保存该模版?", "操作提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    closed = true;
                    frm.SetDataBase();
                    bool result;
                    if (Common.TempletType == 1)
                    {
                        result = DocManager.SaveDocument(DocToolkit.DocManager.SaveType.SaveAs);
                        if (result)
                        {
                            Common.TempletType = 0;
                        }
                    }
                    else
                    {
                        result = DocManager.SaveDocument(DocToolkit.DocManager.SaveType.Save);
                    }
                    // 未保存（另存为对话框被取消或保存失败）时不关闭，改动留在窗口中
                    if (!result)
                    {
                        closed = false;
                        Common.NoClose = true;
                        e.Cancel = true;
                    }
                }
                else if (dr == System.Windows.Forms.DialogResult.No)
                {
                    closed = true;
                    frm.SetDataBase();
                }
                else if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    Common.NoClose = true;
                    e.Cancel = true;
                }
            }
            else
            {
                frm.SetDataBase();
                closed = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.ctxtMenu = new ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripSeparator();
            this.deleteToolStripMenuItem1 = new ToolStripMenuItem();
            this.标签属性设置ToolStripMenuItem = new ToolStripMenuItem();
            this.属性ToolStripMenuItem = new ToolStripMenuItem();
            this.底层显示ToolStripMenuItem = new ToolStripMenuItem();
            this.位置锁定ToolStripMenuItem = new ToolStripMenuItem();
            this.propertyGrid1 = new PropertyGrid();
            this.ctxtMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctxtMenu
            // 
            this.ctxtMenu.Items.AddRange(new ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem6,
            this.deleteToolStripMenuItem1,
            this.标签属性设置ToolStripMenuItem,
            this.属性ToolStripMenuItem,
            this.底层显示ToolStripMenuItem,
            this.位置锁定ToolStripMenuItem});
            this.ctxtMenu.Name = "ctxtMenu";
            this.ctxtMenu.Size = new Size(169, 186);
            this.ctxtMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxtMenu_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new Size(168, 22);
            this.cutToolStripMenuItem.Text = "剪贴";
            this.cutToolStripMenuItem.Click += new EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(168, 22);
            this.copyToolStripMenuItem.Text = "复制";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new Size(168, 22);
            this.pasteToolStripMenuItem.Text = "粘贴";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(165, 6);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new Size(168, 22);
            this.deleteToolStripMenuItem1.Text = "删除";
            this.deleteToolStripMenuItem1.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // 标签属性设置ToolStripMenuItem
            // 
            this.标签属性设置ToolStripMenuItem.Name = "标签属性设置ToolStripMenuItem";
            this.标签属性设置ToolStripMenuItem.Size = new Size(168, 22);
            this.标签属性设置ToolStripMenuItem.Text = "标签属性设置";
            this.标签属性设置ToolStripMenuItem.Click += new EventHandler(this.标签属性设置ToolStripMenuItem_Click);
            // 
            // 属性ToolStripMenuItem
            // 
            this.属性ToolStripMenuItem.Name = "属性ToolStripMenuItem";
            this.属性ToolStripMenuItem.Size = new Size(168, 22);
            this.属性ToolStripMenuItem.Text = "属性";
            this.属性ToolStripMenuItem.Visible = false;
            this.属性ToolStripMenuItem.Click += new EventHandler(this.属性ToolStripMenuItem_Click);
            // 
            // 底层显示ToolStripMenuItem
            // 
            this.底层显示ToolStripMenuItem.Name = "底层显示ToolStripMenuItem";
            this.底层显示ToolStripMenuItem.Size = new Size(168, 22);
            this.底层显示ToolStripMenuItem.Text = "底层显示";
            this.底层显示ToolStripMenuItem.Click += new EventHandler(this.底层显示ToolStripMenuItem_Click);
            // 
            // 位置锁定ToolStripMenuItem
            // 
            this.位置锁定ToolStripMenuItem.Name = "位置锁定ToolStripMenuItem";
            this.位置锁定ToolStripMenuItem.Size = new Size(168, 22);
            this.位置锁定ToolStripMenuItem.Text = "位置锁定(未锁定)";
            this.位置锁定ToolStripMenuItem.Click += new EventHandler(this.位置锁定ToolStripMenuItem_Click);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = DockStyle.Right;
            this.propertyGrid1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.propertyGrid1.Location = new Point(518, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new Size(0, 257);
            this.propertyGrid1.TabIndex = 6;
            this.propertyGrid1.Visible = false;
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(114, 145, 191);
            this.ClientSize = new Size(518, 257);
            this.Controls.Add(this.propertyGrid1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.ShowInTaskbar = false;
            this.Text = "Main";
            this.FormClosing += new FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.Main_FormClosed);
            this.Load += new EventHandler(this.Main_Load);
            this.Paint += new PaintEventHandler(this.Main_Paint);
            this.MouseClick += new MouseEventHandler(this.Main_MouseClick);
            this.MouseMove += new MouseEventHandler(this.Main_MouseMove);
            this.ctxtMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
