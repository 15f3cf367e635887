/*
 * Holds the shared state of a drawable object and the behaviour every shape inherits: stroke and
 * fill appearance, geometry (bounding rectangle, center, rotation, z-order), and flags for
 * selection, deletion, locking and printing, plus data-binding fields such as file path, table
 * name, data table and sequence. Selection drawing flows from getPoints, which derived classes
 * override, through RotateXY and GetHandle to DrawTracker, which outlines corner handles 1, 3, 5
 * and 7 and circles each handle up to HandleCount. SaveToStream and LoadFromStream write and read
 * a fixed set of fields in a SerializationInfo under keys built from a prefix, an order number and
 * an object index, so both calls must use the same pair of numbers. CompareTo orders objects by
 * ZOrder, and derived classes supply Clone, using FillDrawObjectFields to copy the common fields.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Diagnostics;

namespace DrawTools
{
	/// <summary>
	/// 自定义图像基类
	/// </summary>
	[Serializable]
    public abstract class DrawObject : IComparable
	{
        /// <summary>
        /// Key prefixes for SaveToStream and LoadFromStream; each is formatted as
        /// prefix{order}-{index}, so Color with order 2 and index 5 becomes the key Color2-5, and
        /// renaming a prefix means files saved with the old key no longer load that value.
        /// </summary>
        private const string entryColor = "Color";
        private const string entryPenWidth = "PenWidth";
        private const string entryPen = "DrawPen";
        private const string entryBrush = "DrawBrush";
        private const string entryFillColor = "FillColor";
        private const string entryFilled = "Filled";
        private const string entryZOrder = "ZOrder";
        private const string entryRotation = "Rotation";
        private const string entryMoban = "moban";
        private const string entryTipText = "TipText";
        private const string entryFilePath = "FilePath";
        private const string entryTableName = "TableName";
        private const string entryIsHead = "IsHead";
        private const string entryDDF = "ISDDF";
        private const string entryJX = "DDFJX";
        private const string entrySP = "SP";
        private const string entryDirect = "Direct";
        private const string entryTextType = "TextType";
        private const string entrySequence = "Sequence";
        private const string entryCount = "ObjectCount";
        private const string entryType = "ObjectType";
        /// <summary>
        /// true-斜体
        /// </summary>
        public bool ISvertical = false;
        /// <summary>
        /// Saved and loaded under the Direct key; this class reads it nowhere else.
        /// </summary>
        public int direct = 0;

        /// <summary>
        /// 输出文字
        /// </summary>
        public Size size = new Size(0, 0);
        public string oldText = "";
		/// <summary>
		/// 标识对象是否已删除
		/// </summary>
		public bool del = false;

        /// <summary>
        /// Besides being the stroke width, this value sets the size of each handle square in
        /// GetHandleRectangle and of each connection circle in GetConnectionEllipse.
        /// </summary>
        private float penWidth = 1.5f;
		
		/// <summary>
		///  标识对象是否被选中
		/// </summary>
		bool selected;
		
		/// <summary>
		/// 参数确定对象的外观，它包括围成对象实线的颜色
		/// </summary>
		Color color;
		
		/// <summary>
		/// 参数确定对象的外观，它包括填充对象的颜色
		/// </summary>
		Color fillColor;
		
		/// <summary>
		/// 标识对象是否已被填充
		/// </summary>
		bool filled;

        public bool trans = true;
		
		/// <summary>
		/// The Pen and Brush themselves are never written by SaveToStream; LoadFromStream rebuilds
		/// them from PenType and BrushType.
		/// </summary>
		Pen drawpen;
		Brush drawBrush;
		DrawingPens.PenType _penType;
		FillBrushes.BrushType _brushType;

		/// <summary>
		/// Kept separate from PenWidth and not written by SaveToStream.
		/// </summary>
		public float XianWidth
		{
			get { return xianWidth; }
			set { xianWidth = value; }
		}
        float xianWidth = 1;
		/// <summary>
		/// 设置或获取线条颜色
		/// </summary>
		public Color Color
		{
			get{return color;}
			set{color=value;}
		}
		
		/// <summary>
		/// 设置或获取线条宽度
		/// </summary>
		public float PenWidth
		{
			get
			{
				return penWidth;
			}
			set
			{
				penWidth=value;
			}
		}
		/// <summary>
		/// 设置或获取笔刷类型
		/// </summary>
		public FillBrushes.BrushType BrushType
		{
			get{return _brushType;}
			set{_brushType=value;}
		}
		
		/// <summary>
		/// 设置或获取笔刷
		/// </summary>
		public Brush DrawBrush
		{
			get{return drawBrush;}
			set{drawBrush=value;}
		}
		/// <summary>
		/// 设置或获取画笔类型
		/// </summary>
		public DrawingPens.PenType PenType
		{
			get{return _penType;}
			set{_penType=value;}
		}
		/// <summary>
		/// 设置或获取笔宽
		/// </summary>
		public Pen DrawPen
		{
			get{return drawpen;}
			set{drawpen=value;}
		}

        /// <summary>
        /// Defaults to TextType.common and is serialized with an explicit TextType type argument.
        /// </summary>
        public DrawObject.TextType GetTextType
        {
            get { return getTextType; }
            set { getTextType = value; }
        }
        DrawObject.TextType getTextType=DrawObject.TextType.common;

        public int CurrentRecord
        {
            get { return currentRecord; }
            set { currentRecord = value; }
        }
        int currentRecord;

        public bool Locked
        {
            get { return locked; }
            set { locked = value; }
        }

        #region 序列号
        public bool Isprint
        {
            get { return isprint; }
            set { isprint = value; }
        }
        /// <summary>
        /// Printing is on by default and is saved under the print key; Locked is saved under the
        /// lock key.
        /// </summary>
        bool isprint = true;
        bool locked = false;

        public bool Printing { get => printing; set => printing = value; }

        /// <summary>
        /// These sequence settings and the arrays below are not written by SaveToStream; only the
        /// seq object is.
        /// </summary>
        public int SequenceHex
        {
            get { return sequenceHex; }
            set { sequenceHex = value; }
        }
        public int SequenceStep
        {
            get { return sequenceStep; }
            set { sequenceStep = value; }
        }
        public int SequenceIncremental
        {
            get { return sequenceIncremental; }
            set { sequenceIncremental = value; }
        }
        public int SequenceCharCount
        {
            get { return sequenceCharCount; }
            set { sequenceCharCount = value; }
        }

        bool printing = false;
        private int sequenceHex;
        private int sequenceStep;
        public int[] sequenceCurrent;
        public int[] sequencefirst;
        private int sequenceIncremental = 0;
        private int sequenceCharCount = 0;
        #endregion
        /// <summary>
        /// Not serialized; a new empty list is created for each instance.
        /// </summary>
        private ArrayList valueColumnList = new ArrayList();
        public ArrayList ValueColumnList
        {
            get { return valueColumnList; }
            set { valueColumnList = value; }
        }
        /// <summary>
        /// Each instance starts with its own empty DataTable, and SaveToStream does not store it.
        /// </summary>
        public DataTable DataSource = new DataTable();
        /// <summary>
        /// Saved whole under the Sequence key and replaced by the deserialized instance on load.
        /// </summary>
        public Sequence seq = new Sequence();


        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        string filePath = "";
        public bool IsHead
        {
            get { return isHead; }
            set { isHead = value; }
        }
        bool isHead = true;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
        string tableName = "";
		/// <summary>
		/// 设置或获取绘制对象中心点
		/// </summary>
		public Point Center
		{
			get{return _center;}
			set{_center=value;}
		}
        /// <summary>
        /// The setter folds the value by a single 360-degree step: 370 becomes 10 and -30 becomes
        /// 330, but 730 is stored as 370 and -400 as -40.
        /// </summary>
        public int Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                if (value >= 360)
                {
                    _rotation = value - 360;
                }
                else
                    if (value < 0)
                    {
                        _rotation = value + 360;
                    }
                    else
                    {
                        _rotation = value;
                    }
            }
        }//控点箱旋转角度
        
        public virtual RectangleF Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }//矩形性状

        /// <summary>
        /// Filled in by the base Draw from the label size; holds width at index 0 and height at
        /// index 1.
        /// </summary>
        public int[] DrawAreaWH
        {
            get
            {
                return _drawAreaWH;
            }
            set
            {
                _drawAreaWH = value;
            }
        }
		/// <summary>
		/// 设置或获取z轴坐标
		/// </summary>
		public int ZOrder
		{
			get{return _zOrder;}
			set{_zOrder=value;}
		}
		
		/// <summary>
		/// 设置或获取标识
		/// </summary>
		public int ID
		{
			get{return _id;}
			set{_id=value;}
		}
		
		/// <summary>
		/// 设置或获取脏标记.如果对象大小发生变化,则必须更新此值
		/// </summary>
		public bool Dirty
		{
			get{return dirty;}
			set{dirty=value;}
		}
		
		/// <summary>
		/// 设置或获取对象是否已被填充
		/// </summary>
		public bool Filled
		{
			get{return filled;}
			set{filled=value;}
		}
		/// <summary>
		/// 设置或获取对象选中状态
		/// </summary>
		public bool Selected
		{
			get{return selected;}
			set{selected=value;}
		}
		
		/// <summary>
		/// 设置或获取填充对象的颜色
		/// </summary>
		public Color FillColor
		{
			get{return fillColor;}
			set{fillColor=value;}
		}
		

		
		//标记绘制对象是否已经更新
		bool dirty;
		int _id;
		int _zOrder;
		int _rotation;
		Point _center;
		/// <summary>
		///判断绘制控点数
		/// </summary>
		public virtual int HandleCount
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// 绘制矩形长、宽
		/// </summary>
		private RectangleF _rectangle;
        //存储缩放后矩形画图区
        private int[] _drawAreaWH;
		/// <summary>
		/// 判断绘制边数
		/// </summary>
		public virtual int ConnectionCount
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// Static, so the value is shared by every DrawObject instance.
		/// </summary>
		private static Color lastUsedColor=Color.Black;
		
		/// <summary>
		/// 最后设置的颜色
		/// </summary>
		public static Color LastUsedColor
		{
			get{return lastUsedColor;}
			set{lastUsedColor=value;}
		}
		
		/// <summary>
		/// 最后设置的线条宽度
		/// </summary>
		private static int lastUsedPenWidth=1;

        public static int LastUsedPenWidth
		{
			get{return lastUsedPenWidth;}
			set{lastUsedPenWidth=value;}
		}

        /// <summary>
        ///设置或获取提示文本
        /// </summary>
        public string TipText
        {
            get { return tipText; }
            set { tipText = value; }
        }

		string tipText;
		/// <summary>
        /// 删除标志，为ture表示此对象从链表中移动就可删除了
        /// </summary>
        public bool unselect=false;
        /// <summary>
        /// 标志此对象对应的模板
        /// </summary>
        public int moban=0;
		
		/// <summary>
		/// The ID starts as this instance's hash code; FillDrawObjectFields copies it, so a clone
		/// built that way carries its source's ID.
		/// </summary>
		protected DrawObject()
		{
			ID=GetHashCode();
		}

        /// <summary>
        /// 绘制函数，这是一个虚拟函酌，其中 g是用来绘图的设备环境
        /// </summary>
        /// <param name="g"></param>
        public virtual void Draw( Graphics g )
        {
            // The base version draws nothing; it only records the label width and height,
            // converted by Dpi.MToDX, in DrawAreaWH.
            int[] drawAreaWH = new int[2];
            drawAreaWH[0] = Dpi.MToDX(Common.LableWidth);
            drawAreaWH[1] = Dpi.MToDX(Common.LableHeight);
            this.DrawAreaWH = drawAreaWH;
        }
		
		/// <summary>
		/// 计算和返回控点的中心点而用来储存的Rectange对象被赋给一个PointF对象
		/// </summary>
		/// <param name="handleNumber"> 控点序号</param>
		/// <returns>返回PointF控制点的X和Y坐标</returns>
		public virtual PointF GetHandle( int handleNumber )
		{
            return RotateXY(handleNumber);
        }
		
		//返回选择对象当前的矩形边沿，用来绘制对象的控点 
		private PointF RotateXY(int handleNumber)
		{
            // Handles run 1 to 8 clockwise from the top-left corner; 1 and any number outside 2 to
            // 8 give the top-left corner, and Rotation plays no part here. Example: for rectangle
            // (10, 20, 40, 30) the center is (30, 35), handle 4 is (50, 35) and handle 5 is (50,
            // 50).
            RectangleF rectangle = getPoints();
            float x, y;
            float centerX;
            float centerY;
            centerX = rectangle.X + rectangle.Width / 2;
            centerY = rectangle.Y + rectangle.Height / 2;
            x = rectangle.X;
            y = rectangle.Y;
            switch (handleNumber)
            {
                case 2:
                    x=centerX;
                    break;
                case 3:
                    x+=rectangle.Width;
                    break;
                case 4:
                    x+=rectangle.Width;
                    y=centerY;
                    break;
                case 5:
                    x+=rectangle.Width;
                    y+=rectangle.Height;
                    break;
                case 6:
                    x=centerX;
                    y+=rectangle.Height;
                    break;
                case 7:
                    y+=rectangle.Height;
                    break;
                case 8:
                    y=centerY;
                    break;
            }
            return new PointF(x,y);
		}
		
		//返回对象的外接矩形
		public virtual RectangleF getPoints()
		{
			// The base returns an empty rectangle, so unless a derived class overrides this every
			// handle lies at (0, 0).
			return new RectangleF();
		}
		

		public virtual void setRectangle(float width, float height)
		{
			
		}

        /// <summary>
        /// 返回包含对象中指定控位置的矩形区域
        /// </summary>
        /// <param name="handleNumber">决定哪个控点被绘制</param>
        /// <returns>返回CRectangle对象，它包含控点设备坐标内的矩形区域坐标点</returns>
        public virtual RectangleF GetHandleRectangle(int handleNumber)
        {
            // Builds a square with side penWidth centered on the handle; with penWidth 1.5 and
            // handle (50, 35) it is (49.25, 34.25, 1.5, 1.5).
            PointF point = GetHandle(handleNumber);
            return new RectangleF(point.X - penWidth / 2,
                point.Y - penWidth / 2, penWidth, penWidth);
        }

        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="g">画布</param>
        public virtual void DrawTracker(Graphics g)
		{
			// Deleted objects get no tracker even if still marked selected.
			if( !Selected||del)
				return;
            // The width is divided by the zoom so the outline keeps a similar on-screen thickness:
            // at zoom 2 the pen is 0.25 wide.
            Pen redPen = new Pen(Color.Red, 0.5f / CZoom.getZoom());
            redPen.DashStyle = DashStyle.Custom;
			
			// Dashes and gaps of 2 units each, in proportion to the pen width.
			redPen.DashPattern = new float[] { 2,2 };
			//绘制图形按照旋转值旋转后的矩形

            PointF[] points;
            points = new PointF[5];
            // Joins the four corner handles and repeats handle 1 as the last point so DrawLines
            // closes the outline.
            points[0] = GetHandle(1);
            points[1] = GetHandle(3);
            points[2] = GetHandle(5);
            points[3] = GetHandle(7);
            points[4] = GetHandle(1);

            g.DrawLines(redPen, points);
            redPen.Dispose();


			//绘制控制点
			Pen bluePen = new Pen(Color.Blue);
			
			// Handles are numbered from 1, matching RotateXY and RotateCursor, so the loop runs 1
			// to HandleCount inclusive.
			for (int i = 1;i <= HandleCount;i++)
			{
					g.DrawEllipse(bluePen, GetHandleRectangle(i));

			}
			bluePen.Dispose();
		
		}
		
		/// <summary>
		/// 获取边上某一个点
		/// </summary>
		/// <param name="connectionNumber">边移动点的序号</param>
		/// <returns>返回对象某一边上的点</returns>
		public virtual PointF GetConnection (int connectionNumber)
		{
			return new PointF(0,0);
		}
		
		/// <summary>
		/// 获取边上某点圆的坐标
		/// </summary>
		/// <param name="connectionNumber">边移动点的序号</param>
		/// <returns>返回绘制对象边上点的圆的坐标</returns>
		public virtual RectangleF GetConnectionEllipse(int connectionNumber)
		{
			// The box is offset by penWidth+3 but sized 7+penWidth; with penWidth 1.5 the offset
			// is 4.5 and the size 8.5, which puts its center 0.25 up and to the left of the point.
			PointF point=GetConnection(connectionNumber);
			return new RectangleF(point.X-(penWidth+3),
				point.Y-(penWidth+3),7+penWidth,7+penWidth);
		}

        /// <summary>
        /// 画边界线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="connectionNumber">边序号</param>
        public virtual void DrawConnection (Graphics g,int connectionNumber)
		{
			SolidBrush brush1=new SolidBrush(Color.Red);
			Pen pen1=new Pen(Color.Red,-1);
			
			// Unlike DrawConnections, this draws the red circle whether or not the object is
			// selected.
			g.DrawEllipse(pen1,GetConnectionEllipse(connectionNumber));
			g.FillEllipse(brush1,GetConnectionEllipse(connectionNumber));
			
			pen1.Dispose();
			brush1.Dispose();
		}
		
		/// <summary>
		/// 显示边的圆圈
		/// </summary>
		/// <param name="g">画布</param>
		public virtual void DrawConnections (Graphics g)
		{
			// Connections are numbered from 0, unlike handles, and the base ConnectionCount of 0
			// draws nothing.
			if( !Selected )
				return;
			//white brush for ellipse
			SolidBrush brush1=new SolidBrush(Color.White);
			//black pen for my ellipses
			Pen pen1=new Pen(Color.Black,-1);
			
			for (int i = 0;i < ConnectionCount;i++)
			{
				g.DrawEllipse(pen1,GetConnectionEllipse(i));
				g.FillEllipse(brush1,GetConnectionEllipse(i));
                    
			}
			//画笔的设定
			pen1.Dispose();
			brush1.Dispose();
		}
		
		/// <summary>
		/// 判断对象被选择的位置的序号
		/// </summary>
		/// <param name="point">鼠标按下的坐标点</param>
		/// <returns>如果对象被选中，则返回选择控点的整数标识，如果没选择，则返回－1</returns>
		public virtual int HitTest( Point point )
		{
			// Returns -1, meaning no hit, unless a derived class overrides it.
			return -1;
		}
		/// <summary>
		/// 判断图形在这个矩形中是否已经选择
		/// </summary>
		/// <param name="point">判读对象是否在点的附近</param>
		/// <returns>返回ture或者false</returns>
		protected virtual bool PointInObject(Point point)
		{

			return false;
		
		}
		
		/// <summary>
		/// 根据控点设置鼠标样式
		/// </summary>
		/// <param name="handleNumber">控点</param>
		/// <returns>返回鼠标样式</returns>
		public virtual Cursor GetHandleCursor( int handleNumber )
		{
			return RotateCursor( handleNumber );
		}
		
		
		/// <summary>
		/// 旋转的鼠标样式
		/// </summary>
		/// <param name="handleNumber">根据控键旋转鼠标</param>
		/// <returns>鼠标 </returns>
		private Cursor RotateCursor( int handleNumber )
		{
			// Opposite handles share a cursor (1 and 5, 2 and 6, 3 and 7, 4 and 8) because they
			// resize along the same axis; any other number, such as -1 from HitTest, gives the
			// default cursor.
			switch(handleNumber)
			{
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNS;
				case 3:
					return Cursors.SizeNESW;
				case 4:
					return Cursors.SizeWE;
				case 5:
					return Cursors.SizeNWSE;
				case 6:
					return Cursors.SizeNS;
				case 7:
					return Cursors.SizeNESW;
				case 8:
					return Cursors.SizeWE;
				default:
					return Cursors.Default;//默认的鼠标样式
			}	
		}
		
		/// <summary>
		/// 判断矩形图形对象是否被选择
		/// </summary>
		/// <param name="rectangle"></param>
		/// <returns>ture为被选择，false没选择</returns>
		public virtual bool IntersectsWith( RectangleF rectangle )
		{

			return false;
		}

		/// <summary>
		/// 移动
		/// </summary>
		/// <param name="deltaX">x little</param>
		/// <param name="deltaY">y little</param>
		public virtual void Move ( float deltaX,float deltaY)
		{

		}


		/// <summary>
		/// 根据移动点移动控制点
		/// </summary>
		/// <param name="point">移动点的坐标</param>
		/// <param name="handleNumber">控点序号</param>
		public virtual void MoveHandleTo(DrawArea drawArea,PointF movePoint,int handleNumber,PointF handlePoint,PointF selectHandlePoint)
		{

		}
        public virtual void MoveHandleTo(PointF point, int handleNumber)
        {

        }

		/// <summary>
		/// 所有图形都有的属性
		/// </summary>
		public  virtual void SetAttributes()
		{

		}



		/// <summary>
		/// DrawObject类转储函数，将DrawObject类中的字符串输出到一个调试对话框中,帮助调试
		/// </summary>
		public virtual void Dump()
		{
			// Writes the type name and selection state to the Trace listeners.
			Trace.WriteLine("");
			Trace.WriteLine( this.GetType().Name);
			Trace.WriteLine("Selected = " + this.selected.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// 规范化矩形，防止选择中发生旋转角度
		/// </summary>
		public virtual void Normalize()
		{

		}



		//存储文件
        public virtual void SaveToStream(SerializationInfo info, int orderNumber, int objectIndex)
        {
            // Colors are stored as ARGB integers, enums as their enum values, and TextType and seq
            // with explicit types; the order number and object index given here must be passed to
            // LoadFromStream to find the same keys.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "unselect", orderNumber, objectIndex), this.unselect);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "del", orderNumber, objectIndex), this.del);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "print", orderNumber, objectIndex), this.Isprint);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "lock", orderNumber, objectIndex), this.Locked);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryMoban, orderNumber, objectIndex), this.moban);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryColor, orderNumber, objectIndex), this.Color.ToArgb());
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryPenWidth, orderNumber, objectIndex), this.PenWidth);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryPen, orderNumber, objectIndex), this.PenType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryBrush, orderNumber, objectIndex), this.BrushType);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFillColor, orderNumber, objectIndex), this.FillColor.ToArgb());
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFilled, orderNumber, objectIndex), this.Filled);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryZOrder, orderNumber, objectIndex), this.ZOrder);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRotation, orderNumber, objectIndex), this.Rotation);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTipText, orderNumber, objectIndex), this.TipText);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFilePath, orderNumber, objectIndex), this.FilePath);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTableName, orderNumber, objectIndex), this.TableName);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryIsHead, orderNumber, objectIndex), this.IsHead);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entrySP, orderNumber, objectIndex), this.ISvertical);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDirect, orderNumber, objectIndex), this.direct);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTextType, orderNumber, objectIndex), this.GetTextType, typeof(DrawObject.TextType));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entrySequence, orderNumber, objectIndex), this.seq, typeof(Sequence));
        }
		
		/// <summary>
		/// 从文件中中读取基本数据，更改当前对象
		/// </summary>
		/// <param name="info"></param>
		/// <param name="orderNumber">对象的顺序号</param>
		/// <param name="objectData">对象来自的编号</param>
        public virtual void LoadFromStream(SerializationInfo info, int orderNumber, int objectData)
        {
            // Fields are read in a fixed order inside a catch that swallows any exception, so a
            // missing key (SerializationInfo throws on an unknown name) or a wrong type stops
            // loading there and leaves every later field, including the rebuilt pen and brush, at
            // its current value.
            try
            {
                this.unselect = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "unselect", orderNumber, objectData));
                this.del = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "del", orderNumber, objectData));
                this.Isprint = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "print", orderNumber, objectData));
                this.Locked = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", "lock", orderNumber, objectData));
                this.moban = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryMoban, orderNumber, objectData));
                int argb = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryColor, orderNumber, objectData));
                this.Color = Color.FromArgb(argb);
                this.PenWidth = info.GetSingle(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryPenWidth, orderNumber, objectData));
                this.PenType = (DrawingPens.PenType)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryPen, orderNumber, objectData), typeof(DrawingPens.PenType));
                this.BrushType = (FillBrushes.BrushType)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryBrush, orderNumber, objectData), typeof(FillBrushes.BrushType));
                argb = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFillColor, orderNumber, objectData));
                this.FillColor = Color.FromArgb(argb);
                this.Filled = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFilled, orderNumber, objectData));
                this.ZOrder = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryZOrder, orderNumber, objectData));
                // Goes through the Rotation setter, so the single-step folding into 0..359 applies
                // to loaded values too.
                this.Rotation = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryRotation, orderNumber, objectData));
                this.TipText = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTipText, orderNumber, objectData));
                this.FilePath = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryFilePath, orderNumber, objectData));
                this.IsHead = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryIsHead, orderNumber, objectData));
                this.TableName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTableName, orderNumber, objectData));
                this.ISvertical = info.GetBoolean(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entrySP, orderNumber, objectData));
                this.direct = info.GetInt32(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryDirect, orderNumber, objectData));
                this.GetTextType = (TextType)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entryTextType, orderNumber, objectData), typeof(DrawObject.TextType));
                this.seq = (Sequence)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}-{2}", entrySequence, orderNumber, objectData), typeof(Sequence));
                // With NoPen, DrawPen is not touched and keeps whatever it held before loading;
                // the brush below works the same way.
                if (this.PenType != DrawingPens.PenType.NoPen)
                {
                    this.DrawPen = DrawingPens.SetCurrentPen(this.PenType);
                }
                if (this.BrushType != FillBrushes.BrushType.NoBrush)
                {
                    this.DrawBrush = FillBrushes.SetCurrentBrush(this.BrushType);
                }
            }
            catch { }
		}
		
		/// <summary>
		/// 绘制对象的初始化方法
		/// </summary>
		protected void Initialize()
		{

		}

		/// <summary>
		/// Copies the common appearance, selection, ID, rotation and center onto a clone; the Pen
		/// and Brush references are shared, not duplicated, and fields such as ZOrder, Filled,
		/// TipText and the rectangle are not copied here.
		/// </summary>
		protected void FillDrawObjectFields(DrawObject drawObject)
		{
			drawObject.selected=this.selected;
			drawObject.color=color;
			drawObject.penWidth=penWidth;
			drawObject.ID=ID;
            drawObject._brushType = this._brushType;
            drawObject._penType = this._penType;
			drawObject.drawBrush=this.drawBrush;
			drawObject.drawpen=this.drawpen;
			drawObject.fillColor=fillColor;
            drawObject._rotation = this._rotation;
            drawObject._center = _center;
			

		}

        public int CompareTo(object obj)
        {
            // Orders by ascending ZOrder: with this at 3 and the other at 5 the result is -1, so a
            // sort puts this object first; null or a non-DrawObject compares as equal.
            DrawObject o = obj as DrawObject;
            int result = 0;
            if(o!=null)
            {
                if (o.ZOrder == this.ZOrder)
                {
                    result = 0;
                }
                else if (o.ZOrder > this.ZOrder)
                {
                    result = -1;
                }
                else
                {
                    result = 1;
                }
            }
            return result;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <returns>返回绘制对象副本；由派生类对象实现</returns>
        /// 
		public abstract DrawObject Clone();
        /// <summary>
        /// 文件类型
        /// </summary>
        public enum TextType
        {
            /// <summary>
            /// Stored in SaveToStream as an enum value, so its members map to 0, 1 and 2 in that
            /// order.
            /// </summary>
            common = 0,
            number,
            database
        }

    }
}
