/*
 * Returns the zoom of the active document window's drawing area, or 1 when no such window exists
 * or its zoom is not positive.
 */
namespace DrawTools
{
    /// <summary>
    /// 当前文档的缩放
    /// </summary>
    public static class CZoom
    {
        public static LannoLia.MainForm frm;

        public static float getZoom()
        {
            if (frm != null && frm.ActiveMdiChild is Main main && main.drawArea != null && main.drawArea.Zoom > 0)
            {
                return main.drawArea.Zoom;
            }
            return 1;
        }
    }
}
