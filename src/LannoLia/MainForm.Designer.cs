using DrawTools;

namespace LannoLia
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        public System.Windows.Forms.ToolStripMenuItem 文件FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新建NToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tool_ZoomIn;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tool_ZoomOut;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel status_Mouse;
        private System.Windows.Forms.ToolStripStatusLabel tsDataBase;
        private System.Windows.Forms.ToolStripStatusLabel UserLaber;

        private System.Windows.Forms.ToolStripButton tool_Pointer;
        private System.Windows.Forms.ToolStripButton tool_Rectangle;
        private System.Windows.Forms.ToolStripButton tool_Image;
        private System.Windows.Forms.ToolStripButton tool_Line;
        private System.Windows.Forms.ToolStripButton tool_Text;
        private System.Windows.Forms.ToolStripMenuItem 退出XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打印预览ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton opentoolStripButton;
        private System.Windows.Forms.ToolStripButton tool_barcode;
        private System.Windows.Forms.ToolStripMenuItem 编辑ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 放大ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 剪贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 标签放小ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 标签设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 数据源设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton savatoolStripButton;
        private System.Windows.Forms.ToolStripButton printtoolStripButton;
        private System.Windows.Forms.ToolStripButton QRCodetoolStripButton;
        private System.Windows.Forms.ToolStripButton toptoolStripButton;
        private System.Windows.Forms.ToolStripButton lefttoolStripButton;
        private System.Windows.Forms.ToolStripButton buttomtoolStripButton;
        private System.Windows.Forms.ToolStripButton righttoolStripButton;
        private System.Windows.Forms.ToolStripButton hmiddletoolStripButton;
        private System.Windows.Forms.ToolStripButton wmiddletoolStripButton;
        private System.Windows.Forms.ToolStripButton leftButton;
        private System.Windows.Forms.ToolStripButton topButton;
        private System.Windows.Forms.ToolStripButton rightButton;
        private System.Windows.Forms.ToolStripButton buttomButton;
        private System.Windows.Forms.ToolStripButton heightbuttom;
        private System.Windows.Forms.ToolStripButton widthButton;
        private System.Windows.Forms.ToolStripButton sizeButton;
        private System.Windows.Forms.ToolStripButton firstButton;
        private System.Windows.Forms.ToolStripButton lastButton;
        private System.Windows.Forms.ToolStripButton mfbutton;
        private System.Windows.Forms.ToolStripButton mbButton;
        private System.Windows.Forms.ToolStripButton wequidistantButton;
        private System.Windows.Forms.ToolStripButton hequidistantButton;
        private System.Windows.Forms.ToolStripMenuItem 打开OToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        public System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 保存SToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        public System.Windows.Forms.ToolStripButton next;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripComboBox fontfamily;
        private System.Windows.Forms.ToolStripComboBox size;
        private System.Windows.Forms.ToolStripButton bold;
        private System.Windows.Forms.ToolStripButton I;
        private System.Windows.Forms.ToolStripButton U;
        private System.Windows.Forms.ToolStripButton A;
        private System.Windows.Forms.ToolStripButton color;
        private System.Windows.Forms.ToolStripButton leftalgin;
        private System.Windows.Forms.ToolStripButton centeraglin;
        private System.Windows.Forms.ToolStripButton rightaglin;
        public System.Windows.Forms.ToolStripButton prev;
        private System.Windows.Forms.ToolStripMenuItem 另存为模板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打印ToolStripMenuItem;
        public DrawTools.DrawArea drawArea;
        private System.Windows.Forms.ToolStripButton pdf417;
        private System.Windows.Forms.ToolStripMenuItem 保存模板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开模板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton previewtoolStripButton;
        private System.Windows.Forms.ToolStripButton pageset;
        private System.Windows.Forms.ToolStripMenuItem 版本号10ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存路径设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 更新数据库ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除数据库ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel lblInfo;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripMenuItem 适应大小ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看数据库ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton leftrotatetoolStripButton;
        private System.Windows.Forms.ToolStripButton rightrotatetoolStripButton;
        private System.Windows.Forms.ToolStripButton syWindows;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripMenuItem 检查更新ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 在线咨询ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 模板更新ToolStripMenuItem;
        public System.Windows.Forms.ToolStripButton last;
        public System.Windows.Forms.ToolStripButton first;
        private System.Windows.Forms.ToolStripSplitButton tool_RFID;
        private System.Windows.Forms.ToolStripMenuItem tool_RFID_NewText;
        public static bool unselect = false;
        private System.Windows.Forms.ToolStripLabel lblRow;
        private System.Windows.Forms.ToolStripMenuItem tool_RFID_Delete;
        private System.Windows.Forms.ToolStripMenuItem 售后客服ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 商务客服ToolStripMenuItem;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新建NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.打印ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打印预览ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.剪贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.放大ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标签放小ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.适应大小ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标签设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.数据源设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存路径设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.更新数据库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除数据库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看数据库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.版本号10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.模板更新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.在线咨询ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查更新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.opentoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.savatoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.previewtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pageset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.leftrotatetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.rightrotatetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tool_ZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tool_ZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.first = new System.Windows.Forms.ToolStripButton();
            this.prev = new System.Windows.Forms.ToolStripButton();
            this.next = new System.Windows.Forms.ToolStripButton();
            this.last = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toptoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.lefttoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.buttomtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.righttoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.hmiddletoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.wmiddletoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.leftButton = new System.Windows.Forms.ToolStripButton();
            this.topButton = new System.Windows.Forms.ToolStripButton();
            this.rightButton = new System.Windows.Forms.ToolStripButton();
            this.buttomButton = new System.Windows.Forms.ToolStripButton();
            this.heightbuttom = new System.Windows.Forms.ToolStripButton();
            this.widthButton = new System.Windows.Forms.ToolStripButton();
            this.sizeButton = new System.Windows.Forms.ToolStripButton();
            this.firstButton = new System.Windows.Forms.ToolStripButton();
            this.lastButton = new System.Windows.Forms.ToolStripButton();
            this.mfbutton = new System.Windows.Forms.ToolStripButton();
            this.mbButton = new System.Windows.Forms.ToolStripButton();
            this.wequidistantButton = new System.Windows.Forms.ToolStripButton();
            this.hequidistantButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.UserLaber = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDataBase = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.status_Mouse = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tool_Pointer = new System.Windows.Forms.ToolStripButton();
            this.tool_Text = new System.Windows.Forms.ToolStripButton();
            this.QRCodetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tool_barcode = new System.Windows.Forms.ToolStripButton();
            this.pdf417 = new System.Windows.Forms.ToolStripButton();
            this.tool_RFID = new System.Windows.Forms.ToolStripSplitButton();
            this.tool_RFID_NewText = new System.Windows.Forms.ToolStripMenuItem();
            this.tool_RFID_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.tool_Image = new System.Windows.Forms.ToolStripButton();
            this.tool_Line = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.tool_Rectangle = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.fontfamily = new System.Windows.Forms.ToolStripComboBox();
            this.size = new System.Windows.Forms.ToolStripComboBox();
            this.bold = new System.Windows.Forms.ToolStripButton();
            this.I = new System.Windows.Forms.ToolStripButton();
            this.U = new System.Windows.Forms.ToolStripButton();
            this.A = new System.Windows.Forms.ToolStripButton();
            this.color = new System.Windows.Forms.ToolStripButton();
            this.leftalgin = new System.Windows.Forms.ToolStripButton();
            this.centeraglin = new System.Windows.Forms.ToolStripButton();
            this.rightaglin = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.syWindows = new System.Windows.Forms.ToolStripButton();
            this.lblRow = new System.Windows.Forms.ToolStripLabel();
            this.售后客服ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.商务客服ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.编辑ToolStripMenuItem,
            this.查看ToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(920, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件FToolStripMenuItem
            // 
            this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建NToolStripMenuItem,
            this.打开OToolStripMenuItem,
            this.保存SToolStripMenuItem,
            this.另存为模板ToolStripMenuItem,
            this.打开模板ToolStripMenuItem,
            this.保存模板ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator1,
            this.打印ToolStripMenuItem,
            this.打印预览ToolStripMenuItem,
            this.退出XToolStripMenuItem});
            this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
            this.文件FToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.文件FToolStripMenuItem.Text = "文件(&F)";
            // 
            // 新建NToolStripMenuItem
            // 
            this.新建NToolStripMenuItem.Name = "新建NToolStripMenuItem";
            this.新建NToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.新建NToolStripMenuItem.Text = "新建(&N)";
            this.新建NToolStripMenuItem.Click += new System.EventHandler(this.新建NToolStripMenuItem_Click);
            // 
            // 打开OToolStripMenuItem
            // 
            this.打开OToolStripMenuItem.Name = "打开OToolStripMenuItem";
            this.打开OToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.打开OToolStripMenuItem.Text = "打开(&O)";
            this.打开OToolStripMenuItem.Click += new System.EventHandler(this.打开OToolStripMenuItem_Click);
            // 
            // 保存SToolStripMenuItem
            // 
            this.保存SToolStripMenuItem.Name = "保存SToolStripMenuItem";
            this.保存SToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.保存SToolStripMenuItem.Text = "保存(&S)";
            this.保存SToolStripMenuItem.Click += new System.EventHandler(this.保存SToolStripMenuItem_Click);
            // 
            // 另存为模板ToolStripMenuItem
            // 
            this.另存为模板ToolStripMenuItem.Name = "另存为模板ToolStripMenuItem";
            this.另存为模板ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.另存为模板ToolStripMenuItem.Text = "另存为(&A)";
            this.另存为模板ToolStripMenuItem.Click += new System.EventHandler(this.另存为模板ToolStripMenuItem_Click);
            // 
            // 打开模板ToolStripMenuItem
            // 
            this.打开模板ToolStripMenuItem.Name = "打开模板ToolStripMenuItem";
            this.打开模板ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.打开模板ToolStripMenuItem.Text = "打开模板";
            this.打开模板ToolStripMenuItem.Visible = false;
            this.打开模板ToolStripMenuItem.Click += new System.EventHandler(this.打开模板ToolStripMenuItem_Click);
            // 
            // 保存模板ToolStripMenuItem
            // 
            this.保存模板ToolStripMenuItem.Name = "保存模板ToolStripMenuItem";
            this.保存模板ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.保存模板ToolStripMenuItem.Text = "保存模板";
            this.保存模板ToolStripMenuItem.Visible = false;
            this.保存模板ToolStripMenuItem.Click += new System.EventHandler(this.保存模板ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(135, 6);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.recentFilesToolStripMenuItem.Text = "最近的文件";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // 打印ToolStripMenuItem
            // 
            this.打印ToolStripMenuItem.Name = "打印ToolStripMenuItem";
            this.打印ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.打印ToolStripMenuItem.Text = "打印(&P)";
            this.打印ToolStripMenuItem.Click += new System.EventHandler(this.打印ToolStripMenuItem_Click);
            // 
            // 打印预览ToolStripMenuItem
            // 
            this.打印预览ToolStripMenuItem.Name = "打印预览ToolStripMenuItem";
            this.打印预览ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.打印预览ToolStripMenuItem.Text = "打印预览(&L)";
            this.打印预览ToolStripMenuItem.Click += new System.EventHandler(this.打印预览ToolStripMenuItem_Click);
            // 
            // 退出XToolStripMenuItem
            // 
            this.退出XToolStripMenuItem.Name = "退出XToolStripMenuItem";
            this.退出XToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.退出XToolStripMenuItem.Text = "退出(&X)";
            this.退出XToolStripMenuItem.Click += new System.EventHandler(this.退出XToolStripMenuItem_Click);
            // 
            // 编辑ToolStripMenuItem
            // 
            this.编辑ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制ToolStripMenuItem,
            this.剪贴ToolStripMenuItem,
            this.粘贴ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
            this.编辑ToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.编辑ToolStripMenuItem.Text = "编辑(&E)";
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.复制ToolStripMenuItem.Text = "复制(&C)";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 剪贴ToolStripMenuItem
            // 
            this.剪贴ToolStripMenuItem.Name = "剪贴ToolStripMenuItem";
            this.剪贴ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.剪贴ToolStripMenuItem.Text = "剪切(&X)";
            this.剪贴ToolStripMenuItem.Click += new System.EventHandler(this.剪贴ToolStripMenuItem_Click);
            // 
            // 粘贴ToolStripMenuItem
            // 
            this.粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
            this.粘贴ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.粘贴ToolStripMenuItem.Text = "粘贴(&V)";
            this.粘贴ToolStripMenuItem.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.删除ToolStripMenuItem.Text = "删除(&D)";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 查看ToolStripMenuItem
            // 
            this.查看ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.放大ToolStripMenuItem,
            this.标签放小ToolStripMenuItem,
            this.适应大小ToolStripMenuItem});
            this.查看ToolStripMenuItem.Name = "查看ToolStripMenuItem";
            this.查看ToolStripMenuItem.Size = new System.Drawing.Size(60, 21);
            this.查看ToolStripMenuItem.Text = "查看(&V)";
            // 
            // 放大ToolStripMenuItem
            // 
            this.放大ToolStripMenuItem.Name = "放大ToolStripMenuItem";
            this.放大ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.放大ToolStripMenuItem.Text = "标签放大(&8)";
            this.放大ToolStripMenuItem.Click += new System.EventHandler(this.放大ToolStripMenuItem_Click);
            // 
            // 标签放小ToolStripMenuItem
            // 
            this.标签放小ToolStripMenuItem.Name = "标签放小ToolStripMenuItem";
            this.标签放小ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.标签放小ToolStripMenuItem.Text = "标签放小(&9)";
            this.标签放小ToolStripMenuItem.Click += new System.EventHandler(this.标签放小ToolStripMenuItem_Click);
            // 
            // 适应大小ToolStripMenuItem
            // 
            this.适应大小ToolStripMenuItem.Enabled = false;
            this.适应大小ToolStripMenuItem.Name = "适应大小ToolStripMenuItem";
            this.适应大小ToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.适应大小ToolStripMenuItem.Text = "适应大小(&0)";
            this.适应大小ToolStripMenuItem.Visible = false;
            this.适应大小ToolStripMenuItem.Click += new System.EventHandler(this.适应大小ToolStripMenuItem_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.标签设置ToolStripMenuItem,
            this.数据源设置ToolStripMenuItem,
            this.保存路径设置ToolStripMenuItem,
            this.更新数据库ToolStripMenuItem,
            this.删除数据库ToolStripMenuItem,
            this.查看数据库ToolStripMenuItem});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.设置ToolStripMenuItem.Text = "设置(&S)";
            // 
            // 标签设置ToolStripMenuItem
            // 
            this.标签设置ToolStripMenuItem.Name = "标签设置ToolStripMenuItem";
            this.标签设置ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.标签设置ToolStripMenuItem.Text = "标签设置(&B)";
            this.标签设置ToolStripMenuItem.Click += new System.EventHandler(this.标签设置ToolStripMenuItem_Click);
            // 
            // 数据源设置ToolStripMenuItem
            // 
            this.数据源设置ToolStripMenuItem.Name = "数据源设置ToolStripMenuItem";
            this.数据源设置ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.数据源设置ToolStripMenuItem.Text = "数据源设置(&D)";
            this.数据源设置ToolStripMenuItem.Click += new System.EventHandler(this.数据源设置ToolStripMenuItem_Click);
            // 
            // 保存路径设置ToolStripMenuItem
            // 
            this.保存路径设置ToolStripMenuItem.Name = "保存路径设置ToolStripMenuItem";
            this.保存路径设置ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.保存路径设置ToolStripMenuItem.Text = "保存路径设置(&S)";
            this.保存路径设置ToolStripMenuItem.Click += new System.EventHandler(this.保存路径设置ToolStripMenuItem_Click);
            // 
            // 更新数据库ToolStripMenuItem
            // 
            this.更新数据库ToolStripMenuItem.Name = "更新数据库ToolStripMenuItem";
            this.更新数据库ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.更新数据库ToolStripMenuItem.Text = "更新数据库(&U)";
            this.更新数据库ToolStripMenuItem.Click += new System.EventHandler(this.更新数据库ToolStripMenuItem_Click);
            // 
            // 删除数据库ToolStripMenuItem
            // 
            this.删除数据库ToolStripMenuItem.Name = "删除数据库ToolStripMenuItem";
            this.删除数据库ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.删除数据库ToolStripMenuItem.Text = "删除数据库(&C)";
            this.删除数据库ToolStripMenuItem.Click += new System.EventHandler(this.删除数据库ToolStripMenuItem_Click);
            // 
            // 查看数据库ToolStripMenuItem
            // 
            this.查看数据库ToolStripMenuItem.Name = "查看数据库ToolStripMenuItem";
            this.查看数据库ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.查看数据库ToolStripMenuItem.Text = "查看数据库(&L)";
            this.查看数据库ToolStripMenuItem.Click += new System.EventHandler(this.查看数据库ToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.版本号10ToolStripMenuItem,
            this.模板更新ToolStripMenuItem,
            this.在线咨询ToolStripMenuItem,
            this.检查更新ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(61, 21);
            this.帮助ToolStripMenuItem.Text = "帮助(&H)";
            // 
            // 版本号10ToolStripMenuItem
            // 
            this.版本号10ToolStripMenuItem.Name = "版本号10ToolStripMenuItem";
            this.版本号10ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.版本号10ToolStripMenuItem.Text = "关于";
            this.版本号10ToolStripMenuItem.Click += new System.EventHandler(this.版本号10ToolStripMenuItem_Click);
            // 
            // 模板更新ToolStripMenuItem
            // 
            this.模板更新ToolStripMenuItem.Name = "模板更新ToolStripMenuItem";
            this.模板更新ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.模板更新ToolStripMenuItem.Text = "模板更新";
            this.模板更新ToolStripMenuItem.Click += new System.EventHandler(this.模板更新ToolStripMenuItem_Click);
            // 
            // 在线咨询ToolStripMenuItem
            // 
            this.在线咨询ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.售后客服ToolStripMenuItem,
            this.商务客服ToolStripMenuItem});
            this.在线咨询ToolStripMenuItem.Name = "在线咨询ToolStripMenuItem";
            this.在线咨询ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.在线咨询ToolStripMenuItem.Text = "在线客服";
            // 
            // 检查更新ToolStripMenuItem
            // 
            this.检查更新ToolStripMenuItem.Image = global::DrawTools.Properties.Resources.update;
            this.检查更新ToolStripMenuItem.Name = "检查更新ToolStripMenuItem";
            this.检查更新ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.检查更新ToolStripMenuItem.Text = "软件更新";
            this.检查更新ToolStripMenuItem.Click += new System.EventHandler(this.检查更新ToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.opentoolStripButton,
            this.savatoolStripButton,
            this.toolStripSeparator4,
            this.printtoolStripButton,
            this.previewtoolStripButton,
            this.pageset,
            this.toolStripSeparator5,
            this.leftrotatetoolStripButton,
            this.rightrotatetoolStripButton,
            this.tool_ZoomIn,
            this.tool_ZoomOut,
            this.toolStripSeparator6,
            this.toolStripButton2,
            this.first,
            this.prev,
            this.next,
            this.last,
            this.toolStripSeparator2,
            this.toptoolStripButton,
            this.lefttoolStripButton,
            this.buttomtoolStripButton,
            this.righttoolStripButton,
            this.hmiddletoolStripButton,
            this.wmiddletoolStripButton,
            this.leftButton,
            this.topButton,
            this.rightButton,
            this.buttomButton,
            this.heightbuttom,
            this.widthButton,
            this.sizeButton,
            this.firstButton,
            this.lastButton,
            this.mfbutton,
            this.mbButton,
            this.wequidistantButton,
            this.hequidistantButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(920, 45);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(45, 43);
            this.toolStripButton1.Text = "新建(Ctrl+N)";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // opentoolStripButton
            // 
            this.opentoolStripButton.AutoSize = false;
            this.opentoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.opentoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("opentoolStripButton.Image")));
            this.opentoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.opentoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.opentoolStripButton.Name = "opentoolStripButton";
            this.opentoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.opentoolStripButton.Text = "打开(Ctrl+O)";
            this.opentoolStripButton.Click += new System.EventHandler(this.opentoolStripButton_Click);
            // 
            // savatoolStripButton
            // 
            this.savatoolStripButton.AutoSize = false;
            this.savatoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.savatoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("savatoolStripButton.Image")));
            this.savatoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.savatoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.savatoolStripButton.Name = "savatoolStripButton";
            this.savatoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.savatoolStripButton.Text = "保存(Ctrl+S)";
            this.savatoolStripButton.Click += new System.EventHandler(this.savatoolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AutoSize = false;
            this.toolStripSeparator4.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.toolStripSeparator4.ForeColor = System.Drawing.Color.Red;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStripSeparator4.Size = new System.Drawing.Size(20, 55);
            // 
            // printtoolStripButton
            // 
            this.printtoolStripButton.AutoSize = false;
            this.printtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printtoolStripButton.Image")));
            this.printtoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.printtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printtoolStripButton.Name = "printtoolStripButton";
            this.printtoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.printtoolStripButton.Text = "快速打印(Ctrl+P)";
            this.printtoolStripButton.Click += new System.EventHandler(this.printtoolStripButton_Click);
            // 
            // previewtoolStripButton
            // 
            this.previewtoolStripButton.AutoSize = false;
            this.previewtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.previewtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("previewtoolStripButton.Image")));
            this.previewtoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.previewtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.previewtoolStripButton.Name = "previewtoolStripButton";
            this.previewtoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.previewtoolStripButton.Text = "打印预览(Ctrl+L)";
            this.previewtoolStripButton.Click += new System.EventHandler(this.previewtoolStripButton_Click);
            // 
            // pageset
            // 
            this.pageset.AutoSize = false;
            this.pageset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pageset.Image = ((System.Drawing.Image)(resources.GetObject("pageset.Image")));
            this.pageset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pageset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pageset.Name = "pageset";
            this.pageset.Size = new System.Drawing.Size(40, 40);
            this.pageset.Text = "标签设置";
            this.pageset.Visible = false;
            this.pageset.Click += new System.EventHandler(this.pageset_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.AutoSize = false;
            this.toolStripSeparator5.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(20, 55);
            // 
            // leftrotatetoolStripButton
            // 
            this.leftrotatetoolStripButton.AutoSize = false;
            this.leftrotatetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.leftrotatetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("leftrotatetoolStripButton.Image")));
            this.leftrotatetoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.leftrotatetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.leftrotatetoolStripButton.Name = "leftrotatetoolStripButton";
            this.leftrotatetoolStripButton.Size = new System.Drawing.Size(45, 40);
            this.leftrotatetoolStripButton.Text = "左旋转";
            this.leftrotatetoolStripButton.Click += new System.EventHandler(this.leftrotatetoolStripButton_Click_1);
            // 
            // rightrotatetoolStripButton
            // 
            this.rightrotatetoolStripButton.AutoSize = false;
            this.rightrotatetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rightrotatetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("rightrotatetoolStripButton.Image")));
            this.rightrotatetoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rightrotatetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rightrotatetoolStripButton.Name = "rightrotatetoolStripButton";
            this.rightrotatetoolStripButton.Size = new System.Drawing.Size(44, 42);
            this.rightrotatetoolStripButton.Text = "右旋转";
            this.rightrotatetoolStripButton.Click += new System.EventHandler(this.rightrotatetoolStripButton_Click_1);
            // 
            // tool_ZoomIn
            // 
            this.tool_ZoomIn.AutoSize = false;
            this.tool_ZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_ZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tool_ZoomIn.Image")));
            this.tool_ZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_ZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_ZoomIn.Name = "tool_ZoomIn";
            this.tool_ZoomIn.Size = new System.Drawing.Size(40, 40);
            this.tool_ZoomIn.Text = "放大(Ctrl+8)";
            this.tool_ZoomIn.Click += new System.EventHandler(this.tool_ZoomIn_Click);
            // 
            // tool_ZoomOut
            // 
            this.tool_ZoomOut.AutoSize = false;
            this.tool_ZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_ZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tool_ZoomOut.Image")));
            this.tool_ZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_ZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_ZoomOut.Name = "tool_ZoomOut";
            this.tool_ZoomOut.Size = new System.Drawing.Size(40, 40);
            this.tool_ZoomOut.Text = "缩小(Ctrl+9)";
            this.tool_ZoomOut.Click += new System.EventHandler(this.tool_ZoomOut_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.AutoSize = false;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(20, 55);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoSize = false;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(40, 40);
            this.toolStripButton2.Text = "数据库设置(Ctrl+D)";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // first
            // 
            this.first.AutoSize = false;
            this.first.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.first.Enabled = false;
            this.first.Image = ((System.Drawing.Image)(resources.GetObject("first.Image")));
            this.first.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.first.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.first.Name = "first";
            this.first.Size = new System.Drawing.Size(40, 40);
            this.first.Text = "第一条(Ctrl+↑或Home键)";
            this.first.Click += new System.EventHandler(this.first_Click);
            // 
            // prev
            // 
            this.prev.AutoSize = false;
            this.prev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.prev.Enabled = false;
            this.prev.Image = ((System.Drawing.Image)(resources.GetObject("prev.Image")));
            this.prev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.prev.ImageTransparentColor = System.Drawing.Color.LemonChiffon;
            this.prev.Name = "prev";
            this.prev.Size = new System.Drawing.Size(40, 40);
            this.prev.Text = "上一条(Ctrl+←或PageUp键)";
            this.prev.Click += new System.EventHandler(this.prev_Click);
            // 
            // next
            // 
            this.next.AutoSize = false;
            this.next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.next.Enabled = false;
            this.next.Image = ((System.Drawing.Image)(resources.GetObject("next.Image")));
            this.next.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.next.ImageTransparentColor = System.Drawing.Color.LemonChiffon;
            this.next.Name = "next";
            this.next.Size = new System.Drawing.Size(40, 40);
            this.next.Text = "下一条(Ctrl+→或PageDown键)";
            this.next.Click += new System.EventHandler(this.next_Click);
            // 
            // last
            // 
            this.last.AutoSize = false;
            this.last.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.last.Enabled = false;
            this.last.Image = ((System.Drawing.Image)(resources.GetObject("last.Image")));
            this.last.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.last.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.last.Name = "last";
            this.last.Size = new System.Drawing.Size(40, 40);
            this.last.Text = "最后一条(Ctrl+↓或End键)";
            this.last.Click += new System.EventHandler(this.last_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(20, 55);
            // 
            // toptoolStripButton
            // 
            this.toptoolStripButton.AutoSize = false;
            this.toptoolStripButton.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.toptoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toptoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("toptoolStripButton.Image")));
            this.toptoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toptoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toptoolStripButton.Name = "toptoolStripButton";
            this.toptoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.toptoolStripButton.Text = "置顶";
            this.toptoolStripButton.Click += new System.EventHandler(this.toptoolStripButton_Click);
            // 
            // lefttoolStripButton
            // 
            this.lefttoolStripButton.AutoSize = false;
            this.lefttoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lefttoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("lefttoolStripButton.Image")));
            this.lefttoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lefttoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lefttoolStripButton.Name = "lefttoolStripButton";
            this.lefttoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.lefttoolStripButton.Text = "靠左";
            this.lefttoolStripButton.Click += new System.EventHandler(this.lefttoolStripButton_Click);
            // 
            // buttomtoolStripButton
            // 
            this.buttomtoolStripButton.AutoSize = false;
            this.buttomtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttomtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("buttomtoolStripButton.Image")));
            this.buttomtoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.buttomtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttomtoolStripButton.Name = "buttomtoolStripButton";
            this.buttomtoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.buttomtoolStripButton.Text = "底部";
            this.buttomtoolStripButton.Click += new System.EventHandler(this.buttomtoolStripButton_Click);
            // 
            // righttoolStripButton
            // 
            this.righttoolStripButton.AutoSize = false;
            this.righttoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.righttoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("righttoolStripButton.Image")));
            this.righttoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.righttoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.righttoolStripButton.Name = "righttoolStripButton";
            this.righttoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.righttoolStripButton.Text = "靠右";
            this.righttoolStripButton.Click += new System.EventHandler(this.righttoolStripButton_Click);
            // 
            // hmiddletoolStripButton
            // 
            this.hmiddletoolStripButton.AutoSize = false;
            this.hmiddletoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hmiddletoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("hmiddletoolStripButton.Image")));
            this.hmiddletoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.hmiddletoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hmiddletoolStripButton.Name = "hmiddletoolStripButton";
            this.hmiddletoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.hmiddletoolStripButton.Text = "水平居中";
            this.hmiddletoolStripButton.Click += new System.EventHandler(this.hmiddletoolStripButton_Click);
            // 
            // wmiddletoolStripButton
            // 
            this.wmiddletoolStripButton.AutoSize = false;
            this.wmiddletoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wmiddletoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("wmiddletoolStripButton.Image")));
            this.wmiddletoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.wmiddletoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wmiddletoolStripButton.Name = "wmiddletoolStripButton";
            this.wmiddletoolStripButton.Size = new System.Drawing.Size(40, 40);
            this.wmiddletoolStripButton.Text = "垂直居中";
            this.wmiddletoolStripButton.Click += new System.EventHandler(this.wmiddletoolStripButton_Click);
            // 
            // leftButton
            // 
            this.leftButton.AutoSize = false;
            this.leftButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.leftButton.Image = ((System.Drawing.Image)(resources.GetObject("leftButton.Image")));
            this.leftButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.leftButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.leftButton.Name = "leftButton";
            this.leftButton.Size = new System.Drawing.Size(40, 40);
            this.leftButton.Text = "左对齐";
            this.leftButton.Click += new System.EventHandler(this.leftButton_Click);
            // 
            // topButton
            // 
            this.topButton.AutoSize = false;
            this.topButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.topButton.Image = ((System.Drawing.Image)(resources.GetObject("topButton.Image")));
            this.topButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.topButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.topButton.Name = "topButton";
            this.topButton.Size = new System.Drawing.Size(40, 40);
            this.topButton.Text = "上对齐";
            this.topButton.Click += new System.EventHandler(this.topButton_Click);
            // 
            // rightButton
            // 
            this.rightButton.AutoSize = false;
            this.rightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rightButton.Image = ((System.Drawing.Image)(resources.GetObject("rightButton.Image")));
            this.rightButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rightButton.Name = "rightButton";
            this.rightButton.Size = new System.Drawing.Size(40, 40);
            this.rightButton.Text = "右对齐";
            this.rightButton.Click += new System.EventHandler(this.rightButton_Click);
            // 
            // buttomButton
            // 
            this.buttomButton.AutoSize = false;
            this.buttomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttomButton.Image = ((System.Drawing.Image)(resources.GetObject("buttomButton.Image")));
            this.buttomButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.buttomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttomButton.Name = "buttomButton";
            this.buttomButton.Size = new System.Drawing.Size(40, 40);
            this.buttomButton.Text = "下对齐";
            this.buttomButton.Click += new System.EventHandler(this.buttomButton_Click);
            // 
            // heightbuttom
            // 
            this.heightbuttom.AutoSize = false;
            this.heightbuttom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.heightbuttom.Image = ((System.Drawing.Image)(resources.GetObject("heightbuttom.Image")));
            this.heightbuttom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.heightbuttom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.heightbuttom.Name = "heightbuttom";
            this.heightbuttom.Size = new System.Drawing.Size(40, 40);
            this.heightbuttom.Text = "等高";
            this.heightbuttom.Visible = false;
            this.heightbuttom.Click += new System.EventHandler(this.heightbuttom_Click);
            // 
            // widthButton
            // 
            this.widthButton.AutoSize = false;
            this.widthButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.widthButton.Image = ((System.Drawing.Image)(resources.GetObject("widthButton.Image")));
            this.widthButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.widthButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.widthButton.Name = "widthButton";
            this.widthButton.Size = new System.Drawing.Size(40, 40);
            this.widthButton.Text = "等宽";
            this.widthButton.Visible = false;
            this.widthButton.Click += new System.EventHandler(this.widthButton_Click);
            // 
            // sizeButton
            // 
            this.sizeButton.AutoSize = false;
            this.sizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sizeButton.Image = ((System.Drawing.Image)(resources.GetObject("sizeButton.Image")));
            this.sizeButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sizeButton.Name = "sizeButton";
            this.sizeButton.Size = new System.Drawing.Size(45, 45);
            this.sizeButton.Text = "等宽等高";
            this.sizeButton.Visible = false;
            this.sizeButton.Click += new System.EventHandler(this.sizeButton_Click);
            // 
            // firstButton
            // 
            this.firstButton.AutoSize = false;
            this.firstButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.firstButton.Image = ((System.Drawing.Image)(resources.GetObject("firstButton.Image")));
            this.firstButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.firstButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new System.Drawing.Size(40, 40);
            this.firstButton.Text = "移动到最前";
            this.firstButton.Click += new System.EventHandler(this.firstButton_Click);
            // 
            // lastButton
            // 
            this.lastButton.AutoSize = false;
            this.lastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lastButton.Image = ((System.Drawing.Image)(resources.GetObject("lastButton.Image")));
            this.lastButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lastButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lastButton.Name = "lastButton";
            this.lastButton.Size = new System.Drawing.Size(40, 40);
            this.lastButton.Text = "移动到最后";
            this.lastButton.Click += new System.EventHandler(this.lastButton_Click);
            // 
            // mfbutton
            // 
            this.mfbutton.AutoSize = false;
            this.mfbutton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mfbutton.Image = ((System.Drawing.Image)(resources.GetObject("mfbutton.Image")));
            this.mfbutton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfbutton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mfbutton.Name = "mfbutton";
            this.mfbutton.Size = new System.Drawing.Size(40, 40);
            this.mfbutton.Text = "前移一层";
            this.mfbutton.Click += new System.EventHandler(this.mfbutton_Click);
            // 
            // mbButton
            // 
            this.mbButton.AutoSize = false;
            this.mbButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mbButton.Image = ((System.Drawing.Image)(resources.GetObject("mbButton.Image")));
            this.mbButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mbButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbButton.Name = "mbButton";
            this.mbButton.Size = new System.Drawing.Size(40, 40);
            this.mbButton.Text = "后移一层";
            this.mbButton.Click += new System.EventHandler(this.mbButton_Click);
            // 
            // wequidistantButton
            // 
            this.wequidistantButton.AutoSize = false;
            this.wequidistantButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wequidistantButton.Image = ((System.Drawing.Image)(resources.GetObject("wequidistantButton.Image")));
            this.wequidistantButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.wequidistantButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wequidistantButton.Name = "wequidistantButton";
            this.wequidistantButton.Size = new System.Drawing.Size(40, 40);
            this.wequidistantButton.Text = "水平等间距";
            this.wequidistantButton.Click += new System.EventHandler(this.wequidistantButton_Click);
            // 
            // hequidistantButton
            // 
            this.hequidistantButton.AutoSize = false;
            this.hequidistantButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hequidistantButton.Image = ((System.Drawing.Image)(resources.GetObject("hequidistantButton.Image")));
            this.hequidistantButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.hequidistantButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.hequidistantButton.Name = "hequidistantButton";
            this.hequidistantButton.Size = new System.Drawing.Size(40, 40);
            this.hequidistantButton.Text = "垂直等间距";
            this.hequidistantButton.Click += new System.EventHandler(this.hequidistantButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.UserLaber,
            this.toolStripStatusLabel2,
            this.tsDataBase,
            this.lblInfo,
            this.status_Mouse});
            this.statusStrip1.Location = new System.Drawing.Point(0, 361);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(920, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // UserLaber
            // 
            this.UserLaber.Name = "UserLaber";
            this.UserLaber.Size = new System.Drawing.Size(164, 17);
            this.UserLaber.Text = "      示例科技有限公司   ";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(171, 17);
            this.toolStripStatusLabel2.Text = "      标签放大系数:100%        ";
            // 
            // tsDataBase
            // 
            this.tsDataBase.Name = "tsDataBase";
            this.tsDataBase.Size = new System.Drawing.Size(0, 17);
            // 
            // lblInfo
            // 
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(0, 17);
            // 
            // status_Mouse
            // 
            this.status_Mouse.Name = "status_Mouse";
            this.status_Mouse.Size = new System.Drawing.Size(570, 17);
            this.status_Mouse.Spring = true;
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool_Pointer,
            this.tool_Text,
            this.QRCodetoolStripButton,
            this.tool_barcode,
            this.pdf417,
            this.tool_RFID,
            this.tool_Image,
            this.tool_Line,
            this.toolStripButton6,
            this.tool_Rectangle});
            this.toolStrip2.Location = new System.Drawing.Point(0, 70);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(54, 291);
            this.toolStrip2.TabIndex = 6;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tool_Pointer
            // 
            this.tool_Pointer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_Pointer.Image = ((System.Drawing.Image)(resources.GetObject("tool_Pointer.Image")));
            this.tool_Pointer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_Pointer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_Pointer.Name = "tool_Pointer";
            this.tool_Pointer.Size = new System.Drawing.Size(52, 44);
            this.tool_Pointer.Text = "选择";
            this.tool_Pointer.Click += new System.EventHandler(this.tool_Pointer_Click);
            // 
            // tool_Text
            // 
            this.tool_Text.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_Text.Image = ((System.Drawing.Image)(resources.GetObject("tool_Text.Image")));
            this.tool_Text.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_Text.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_Text.Name = "tool_Text";
            this.tool_Text.Size = new System.Drawing.Size(52, 44);
            this.tool_Text.Text = "文本";
            this.tool_Text.Click += new System.EventHandler(this.tool_Text_Click);
            // 
            // QRCodetoolStripButton
            // 
            this.QRCodetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.QRCodetoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("QRCodetoolStripButton.Image")));
            this.QRCodetoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.QRCodetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.QRCodetoolStripButton.Name = "QRCodetoolStripButton";
            this.QRCodetoolStripButton.Size = new System.Drawing.Size(52, 44);
            this.QRCodetoolStripButton.Text = "二维码";
            this.QRCodetoolStripButton.Click += new System.EventHandler(this.QRCodetoolStripButton_Click);
            // 
            // tool_barcode
            // 
            this.tool_barcode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_barcode.Image = ((System.Drawing.Image)(resources.GetObject("tool_barcode.Image")));
            this.tool_barcode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_barcode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_barcode.Name = "tool_barcode";
            this.tool_barcode.Size = new System.Drawing.Size(52, 44);
            this.tool_barcode.Text = "一维码";
            this.tool_barcode.ToolTipText = "一维码";
            this.tool_barcode.Click += new System.EventHandler(this.barcodetoolStripButton_Click);
            // 
            // pdf417
            // 
            this.pdf417.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pdf417.Image = ((System.Drawing.Image)(resources.GetObject("pdf417.Image")));
            this.pdf417.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pdf417.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pdf417.Name = "pdf417";
            this.pdf417.Size = new System.Drawing.Size(52, 44);
            this.pdf417.Text = "PDF417";
            this.pdf417.Visible = false;
            this.pdf417.Click += new System.EventHandler(this.pdf417_Click);
            // 
            // tool_RFID
            // 
            this.tool_RFID.AutoSize = false;
            this.tool_RFID.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_RFID.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool_RFID_NewText,
            this.tool_RFID_Delete});
            this.tool_RFID.Image = global::DrawTools.Properties.Resources.tool_RFID;
            this.tool_RFID.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_RFID.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_RFID.Name = "tool_RFID";
            this.tool_RFID.Size = new System.Drawing.Size(52, 44);
            this.tool_RFID.Text = "RFID";
            this.tool_RFID.ButtonClick += new System.EventHandler(this.tool_RFID_Click);
            // 
            // tool_RFID_NewText
            // 
            this.tool_RFID_NewText.Image = global::DrawTools.Properties.Resources.tool_RFID;
            this.tool_RFID_NewText.Name = "tool_RFID_NewText";
            this.tool_RFID_NewText.Size = new System.Drawing.Size(211, 22);
            this.tool_RFID_NewText.Text = "创建RFID标签并生成文本";
            this.tool_RFID_NewText.Click += new System.EventHandler(this.tool_RFID_NewText_Click);
            // 
            // tool_RFID_Delete
            // 
            this.tool_RFID_Delete.Name = "tool_RFID_Delete";
            this.tool_RFID_Delete.Size = new System.Drawing.Size(211, 22);
            this.tool_RFID_Delete.Text = "删除RFID标签";
            this.tool_RFID_Delete.Click += new System.EventHandler(this.tool_RFID_Delete_Click);
            // 
            // tool_Image
            // 
            this.tool_Image.AutoSize = false;
            this.tool_Image.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_Image.Image = ((System.Drawing.Image)(resources.GetObject("tool_Image.Image")));
            this.tool_Image.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_Image.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_Image.Name = "tool_Image";
            this.tool_Image.Size = new System.Drawing.Size(52, 44);
            this.tool_Image.Text = "图像";
            this.tool_Image.Click += new System.EventHandler(this.tool_Image_Click);
            // 
            // tool_Line
            // 
            this.tool_Line.AutoSize = false;
            this.tool_Line.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_Line.Image = ((System.Drawing.Image)(resources.GetObject("tool_Line.Image")));
            this.tool_Line.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_Line.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_Line.Name = "tool_Line";
            this.tool_Line.Size = new System.Drawing.Size(52, 44);
            this.tool_Line.Text = "斜线";
            this.tool_Line.Click += new System.EventHandler(this.tool_Line_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.AutoSize = false;
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(52, 44);
            this.toolStripButton6.Text = "直线";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // tool_Rectangle
            // 
            this.tool_Rectangle.AutoSize = false;
            this.tool_Rectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tool_Rectangle.Image = ((System.Drawing.Image)(resources.GetObject("tool_Rectangle.Image")));
            this.tool_Rectangle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tool_Rectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool_Rectangle.Name = "tool_Rectangle";
            this.tool_Rectangle.Size = new System.Drawing.Size(52, 44);
            this.tool_Rectangle.Text = "矩形/椭圆";
            this.tool_Rectangle.Click += new System.EventHandler(this.tool_Rectangle_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.AutoSize = false;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontfamily,
            this.size,
            this.bold,
            this.I,
            this.U,
            this.A,
            this.color,
            this.leftalgin,
            this.centeraglin,
            this.rightaglin,
            this.toolStripSeparator3,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripButton5,
            this.syWindows,
            this.lblRow});
            this.toolStrip3.Location = new System.Drawing.Point(54, 70);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(866, 45);
            this.toolStrip3.TabIndex = 8;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // fontfamily
            // 
            this.fontfamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontfamily.Name = "fontfamily";
            this.fontfamily.Size = new System.Drawing.Size(121, 45);
            this.fontfamily.DropDownClosed += new System.EventHandler(this.fontfamily_Text);
            // 
            // size
            // 
            this.size.Name = "size";
            this.size.Size = new System.Drawing.Size(121, 45);
            this.size.SelectedIndexChanged += new System.EventHandler(this.fontfamily_Size);
            this.size.TextUpdate += new System.EventHandler(this.fontfamily_Size);
            // 
            // bold
            // 
            this.bold.AutoSize = false;
            this.bold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bold.Image = ((System.Drawing.Image)(resources.GetObject("bold.Image")));
            this.bold.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.bold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bold.Name = "bold";
            this.bold.Size = new System.Drawing.Size(40, 40);
            this.bold.Text = "粗体";
            this.bold.Click += new System.EventHandler(this.bold_Click);
            // 
            // I
            // 
            this.I.AutoSize = false;
            this.I.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.I.Image = ((System.Drawing.Image)(resources.GetObject("I.Image")));
            this.I.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.I.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.I.Name = "I";
            this.I.Size = new System.Drawing.Size(40, 40);
            this.I.Text = "倾斜";
            this.I.Click += new System.EventHandler(this.I_Click);
            // 
            // U
            // 
            this.U.AutoSize = false;
            this.U.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.U.Image = ((System.Drawing.Image)(resources.GetObject("U.Image")));
            this.U.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.U.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.U.Name = "U";
            this.U.Size = new System.Drawing.Size(40, 40);
            this.U.Text = "下划线";
            this.U.Click += new System.EventHandler(this.U_Click);
            // 
            // A
            // 
            this.A.AutoSize = false;
            this.A.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.A.Image = ((System.Drawing.Image)(resources.GetObject("A.Image")));
            this.A.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.A.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.A.Name = "A";
            this.A.Size = new System.Drawing.Size(44, 40);
            this.A.Text = "黑底白字";
            this.A.Visible = false;
            this.A.Click += new System.EventHandler(this.A_Click);
            // 
            // color
            // 
            this.color.AutoSize = false;
            this.color.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.color.Image = ((System.Drawing.Image)(resources.GetObject("color.Image")));
            this.color.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.color.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.color.Name = "color";
            this.color.Size = new System.Drawing.Size(40, 40);
            this.color.Text = "颜色";
            this.color.Click += new System.EventHandler(this.color_Click);
            // 
            // leftalgin
            // 
            this.leftalgin.AutoSize = false;
            this.leftalgin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.leftalgin.Image = ((System.Drawing.Image)(resources.GetObject("leftalgin.Image")));
            this.leftalgin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.leftalgin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.leftalgin.Name = "leftalgin";
            this.leftalgin.Size = new System.Drawing.Size(40, 40);
            this.leftalgin.Text = "左对齐";
            this.leftalgin.Click += new System.EventHandler(this.leftalgin_Click);
            // 
            // centeraglin
            // 
            this.centeraglin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.centeraglin.Image = ((System.Drawing.Image)(resources.GetObject("centeraglin.Image")));
            this.centeraglin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.centeraglin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.centeraglin.Name = "centeraglin";
            this.centeraglin.Size = new System.Drawing.Size(34, 42);
            this.centeraglin.Text = "居中对齐";
            this.centeraglin.Click += new System.EventHandler(this.centeraglin_Click);
            // 
            // rightaglin
            // 
            this.rightaglin.AutoSize = false;
            this.rightaglin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rightaglin.Image = ((System.Drawing.Image)(resources.GetObject("rightaglin.Image")));
            this.rightaglin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rightaglin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rightaglin.Name = "rightaglin";
            this.rightaglin.Size = new System.Drawing.Size(40, 40);
            this.rightaglin.Text = "右对齐";
            this.rightaglin.Click += new System.EventHandler(this.rightaglin_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AutoSize = false;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(10, 28);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoSize = false;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(45, 43);
            this.toolStripButton3.Text = "撤销(Ctrl+Z)";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click_3);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.AutoSize = false;
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(45, 43);
            this.toolStripButton4.Text = "恢复(Ctrl+Y)";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click_2);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.AutoSize = false;
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Enabled = false;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(42, 42);
            this.toolStripButton5.Text = "删除对象";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click_1);
            // 
            // syWindows
            // 
            this.syWindows.AutoSize = false;
            this.syWindows.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.syWindows.Enabled = false;
            this.syWindows.Image = ((System.Drawing.Image)(resources.GetObject("syWindows.Image")));
            this.syWindows.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.syWindows.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.syWindows.Name = "syWindows";
            this.syWindows.Size = new System.Drawing.Size(42, 42);
            this.syWindows.Text = "适应窗口";
            this.syWindows.Visible = false;
            this.syWindows.Click += new System.EventHandler(this.syWindows_Click);
            // 
            // lblRow
            // 
            this.lblRow.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRow.Margin = new System.Windows.Forms.Padding(100, 0, 0, 0);
            this.lblRow.Name = "lblRow";
            this.lblRow.Size = new System.Drawing.Size(0, 45);
            // 
            // 售后客服ToolStripMenuItem
            // 
            this.售后客服ToolStripMenuItem.Name = "售后客服ToolStripMenuItem";
            this.售后客服ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.售后客服ToolStripMenuItem.Text = "售后客服";
            this.售后客服ToolStripMenuItem.Click += new System.EventHandler(this.售后客服ToolStripMenuItem_Click);
            // 
            // 商务客服ToolStripMenuItem
            // 
            this.商务客服ToolStripMenuItem.Name = "商务客服ToolStripMenuItem";
            this.商务客服ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.商务客服ToolStripMenuItem.Text = "商务客服";
            this.商务客服ToolStripMenuItem.Click += new System.EventHandler(this.商务客服ToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(920, 383);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(100, 0);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "示例科技标签编辑软件";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_Close);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
