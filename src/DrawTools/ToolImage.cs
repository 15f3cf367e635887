using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using Rectangle = System.Drawing.Rectangle;
namespace DrawTools
{
    /// <summary>
    /// UpdateSize 项更新大小属性。  /// </summary>
    class UpdateSize
    {
        public UpdateSize()
        {
        }
    }

    /// <summary>
    /// ToolImage 工具对象。
    /// </summary>
    class ToolImage : ToolObject
    {
        public ToolImage()
        {
            Cursor = new Cursor(GetType(), "im.cur");
        }

        /// <summary>
        /// Adds an empty image object at the click point, asks for a file, and removes the object
        /// again if the dialog is cancelled or the file is no image.
        /// </summary>
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point ptPos = drawArea.BackTrackMouse(new Point(e.X, e.Y));

            DrawImage drawImage = new DrawImage(ptPos.X, ptPos.Y);
            AddNewObject(drawArea, drawImage);

            //这里要在属性栏增加对应对象的属性项目
            drawArea.Owner.propertyGrid1.SelectedObject = new ClassUI.MyCQ("图片选中");

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = "选择图片";
            fileDialog.Filter = "图片文件(*.bmp, *.jpg,*.png,*.gif,*.ico)|*.bmp;*.jpg;*.png;*.gif;*.ico";
            string folder = Path.Combine(Environment.CurrentDirectory, "logo");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            fileDialog.InitialDirectory = folder;
            // Index 0 of the active layer is taken to be the object just added.
            int i = drawArea.TheLayers.ActiveLayerIndex;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Bitmap.FromFile keeps the file locked while the image is alive.
                    Bitmap img = (Bitmap)Bitmap.FromFile(fileDialog.FileName);
                    ((DrawImage)drawArea.TheLayers[i].Graphics[0]).TheImage = img;
                    ((DrawImage)drawArea.TheLayers[i].Graphics[0]).setRectangle(100, 100);
                }
                catch (Exception ex)
                {
                    // A file that is no image removes the object as a cancel does.
                    drawArea.TheLayers[i].Graphics.RemoveAt(0);
                    MessageBox.Show("无法读取图片：" + ex.Message, fileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                drawArea.TheLayers[i].Graphics.RemoveAt(0);
            }
            fileDialog.Dispose();
            // Switches back to the pointer tool so the next click selects objects rather than
            // adding another image.
            drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
            drawArea.Refresh();
            drawArea.isEdit = true;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }
    }
}
