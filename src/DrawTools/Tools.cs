using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 点击即添加对象的工具：在点击处（标签坐标）新建对象；DragHandle 大于 0 时按住拖动该控点定大小，
    /// 只点一下（拖动不足 3 点）则按 ClickSize 给出默认大小
    /// </summary>
    internal abstract class ToolDraw : ToolObject
    {
        private DrawObject added;

        protected abstract DrawObject Create(DrawArea drawArea, Point p);

        protected virtual int DragHandle
        {
            get { return 0; }
        }

        protected virtual SizeF ClickSize
        {
            get { return SizeF.Empty; }
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            added = Create(drawArea, drawArea.BackTrackMouse(e.Location));
            AddNewObject(drawArea, added);
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            base.OnMouseMove(drawArea, e);
            if (added != null && DragHandle > 0 && e.Button == MouseButtons.Left)
            {
                added.MoveHandleTo(drawArea.BackTrackMouse(e.Location), DragHandle);
                drawArea.Refresh();
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            if (added != null && DragHandle > 0)
            {
                RectangleF r = added.getPoints();
                if (Math.Abs(r.Width) < 3 && Math.Abs(r.Height) < 3)
                {
                    added.MoveHandleTo(new PointF(r.X + ClickSize.Width, r.Y + ClickSize.Height), DragHandle);
                }
            }
            added = null;
            base.OnMouseUp(drawArea, e);
        }
    }

    /// <summary>
    /// 斜线：拖动终点
    /// </summary>
    internal class ToolLine : ToolDraw
    {
        protected override int DragHandle { get { return 2; } }
        protected override SizeF ClickSize { get { return new SizeF(80, 40); } }

        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawLine(p.X, p.Y, p.X + 1, p.Y + 1);
        }
    }

    /// <summary>
    /// 直线（水平或垂直）：拖动终点
    /// </summary>
    internal class ToolZhixian : ToolDraw
    {
        protected override int DragHandle { get { return 2; } }
        protected override SizeF ClickSize { get { return new SizeF(80, 0); } }

        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawZhixian(p.X, p.Y, p.X + 1, p.Y) { Color = DrawObject.LastUsedColor };
        }
    }

    /// <summary>
    /// 矩形/椭圆：拖动右下角，是否填充取 DrawArea.DrawFilled
    /// </summary>
    internal class ToolRectangle : ToolDraw
    {
        protected override int DragHandle { get { return 5; } }
        protected override SizeF ClickSize { get { return new SizeF(80, 40); } }

        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawRectangle(p.X, p.Y, 1, 1) { Filled = drawArea.DrawFilled };
        }
    }

    /// <summary>
    /// 文本：占位文字、默认字体，按文字大小定框
    /// </summary>
    internal class ToolText : ToolDraw
    {
        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            DrawText text = new DrawText(p.X, p.Y) { Color = DrawObject.LastUsedColor };
            text.SetRectangle(text.TheFont);
            return text;
        }
    }

    internal class ToolBarcode : ToolDraw
    {
        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawBarcode(p.X, p.Y);
        }
    }

    internal class ToolQRCode : ToolDraw
    {
        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawQRCode(p.X, p.Y);
        }
    }

    internal class ToolPDF417 : ToolDraw
    {
        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            return new DrawPDF417(p.X, p.Y);
        }
    }

    /// <summary>
    /// 创建RFID标签并生成文本：标签还不是 RFID 标签时先弹出 RFID 内容对话框（取消则不建）；
    /// 再在点击处加一个显示 RFID 内容的文本：数据列/流水号来源同样绑定到文本，随记录变化，否则为固定文本 RfidString
    /// </summary>
    internal class ToolRFID : ToolText
    {
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            if (!drawArea.isRFIDLabel)
            {
                if (drawArea.RfidForm == null)
                {
                    drawArea.RfidForm = new FormRFID(drawArea);
                }
                drawArea.RfidForm.ShowDialog();
                if (!drawArea.isRFIDLabel)
                {
                    drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
                    return;
                }
            }
            // 对话框会吞掉抬起事件，所以按下时就完成
            base.OnMouseDown(drawArea, e);
            base.OnMouseUp(drawArea, e);
        }

        protected override DrawObject Create(DrawArea drawArea, Point p)
        {
            DrawText text = (DrawText)base.Create(drawArea, p);
            Sequence s = drawArea.Sequence;
            if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.database)
            {
                text.GetTextType = DrawObject.TextType.database;
                text.ValueColumnList = (ArrayList)drawArea.RfidDataList.Clone();
                text.DataSource = Common.DataSource;
            }
            else if (drawArea.GetRFIDTextType == DrawArea.RFIDTextType.number && s != null)
            {
                text.GetTextType = DrawObject.TextType.number;
                text.seq = new Sequence
                {
                    SequenceHexName = s.SequenceHexName, SequenceFirst = s.SequenceFirst, SequenceStep = s.SequenceStep,
                    SequenceIncremental = s.SequenceIncremental, SequenceCharList = s.SequenceCharList, SequenceRecord = s.SequenceRecord
                };
            }
            text.TheText = drawArea.RfidString;
            text.SetRectangle(text.TheFont);
            return text;
        }
    }
}
