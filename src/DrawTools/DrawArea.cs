/*
 * A WinForms control that paints one label document and routes its input. OnPaint maps label
 * coordinates to the control with a pan offset and zoom, fills the label area and draws each
 * visible layer; BackTrackMouse inverts that mapping for hit tests and the status bar. Left-button
 * mouse events go to the tool chosen by ActiveTool. Keyboard shortcuts and nudges call back into
 * the owning Main, and edits are wrapped in Command objects kept through UndoManager. It also
 * works out the RFID text for a given data record. Initialize must run before any mouse tool acts.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 一个文档窗口的标签画布：在 (PanX, PanY) 处按 Zoom 画 W×H 毫米的白色标签及各可见图层；左键交给当前工具，
    /// 右键弹出 Main.ctxtMenu，双击打开对象属性；撤销记录（存在 Layers 上）与标签的 RFID 内容
    /// </summary>
    public class DrawArea : UserControl
    {
        /// <summary>
        /// The order must match the tools array built in Initialize, because CurrentTool indexes
        /// that array by (int)ActiveTool.
        /// </summary>
        public enum DrawToolType { Pointer, Line, Zhixian, Rectangle, Image, Text, BarCode, QRCode, PDF417, RFID }

        /// <summary>
        /// 随文件保存：database = 0、number = 1 不能改；common 为固定文本 RfidString
        /// </summary>
        public enum RFIDTextType { database, number, common }

        private Main owner;
        /// <summary>
        /// Rotation in degrees; 90 and 270 swap the painted label's width and height.
        /// </summary>
        public int direct;
        /// <summary>
        /// Set whenever this control records an undoable edit, undoes or redoes.
        /// </summary>
        public bool isEdit;
        /// <summary>
        /// GetRFIDString returns anything only when this is true.
        /// </summary>
        public bool isRFIDLabel;
        private Layers layers = new Layers();
        private Tool[] tools;
        private string rfidString = "";
        private ArrayList rfidDataList = new ArrayList();
        /// <summary>
        /// Starts at 1 so a fresh control paints at natural size.
        /// </summary>
        private float zoom = 1;
        private int panX;
        private int panY;

        public DrawArea(Main owner)
        {
            this.owner = owner;
            // owner may be null; the control then skips every callback into Main.
            if (owner != null)
            {
                BackColor = owner.BackColor;
            }
            // Double buffering avoids flicker on the frequent Invalidate calls. ResizeRedraw
            // repaints the whole control on resize.
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Main Owner { get { return owner; } set { owner = value; } }
        public Layers TheLayers
        {
            get { return layers; }
            set
            {
                // Null becomes an empty Layers. The document's isDDF and ddfJX are pushed into
                // Common, so code reading Common sees the loaded document's values.
                layers = value ?? new Layers();
                Common.isDDF = layers.layer.isDDF;
                Common.ddfJX = layers.layer.ddfJX;
                Invalidate();
            }
        }
        public Layers _layers { get { return layers; } }
        public int W { get; set; } = 60;
        public int H { get; set; } = 40;
        // Main 改缩放/位置后只重画自己（不含子控件），所以画布在这些值改变时自己重画
        public float Zoom { get { return zoom; } set { zoom = value; Invalidate(); } }
        public float Rotation { get; set; }
        public int PanX { get { return panX; } set { panX = value; Invalidate(); } }
        public int PanY { get { return panY; } set { panY = value; Invalidate(); } }
        public bool DrawFilled { get; set; }
        public DrawToolType ActiveTool { get; set; }

        /// <summary>
        /// 选择工具拉出的选框（标签坐标），空则不画
        /// </summary>
        internal RectangleF NetRectangle { get; set; }

        public RFIDTextType GetRFIDTextType { get; set; } = RFIDTextType.common;
        /// <summary>
        /// Null is stored as an empty string, and a null list as an empty list, so readers never
        /// see null.
        /// </summary>
        public string RfidString { get { return rfidString; } set { rfidString = value ?? ""; } }
        public ArrayList RfidDataList { get { return rfidDataList; } set { rfidDataList = value ?? new ArrayList(); } }
        public DataTable RfidNumberList { get; set; }
        public Sequence Sequence { get; set; }
        public FormRFID RfidForm { get; set; }

        public void Initialize(Main owner, DocToolkit.DocManager docManager)
        {
            this.owner = owner;
            // Going through TheLayers also resets Common.isDDF and ddfJX.
            TheLayers = new Layers();
            // The order must match DrawToolType.
            tools = new Tool[] { new ToolPointer(), new ToolLine(), new ToolZhixian(), new ToolRectangle(), new ToolImage(),
                new ToolText(), new ToolBarcode(), new ToolQRCode(), new ToolPDF417(), new ToolRFID() };
            ActiveTool = DrawToolType.Pointer;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Common keeps the size of whichever canvas painted last, so with several windows open
            // it follows the most recent paint.
            Common.LableWidth = W;
            Common.LableHeight = H;
            Graphics g = e.Graphics;
            GraphicsState state = g.Save();
            // Translate, then scale: label point (x, y) lands at (PanX + x*Zoom, PanY + y*Zoom).
            // With Zoom 2 and pan (10, 20), the point (5, 5) lands at (20, 30).
            g.TranslateTransform(PanX, PanY);
            g.ScaleTransform(Zoom, Zoom);
            bool turned = direct == 90 || direct == 270;
            // The label area is painted white. W and H are converted by Dpi.MToDX and swapped when
            // the label is turned.
            g.FillRectangle(Brushes.White, 0, 0, Dpi.MToDX(turned ? H : W), Dpi.MToDX(turned ? W : H));
            // Layers are drawn in index order, so higher layers paint over lower ones.
            for (int i = 0; i < TheLayers.Count; i++)
            {
                if (TheLayers[i].IsVisible)
                {
                    GraphicsList list = TheLayers[i].Graphics;
                    // Preview drawing: data-bound fields use the owner's current record, or record
                    // 0 when there is no owner.
                    list.Printing = false;
                    list.CurrentRecord = owner != null ? owner.CurrentRecord : 0;
                    list.Draw(g);
                }
            }
            RectangleF net = NetRectangle;
            // Drawn when either side is positive, so a flat box still shows while dragging.
            if (net.Width > 0 || net.Height > 0)
            {
                // A pen width of 1/Zoom keeps the dashed box about one device pixel wide at any
                // zoom.
                using (Pen pen = new Pen(Color.Gray, 1 / Zoom) { DashStyle = DashStyle.Dash })
                {
                    g.DrawRectangle(pen, net.X, net.Y, net.Width, net.Height);
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// 控件像素 → 标签坐标（OnPaint 变换的逆）
        /// </summary>
        public Point BackTrackMouse(Point p)
        {
            // A zoom of 0 or less is treated as 1, so there is no division by zero. With Zoom 2
            // and pan (10, 20), pixel (20, 30) maps to ((20-10)/2, (30-20)/2) = (5, 5), rounded to
            // whole units.
            float zoom = Zoom > 0 ? Zoom : 1;
            return new Point((int)Math.Round((p.X - PanX) / zoom), (int)Math.Round((p.Y - PanY) / zoom));
        }

        private Tool CurrentTool
        {
            // Null until Initialize, so mouse tools do nothing before then.
            get { return tools == null ? null : tools[(int)ActiveTool]; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Takes focus so that keyboard shortcuts and arrow nudges reach this control after a
            // click.
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                CurrentTool?.OnMouseDown(this, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                GraphicsList list = TheLayers[TheLayers.ActiveLayerIndex].Graphics;
                // Right-clicking selects the object under the cursor only if it is not already
                // selected, so right-clicking inside a multi-selection keeps the selection.
                // Refresh paints the new selection before the menu opens.
                DrawObject o = ToolPointer.ObjectAt(list, BackTrackMouse(e.Location));
                if (o != null && !o.Selected)
                {
                    list.UnselectAll();
                    o.Selected = true;
                    Refresh();
                }
                if (owner != null)
                {
                    owner.ctxtMenu.Show(this, e.Location);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves with no button pressed reach the tool as well, not only drags.
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.None)
            {
                CurrentTool?.OnMouseMove(this, e);
            }
            if (owner != null && owner.frm != null && owner.frm.ActiveMdiChild != null)
            {
                Point p = BackTrackMouse(e.Location);
                // The status text is the label position converted by Dpi.DToMX/DToMY and rounded
                // to one decimal.
                owner.frm.setstatus_Mouse(Math.Round(Dpi.DToMX(p.X), 1) + " " + Math.Round(Dpi.DToMY(p.Y), 1));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                CurrentTool?.OnMouseUp(this, e);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Checks the selection of layer 0, not the active layer. The state is recorded around
            // the attribute dialog whether or not the dialog changed anything.
            if (e.Button == MouseButtons.Left && owner != null && TheLayers[0].Graphics.SelectionCount == 1)
            {
                CommandChangeState command = new CommandChangeState(TheLayers);
                owner.attributecommand();
                command.NewState(TheLayers);
                AddCommandToHistory(command);
                isEdit = true;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys would otherwise move focus between controls and never reach OnKeyDown.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// 方向键微移选中对象，Delete 删除；Ctrl+Z/Y 撤销/恢复、Ctrl+8/9 放大/缩小（工具提示所写的快捷键）。
        /// Ctrl+方向键留给 MainForm 翻记录
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (owner == null)
            {
                return;
            }
            // Every Ctrl combination returns here, so Ctrl+arrow never nudges and is left to the
            // main form.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.Z: Undo(); break;
                    case Keys.Y: Redo(); break;
                    // D8 and D9 are the top-row digit keys, not the numeric keypad.
                    case Keys.D8: owner.ZoomIn(); break;
                    case Keys.D9: owner.ZoomOut(); break;
                }
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Delete: owner.delcommand(); break;
                case Keys.Up: Nudge(Main.DrawDirection.UP); break;
                case Keys.Right: Nudge(Main.DrawDirection.RIGHT); break;
                case Keys.Down: Nudge(Main.DrawDirection.DOWN); break;
                case Keys.Left: Nudge(Main.DrawDirection.LEFT); break;
            }
        }

        private void Nudge(Main.DrawDirection direction)
        {
            // No selection means no command, so the history never gets an empty entry.
            if (TheLayers[TheLayers.ActiveLayerIndex].Graphics.SelectionCount == 0)
            {
                return;
            }
            // Snapshots are taken around moveslight so each arrow press becomes one undo step.
            CommandChangeState command = new CommandChangeState(TheLayers);
            owner.moveslight((int)direction);
            command.NewState(TheLayers);
            AddCommandToHistory(command);
            isEdit = true;
        }

        public void AddCommandToHistory(Command command)
        {
            // A fresh UndoManager per call is enough because the history lives in the Layers
            // object. Replacing TheLayers therefore switches to that object's history.
            new UndoManager(TheLayers).AddCommandToHistory(command);
        }

        public void ClearHistory()
        {
            new UndoManager(TheLayers).ClearHistory();
        }

        public bool CanUndo
        {
            get { return new UndoManager(TheLayers).CanUndo; }
        }

        public bool CanRedo
        {
            get { return new UndoManager(TheLayers).CanRedo; }
        }

        public void Undo()
        {
            // Refresh repaints at once rather than waiting for the next paint message.
            if (CanUndo)
            {
                new UndoManager(TheLayers).Undo();
                isEdit = true;
                Refresh();
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                new UndoManager(TheLayers).Redo();
                isEdit = true;
                Refresh();
            }
        }

        /// <summary>
        /// 按记录更新 RfidString，同打开文件时（数据列取该行各列值相连，流水号取 xuliehao；无该行则不变）
        /// </summary>
        public void DoRefreshRFID(int record)
        {
            string text = RecordRFID(record);
            // A null result keeps the current RfidString. An empty string from a matched database
            // row does replace it.
            if (text != null)
            {
                RfidString = text;
            }
        }

        /// <summary>
        /// 第 record 条要写入标签的 RFID 内容；非 RFID 标签或该记录无数据时为空
        /// </summary>
        public string GetRFIDString(int record)
        {
            if (!isRFIDLabel)
            {
                return "";
            }
            // Record data wins, and only the common type falls back to the fixed RfidString. For
            // example, the number type with 3 serial rows and record 5 gives "", while the common
            // type always returns RfidString.
            return RecordRFID(record) ?? (GetRFIDTextType == RFIDTextType.common ? RfidString : "");
        }

        private string RecordRFID(int record)
        {
            // A negative record never has data.
            if (record < 0)
            {
                return null;
            }
            // Joins, in RfidDataList order, the row's values for those listed columns that exist,
            // skipping missing ones. Columns A and B holding 12 and ab give "12ab". If no listed
            // column exists, the result is "", not null.
            if (GetRFIDTextType == RFIDTextType.database && Common.DataSource != null && Common.DataSource.Rows.Count > record)
            {
                string text = string.Empty;
                foreach (string column in RfidDataList)
                {
                    if (Common.DataSource.Columns.Contains(column))
                    {
                        text += Common.DataSource.Rows[record][column].ToString();
                    }
                }
                return text;
            }
            // Requires the xuliehao column and at least record + 1 rows; otherwise there is no
            // value.
            if (GetRFIDTextType == RFIDTextType.number && RfidNumberList != null && RfidNumberList.Columns.Contains("xuliehao")
                && RfidNumberList.Rows.Count > record)
            {
                return RfidNumberList.Rows[record]["xuliehao"].ToString();
            }
            // The common type always ends here, since it never reads per-record data.
            return null;
        }
    }
}
