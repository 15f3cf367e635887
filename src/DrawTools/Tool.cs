/*
 * Base class for canvas tools; all three handlers are empty virtual methods, so a tool overrides
 * only the mouse events it reacts to.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 画布工具基类：DrawArea 把左键的按下/移动/抬起（控件像素坐标）交给当前工具，工具自己用 BackTrackMouse 换成标签坐标
    /// </summary>
    public abstract class Tool
    {
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }
    }
}
