/*
 * Selection with a small state machine: OnMouseDown picks Size, Move or Net mode, OnMouseMove
 * applies the drag for that mode, and OnMouseUp finishes it and resets to None. For Size and Move
 * a CommandChangeState snapshot is taken on mouse down, and it goes into history on mouse up only
 * if the drag changed something, so a plain click adds no undo step. Every point is converted with
 * BackTrackMouse before hit testing. The mouse is captured from down to up, so drags that leave
 * the control still end here.
 */
using System.Drawing;
using System.Windows.Forms;
using LannoLia;

namespace DrawTools
{
    /// <summary>
    /// 选择工具：点选最上层命中的对象（Ctrl/Shift 追加），拖动移动选中对象，拖动单个选中对象的控点改大小，
    /// 空白处拉框多选。模板对象（moban）不可选，锁定对象不动；移动/改大小有变化时记入撤销
    /// </summary>
    internal class ToolPointer : Tool
    {
        private enum Mode { None, Move, Size, Net }

        private Mode mode;
        /// <summary>
        /// Drag origin, used for the net rectangle and passed to MoveHandleTo.
        /// </summary>
        private Point start;
        /// <summary>
        /// Previous drag point; each move applies only the difference from it.
        /// </summary>
        private Point last;
        private DrawObject sized;
        private int handle;
        /// <summary>
        /// Handle across from the dragged one, held fixed while resizing.
        /// </summary>
        private PointF opposite;
        private CommandChangeState command;
        /// <summary>
        /// Becomes true on the first actual move or resize; gates the undo entry.
        /// </summary>
        private bool changed;

        /// <summary>
        /// 可被点选：非模板对象；不可选中的条码/表格（unselect）只在 MainForm.unselect 时可选
        /// </summary>
        internal static bool Selectable(DrawObject o)
        {
            return o.moban == 0 && !o.del && (!o.unselect || MainForm.unselect);
        }

        /// <summary>
        /// 点中的最上层对象；跳过模板对象，命中不可选对象时返回 null（同 ToolFormat）
        /// </summary>
        internal static DrawObject ObjectAt(GraphicsList list, Point p)
        {
            // Scans from index 0, so the first hit is the topmost object. Template and del objects
            // are passed through, but a hit on an object that can't be selected blocks the ones
            // below it and gives null.
            for (int i = 0; i < list.Count; i++)
            {
                DrawObject o = list[i];
                if (o.moban != 0 || o.del || o.HitTest(p) < 0)
                {
                    continue;
                }
                return Selectable(o) ? o : null;
            }
            return null;
        }

        private static GraphicsList List(DrawArea drawArea)
        {
            return drawArea.TheLayers[drawArea.TheLayers.ActiveLayerIndex].Graphics;
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = drawArea.BackTrackMouse(e.Location);
            GraphicsList list = List(drawArea);
            // Ctrl or Shift adds to the selection instead of replacing it.
            bool add = (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
            start = last = p;
            command = null;
            changed = false;
            DrawObject single = list.SelectionCount == 1 ? list.GetSelectedObject(0) : null;
            // Resizing needs exactly one selected, selectable and unlocked object, no modifier
            // key, and a positive HitTest result, which is taken as a handle number.
            if (!add && single != null && Selectable(single) && !single.Locked && (handle = single.HitTest(p)) > 0)
            {
                mode = Mode.Size;
                sized = single;
                // 对角（对边）控点，DrawText/DrawImage 以它为固定点
                opposite = single.GetHandle(handle > 4 ? handle - 4 : handle + 4);
            }
            else
            {
                DrawObject o = ObjectAt(list, p);
                // Clicking an object that is already selected keeps the whole selection, so
                // several objects can be dragged together. A click elsewhere without modifiers
                // clears it.
                if (!add && (o == null || !o.Selected))
                {
                    list.UnselectAll();
                }
                if (o != null)
                {
                    o.Selected = true;
                }
                // Nothing hit starts a net drag; with Ctrl/Shift held, the existing selection is
                // kept and the net adds to it.
                mode = o != null ? Mode.Move : Mode.Net;
            }
            if (mode != Mode.Net)
            {
                // Snapshot taken before any change; Net mode never records an undo step.
                command = new CommandChangeState(drawArea.TheLayers);
            }
            drawArea.Capture = true;
            drawArea.Refresh();
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = drawArea.BackTrackMouse(e.Location);
            GraphicsList list = List(drawArea);
            // With no left button or no active drag, only the cursor is updated: resize cursor
            // over a handle of a single selection, move cursor over a selectable object, default
            // otherwise.
            if (e.Button != MouseButtons.Left || mode == Mode.None)
            {
                DrawObject single = list.SelectionCount == 1 ? list.GetSelectedObject(0) : null;
                int h = single != null ? single.HitTest(p) : -1;
                drawArea.Cursor = h > 0 ? single.GetHandleCursor(h) : ObjectAt(list, p) != null ? Cursors.SizeAll : Cursors.Default;
                return;
            }
            switch (mode)
            {
                case Mode.Size:
                    // 各类对象只重写两个 MoveHandleTo 之一，另一个是空的基类实现
                    sized.MoveHandleTo(drawArea, p, handle, opposite, start);
                    sized.MoveHandleTo(p, handle);
                    changed = true;
                    break;
                case Mode.Move:
                    // An unchanged point returns early; last needs no update here.
                    if (p == last)
                    {
                        return;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        DrawObject o = list[i];
                        // Template and locked objects stay put even when selected.
                        if (o.Selected && o.moban == 0 && !o.Locked)
                        {
                            // Moves by the difference from the previous point: last (10,10) and p
                            // (13,9) give Move(3, -1).
                            o.Move(p.X - last.X, p.Y - last.Y);
                            changed = true;
                        }
                    }
                    break;
                case Mode.Net:
                    // Normalized so dragging up or left still gives a positive size: start (50,50)
                    // and p (20,30) give (20,30,30,20).
                    drawArea.NetRectangle = DrawRectangle.GetNormalizedRectangle(new RectangleF(start.X, start.Y, p.X - start.X, p.Y - start.Y));
                    break;
            }
            last = p;
            drawArea.Refresh();
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = List(drawArea);
            RectangleF net = drawArea.NetRectangle;
            // A net with zero width and height, a click on empty space, selects nothing; a net
            // flat in one direction still counts.
            if (mode == Mode.Net && (net.Width > 0 || net.Height > 0))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Objects the net only touches are selected too, not only those fully inside
                    // it.
                    if (Selectable(list[i]) && list[i].IntersectsWith(net))
                    {
                        list[i].Selected = true;
                    }
                }
            }
            if (mode == Mode.Size)
            {
                // The resized object is normalized once, after the drag ends.
                sized.Normalize();
            }
            // command exists only in Size or Move mode, so the history gets an entry only when
            // those changed something.
            if (command != null && changed)
            {
                command.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(command);
                drawArea.isEdit = true;
            }
            // Clears the drag state so the next hover takes the no-drag path in OnMouseMove.
            drawArea.NetRectangle = RectangleF.Empty;
            mode = Mode.None;
            command = null;
            sized = null;
            drawArea.Capture = false;
            drawArea.Refresh();
        }
    }
}
