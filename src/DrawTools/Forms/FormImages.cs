/*
 * Edits an image object. The constructor shows the current bitmap, the keep-ratio flag and the
 * print flag. ChooseFile swaps in a bitmap loaded from disk, and Check requires that a bitmap is
 * present. Apply writes the image and flags back; when the ratio is kept, it recomputes the height
 * from the current width.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 图片属性：更换图片、保持比例、是否打印
    /// </summary>
    public class FormImages : PropertyDialog
    {
        private readonly DrawImage obj;
        /// <summary>
        /// Holds the bitmap until Apply. It is null only when the object had no image and none was
        /// loaded, which Check refuses.
        /// </summary>
        internal Bitmap picture;
        private readonly PictureBox preview = new PictureBox { Width = 200, Height = 150, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        internal readonly CheckBox chkRatio = new CheckBox { Text = "保持比例", AutoSize = true };

        public FormImages(DrawImage o) : base("图片属性")
        {
            obj = o;
            Span(preview);
            Button choose = Span(new Button { Text = "选择图片...", AutoSize = true });
            choose.Click += delegate { ChooseFile(); };
            Span(chkRatio);
            Span(chkPrint);
            SetPicture(o.TheImage);
            chkRatio.Checked = o.baochibili;
            chkPrint.Checked = o.Isprint;
        }

        internal void SetPicture(Bitmap b)
        {
            picture = b;
            preview.Image = b;
        }

        private void ChooseFile()
        {
            using (OpenFileDialog fd = new OpenFileDialog { Title = "选择图片", Filter = "图片文件(*.bmp, *.jpg,*.png,*.gif,*.ico)|*.bmp;*.jpg;*.png;*.gif;*.ico" })
            {
                // The file dialog starts in a logo folder under the working directory when that
                // folder exists.
                string dir = Path.Combine(Environment.CurrentDirectory, "logo");
                if (Directory.Exists(dir)) fd.InitialDirectory = dir;
                if (fd.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    // 复制一份，不锁住文件
                    using (Image img = Image.FromFile(fd.FileName)) SetPicture(new Bitmap(img));
                }
                catch (Exception ex)
                {
                    // A file that cannot be read leaves the previous picture in place and only
                    // shows a warning.
                    MessageBox.Show(this, "无法读取图片：" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        protected override string Check()
        {
            return picture == null ? "请选择图片。" : null;
        }

        protected override void Apply()
        {
            obj.TheImage = picture;
            obj.baochibili = chkRatio.Checked;
            obj.Isprint = chkPrint.Checked;
            // 保持比例时高度随宽度按图片比例（竖放时宽高互换）
            RectangleF r = obj.Rectangle;
            // Skipped when the box width or the picture width is zero; the width test on the
            // picture keeps the ratio from dividing by zero.
            if (obj.baochibili && r.Width > 0 && picture.Width > 0)
            {
                bool turned = obj.Rotation == 90 || obj.Rotation == 270;
                // Example: a 400×200 picture with a box width of 100 gives a height of 100 × 0.5 =
                // 50. Rotated 90°, the ratio is 2, so the height becomes 200.
                float ratio = turned ? picture.Width / (float)picture.Height : picture.Height / (float)picture.Width;
                obj.setRectangle(r.Width, r.Width * ratio);
            }
        }
    }
}
