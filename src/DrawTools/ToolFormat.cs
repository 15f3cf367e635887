/*
 * Handles the mouse press of a selection tool on the active layer. A press on a handle of an
 * already selected object marks that object and handle for resizing and snapshots the layers in a
 * CommandChangeState; otherwise the layer's selection is cleared. It then selects the first object
 * in the layer that the press hits, subject to the moban and unselect flags, and refreshes the
 * DrawArea.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LannoLia;
namespace DrawTools
{
    static class Clipboards
    {
        /// <summary>
        /// Static, so every user of Clipboards shares this one untyped list.
        /// </summary>
        public static ArrayList list = new ArrayList();
    }
    internal class ToolFormat : Tool
    {
        public Point lastPoint = new Point(0, 0);
        private Point startPoint = new Point(0, 0);
        private DrawObject resizedObject;
        private int resizedObjectHandle;
        private ToolTip toolTip = new ToolTip();
        private CommandChangeState commandChangeState;

        #region Properties
        /// <summary>
        /// Handle number from a positive HitTest on a selected object in OnMouseDown.
        /// </summary>
        public int ResizedObjectHandle
        {
            get { return resizedObjectHandle; }
            set { resizedObjectHandle = value; }
        }

        #endregion

        #region Event processing
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            commandChangeState = null;
            // Converts the click into drawing coordinates before any hit test.
            Point downPoint = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            int iActiveLayerIndex = drawArea.TheLayers.ActiveLayerIndex;
            // Both counts are read once, before UnselectAll changes the selection.
            int iAllObject = drawArea.TheLayers[iActiveLayerIndex].Graphics.Count;
            int iAllSelectedObject = drawArea.TheLayers[iActiveLayerIndex].Graphics.SelectionCount;
            DrawObject dObject = null;

            // Only selected objects are tested for handle hits; the first positive result wins and
            // ends the loop.
            for (int iObj = 0; iObj < iAllSelectedObject; iObj++)
            {
                dObject = drawArea.TheLayers[iActiveLayerIndex].Graphics.GetSelectedObject(iObj);
                int handleNumber = dObject.HitTest(downPoint);
                if (handleNumber > 0)
                {
                    resizedObject = dObject;
                    resizedObjectHandle = handleNumber;
                    drawArea.TheLayers[iActiveLayerIndex].Graphics.UnselectAll();
                    // The resized object is reselected only when moban is 0 and it is either not
                    // flagged unselect or MainForm.unselect allows it.
                    if (dObject.moban == 0)
                    {
                        if (!dObject.unselect || MainForm.unselect)
                        {
                            dObject.Selected = true;
                        }
                    }
                    // 记录状态
                    commandChangeState = new CommandChangeState(drawArea.TheLayers);
                    break;
                }
            }
            // A click that hits no handle of a selected object starts from an empty selection,
            // but only this layer's objects are cleared.
            if (commandChangeState == null)
            {
                drawArea.TheLayers[iActiveLayerIndex].Graphics.UnselectAll();
            }
            dObject = null;
            // Runs whether or not a handle was hit, in list order: the first hit with moban 0 ends
            // the scan, selected or not, while hits with another moban value are passed over.
            for (int iObj = 0; iObj < iAllObject; iObj++)
            {
                if (drawArea.TheLayers[iActiveLayerIndex].Graphics[iObj].HitTest(downPoint) > 0)
                {
                    dObject = drawArea.TheLayers[iActiveLayerIndex].Graphics[iObj];
                    if (dObject != null && dObject.moban == 0)
                    {
                        // 不可选中条形码，表格
                        if(dObject.unselect && !MainForm.unselect)
                        {
                            break;
                        }
                        dObject.Selected = true;
                        break;
                    }
                }
            }
            // 刷新
            drawArea.Refresh();
        }
        #endregion

    }
}
