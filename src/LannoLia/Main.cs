/*
 * Shared state for the ruler text format, the scrolling panel hosting the drawing area, and the
 * idle hook.
 */
namespace DrawTools
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Microsoft.Win32;
    partial class Main
    {
        private StringFormat format;
        private Panel panel;
        /// <summary>
        /// Once set, the idle handler stops updating the parent form's toolbar status.
        /// </summary>
        private bool closed;
        private System.EventHandler idle;
    }
}
