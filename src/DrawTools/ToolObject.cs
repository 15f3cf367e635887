/*
 * Shared steps for tools that create objects. AddNewObject makes the new object the only selected
 * one, puts it at index 0 of the active layer and records a CommandAdd. OnMouseUp later relies on
 * that position and flag to find the object again, normalizes it and switches back to the pointer
 * tool.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 新建对象工具的基类：新对象放到活动图层最上层并选中、记入撤销；抬起鼠标后规范化对象并回到选择工具
    /// </summary>
    public abstract class ToolObject : Tool
    {
        protected Cursor Cursor { get; set; } = Cursors.Cross;

        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            GraphicsList list = drawArea.TheLayers[drawArea.TheLayers.ActiveLayerIndex].Graphics;
            list.UnselectAll();
            // The new object takes the canvas's current direct setting.
            o.direct = drawArea.direct;
            o.Selected = true;
            list.Add(o);
            // Recorded after the insert, so undoing this command has the object in the list to
            // remove.
            drawArea.AddCommandToHistory(new CommandAdd(o));
            drawArea.isEdit = true;
            drawArea.Refresh();
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.TheLayers[drawArea.TheLayers.ActiveLayerIndex].Graphics;
            // Finds the new object by the state AddNewObject left, at index 0 and selected. An
            // empty list or an unselected top object is left alone, but the tool still switches
            // back.
            if (list.Count > 0 && list[0].Selected)
            {
                list[0].Normalize();
            }
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
            drawArea.isEdit = true;
            drawArea.Refresh();
        }
    }
}
