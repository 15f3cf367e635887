/*
 * Lets the user pick an .xls file, choose one of its sheets and say whether the first row holds
 * column names. LoadSheets fills the sheet list from the workbook, and OK runs Apply. Apply
 * imports the sheet through DataSourceHelper, stores it in Common.DataSource, resets the record
 * position and saves the file, sheet name and header choice on Main. Only after that does the
 * dialog refresh the form and the drawing area. When Main already names an existing file, its
 * sheets are loaded at start with the saved sheet selected.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DrawTools;
using NPOI.HSSF.UserModel;

namespace excelinput2
{
    /// <summary>
    /// 数据源设置：选择 Excel(.xls) 文件、工作表和首行是否为列名，经 NPOI 读入 Common.DataSource
    /// </summary>
    public class DataSourceSettingDialogNew : Form
    {
        private Main main;
        private TextBox txtPath = new TextBox { ReadOnly = true };
        private ComboBox cmbSheet = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckBox chkCellName = new CheckBox { Text = "第一行为列名", AutoSize = true };

        public DataSourceSettingDialogNew(Main main)
        {
            this.main = main;
            Text = "数据源设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 160);
            Controls.Add(new Label { Text = "Excel 文件：", Location = new Point(12, 18), AutoSize = true });
            Controls.Add(new Label { Text = "工作表：", Location = new Point(12, 55), AutoSize = true });
            txtPath.SetBounds(95, 15, 270, 23);
            cmbSheet.SetBounds(95, 52, 270, 23);
            chkCellName.Location = new Point(95, 88);
            chkCellName.Checked = main.IsCellName;
            Button browse = new Button { Text = "浏览…", Location = new Point(372, 14) };
            browse.Click += delegate
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Excel 97-2003(*.xls)|*.xls" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // A newly browsed file passes no sheet name, so its first sheet is
                        // selected.
                        LoadSheets(dlg.FileName, null);
                    }
                }
            };
            Button ok = new Button { Text = "确定", Location = new Point(292, 122) };
            Button cancel = new Button { Text = "取消", Location = new Point(372, 122), DialogResult = DialogResult.Cancel };
            ok.Click += delegate
            {
                // With no sheet selected, SelectedIndex is -1, and Math.Max turns it into 0, the
                // first sheet.
                string error = Apply(txtPath.Text, Math.Max(0, cmbSheet.SelectedIndex), chkCellName.Checked);
                if (error != null)
                {
                    MessageBox.Show(error, "提示");
                    return;
                }
                // The refresh runs only after Apply returns null, and Apply changes nothing shared
                // before its checks pass, so a failed read leaves the form and canvas as they
                // were.
                main.frm.SetDataBase();
                main.drawArea.Refresh();
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { txtPath, cmbSheet, chkCellName, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            // Reopening the dialog reloads the saved file and reselects the saved sheet by name.
            if (File.Exists(main.ExcelPath))
            {
                LoadSheets(main.ExcelPath, main.TableName);
            }
        }

        private void LoadSheets(string path, string selected)
        {
            // The list is emptied first, so a file that fails to open leaves no sheets and a blank
            // path.
            cmbSheet.Items.Clear();
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    HSSFWorkbook book = new HSSFWorkbook(fs);
                    for (int i = 0; i < book.NumberOfSheets; i++)
                    {
                        cmbSheet.Items.Add(book.GetSheetName(i));
                    }
                }
                txtPath.Text = path;
                // IndexOf gives -1 for a null selection, which is mapped to an empty string, and
                // for a sheet name the file no longer has; Math.Max then picks sheet 0.
                cmbSheet.SelectedIndex = Math.Max(0, cmbSheet.Items.IndexOf(selected ?? ""));
            }
            catch (Exception ex)
            {
                txtPath.Text = "";
                MessageBox.Show("无法读取该 Excel 文件（仅支持 .xls）：" + ex.Message, "提示");
            }
        }

        /// <summary>
        /// 读入所选工作表并记到文档上；出错返回提示文字，成功返回 null
        /// </summary>
        internal string Apply(string path, int sheetIndex, bool isCellName)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "请选择 Excel 文件！";
            }
            DataTable table;
            string sheet;
            try
            {
                table = DataSourceHelper.DataSourceToDataTable(path, sheetIndex, isCellName);
                using (FileStream fs = File.OpenRead(path))
                {
                    // The workbook is opened a second time only to read the sheet's name, and that
                    // name is what gets stored as TableName.
                    sheet = new HSSFWorkbook(fs).GetSheetName(sheetIndex);
                }
            }
            catch (Exception ex)
            {
                return "读取数据源失败：" + ex.Message;
            }
            // A null table (a failed read that DataSourceHelper has already logged) or a table
            // with no columns is rejected before anything shared is changed.
            if (table == null || table.Columns.Count == 0)
            {
                return "该工作表没有数据！";
            }
            Common.DataSource = table;
            Common.NumStart = 1;
            main.CurrentRecord = 0;
            main.ExcelPath = path;
            main.TableName = sheet;
            main.IsCellName = isCellName;
            main.drawArea.isEdit = true;
            return null;
        }
    }
}
