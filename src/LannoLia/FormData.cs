/*
 * Shows Common.DataSource in a grid that fills the window, is read-only and cannot add or delete
 * rows. The grid binds once, in the constructor, so replacing Common.DataSource later does not
 * rebind a form that is already open.
 */
using System.Drawing;
using System.Windows.Forms;
using DrawTools;

namespace LannoLia
{
    /// <summary>
    /// 查看数据库：只读显示 Common.DataSource
    /// </summary>
    public class FormData : Form
    {
        public FormData()
        {
            Text = "查看数据库";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 420);
            Controls.Add(new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                DataSource = Common.DataSource
            });
        }
    }
}
