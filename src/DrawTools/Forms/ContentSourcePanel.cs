/*
 * Lets the user choose where an object's content comes from: fixed text, checked columns of
 * Common.DataSource, or a Sequence built from a start value, step, direction and base. The
 * constructor lays the controls out in a two-column table and wires SyncEnabled so that only the
 * inputs of the chosen source are enabled. LoadFrom fills the controls from an object's current
 * settings, Check returns an error message or null, and ApplyTo writes the source type and the
 * columns or a new Sequence back to a DrawObject. ApplyTo does not call Check, so it writes
 * whatever the controls hold.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 内容来源（文本、条码、二维码、PDF417、RFID 共用）：固定内容 / 数据库字段（Common.DataSource 的列）/ 流水号（Sequence）
    /// </summary>
    public class ContentSourcePanel : UserControl
    {
        /// <summary>
        /// 与 Sequence 内部的进制名称表逐字一致，下标即 Sequence.SequenceHex
        /// </summary>
        private static readonly string[] HexNames = { "10进制（数字）", "16进制（0-9，A-F）", "26进制（字母）", "36进制（数字和字母）", "自定义进制" };
        /// <summary>
        /// Valid digits for base 36, in upper case; CheckFirst upper-cases each character before
        /// the lookup.
        /// </summary>
        private const string Digits36 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// All three radio buttons sit in the same TableLayoutPanel, so WinForms keeps only one of
        /// them checked. Fixed content is checked by default.
        /// </summary>
        internal readonly RadioButton rbCommon = new RadioButton { Text = "固定内容", AutoSize = true, Checked = true };
        internal readonly RadioButton rbDatabase = new RadioButton { Text = "数据库字段", AutoSize = true };
        internal readonly RadioButton rbNumber = new RadioButton { Text = "流水号", AutoSize = true };
        internal readonly TextBox txtContent = new TextBox { Width = 260 };
        internal readonly CheckedListBox lstColumns = new CheckedListBox { Width = 260, Height = 80, CheckOnClick = true };
        internal readonly ComboBox cboHex = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly TextBox txtFirst = new TextBox { Width = 260 };
        /// <summary>
        /// A minimum of 1 keeps the step from ever being zero.
        /// </summary>
        internal readonly NumericUpDown numStep = new NumericUpDown { Minimum = 1, Maximum = 1000000 };
        internal readonly ComboBox cboDirection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly TextBox txtChars = new TextBox { Width = 260 };
        internal readonly NumericUpDown numCount = new NumericUpDown { Minimum = 1, Maximum = 1000000 };
        private readonly Button stamp = new Button { Text = "插入日期时间", AutoSize = true };
        /// <summary>
        /// When false, numCount is never added to the layout, and the sequence length comes from
        /// the records argument of BuildSequence.
        /// </summary>
        private readonly bool withCount;

        /// <param name="multiline">内容可多行（文本、二维码）</param>
        /// <param name="withCount">流水号条数由用户给出（RFID）；对象的条数随数据行数</param>
        public ContentSourcePanel(bool multiline, bool withCount)
        {
            this.withCount = withCount;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Multi-line content needs Enter to insert a line break instead of activating a
            // dialog's accept button.
            if (multiline)
            {
                txtContent.Multiline = true;
                txtContent.AcceptsReturn = true;
                txtContent.Height = 60;
                txtContent.ScrollBars = ScrollBars.Vertical;
            }
            cboHex.Items.AddRange(HexNames);
            cboDirection.Items.AddRange(new object[] { "递增", "递减" });
            stamp.Click += delegate { InsertTimeStamp(); };

            TableLayoutPanel t = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            // Each call fills one row, left cell then right. A null left cell becomes an empty
            // Label so the pairs stay aligned.
            Action<Control, Control> row = (a, b) => { t.Controls.Add(a ?? new Label()); t.Controls.Add(b); };
            row(rbCommon, txtContent);
            row(null, stamp);
            row(rbDatabase, lstColumns);
            row(rbNumber, cboHex);
            row(new Label { Text = "起始值", AutoSize = true }, txtFirst);
            row(new Label { Text = "步长", AutoSize = true }, numStep);
            row(new Label { Text = "方向", AutoSize = true }, cboDirection);
            row(new Label { Text = "自定义字符", AutoSize = true }, txtChars);
            if (withCount)
            {
                row(new Label { Text = "数量", AutoSize = true }, numCount);
            }
            Controls.Add(t);

            // A CheckedChanged on any radio button, or a change of base, re-runs SyncEnabled, so
            // the enabled inputs follow the selected source and base.
            EventHandler sync = delegate { SyncEnabled(); };
            rbCommon.CheckedChanged += sync;
            rbDatabase.CheckedChanged += sync;
            rbNumber.CheckedChanged += sync;
            cboHex.SelectedIndexChanged += sync;
        }

        internal DrawObject.TextType SourceType
        {
            // Database wins over number if both are checked; anything else counts as common.
            get { return rbDatabase.Checked ? DrawObject.TextType.database : rbNumber.Checked ? DrawObject.TextType.number : DrawObject.TextType.common; }
        }

        /// <summary>
        /// 换行统一为 Environment.NewLine（对象按它拆行/去换行）
        /// </summary>
        internal string Content
        {
            // CRLF is folded to LF first so it is not doubled, then each LF becomes
            // Environment.NewLine. For example, a\r\nb\nc gives a, b and c separated by NewLine. A
            // lone \r is left as it is.
            get { return txtContent.Text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        /// <summary>
        /// 选中的列名（按数据表中的顺序，绘制时即按此顺序拼接）
        /// </summary>
        internal ArrayList Columns
        {
            get
            {
                // Built fresh on every read, so changing the returned list does not affect the
                // checkboxes.
                ArrayList list = new ArrayList();
                for (int i = 0; i < lstColumns.Items.Count; i++)
                {
                    if (lstColumns.GetItemChecked(i)) list.Add(lstColumns.Items[i].ToString());
                }
                return list;
            }
        }

        /// <summary>
        /// 载入当前值；列表取 Common.DataSource 当前的列
        /// </summary>
        internal void LoadFrom(DrawObject.TextType type, string content, IList columns, Sequence seq, int count)
        {
            (type == DrawObject.TextType.database ? rbDatabase : type == DrawObject.TextType.number ? rbNumber : rbCommon).Checked = true;
            txtContent.Text = content ?? string.Empty;
            // The column list is rebuilt from Common.DataSource each time. Saved names missing
            // from it are dropped, and with no data source the list stays empty, which Check then
            // reports.
            lstColumns.Items.Clear();
            if (Common.DataSource != null)
            {
                foreach (DataColumn c in Common.DataSource.Columns)
                {
                    lstColumns.Items.Add(c.ColumnName, columns != null && columns.Contains(c.ColumnName));
                }
            }
            // A null sequence is replaced by a new Sequence so the controls get its default
            // values. An unknown base name gives index -1, which is raised to 0.
            seq = seq ?? new Sequence();
            cboHex.SelectedIndex = Math.Max(0, Array.IndexOf(HexNames, seq.SequenceHexName));
            txtFirst.Text = seq.SequenceFirst;
            // Values are clamped into the control's range, e.g. a count of 0 becomes 1, because
            // NumericUpDown throws on out-of-range values.
            numStep.Value = Math.Max(numStep.Minimum, Math.Min(numStep.Maximum, seq.SequenceStep));
            cboDirection.SelectedIndex = seq.SequenceIncremental == 1 ? 1 : 0;
            txtChars.Text = seq.SequenceCharList;
            numCount.Value = Math.Max(numCount.Minimum, Math.Min(numCount.Maximum, count));
            // Called directly because setting Checked raises no event when that radio button was
            // already checked, and the base selection changes after the radio button is set.
            SyncEnabled();
        }

        private void SyncEnabled()
        {
            txtContent.Enabled = stamp.Enabled = rbCommon.Checked;
            lstColumns.Enabled = rbDatabase.Checked;
            // numCount is toggled even when it is not shown, which then has no visible effect.
            cboHex.Enabled = txtFirst.Enabled = numStep.Enabled = cboDirection.Enabled = numCount.Enabled = rbNumber.Checked;
            // The custom characters can be edited only when the custom base is selected.
            txtChars.Enabled = rbNumber.Checked && cboHex.SelectedIndex == (int)Sequence.SequenceHex.SequenceCustomHex;
        }

        /// <summary>
        /// 在光标处插入“当天日期 0:00:00”，绘制时由 Common.UpdateTime 换成当前日期时间
        /// </summary>
        internal void InsertTimeStamp()
        {
            // Replaces any selected text at the caret. InvariantCulture keeps the date format
            // independent of the current culture.
            txtContent.SelectedText = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 0:00:00";
        }

        /// <summary>
        /// 输入错误的提示，无错返回 null
        /// </summary>
        internal string Check()
        {
            switch (SourceType)
            {
                case DrawObject.TextType.database:
                    // An empty list means no data source was loaded, which is reported separately
                    // from having no column checked.
                    if (lstColumns.Items.Count == 0) return "尚未导入数据，请先设置数据源。";
                    return Columns.Count == 0 ? "请至少选择一个数据列。" : null;
                case DrawObject.TextType.number:
                    return CheckFirst(txtFirst.Text.Trim(), cboHex.SelectedIndex, txtChars.Text);
                default:
                    // Only an empty box fails; text made only of spaces passes.
                    return txtContent.Text.Length == 0 ? "内容不能为空。" : null;
            }
        }

        private static string CheckFirst(string first, int hex, string chars)
        {
            if (first.Length == 0) return "请输入流水号起始值。";
            bool ok;
            switch ((Sequence.SequenceHex)hex)
            {
                case Sequence.SequenceHex.Sequence16Hex:
                    // HexNumber accepts case-insensitive hex digits without a 0x prefix or sign;
                    // more than eight hex digits fail.
                    ok = int.TryParse(first, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _);
                    break;
                case Sequence.SequenceHex.Sequence26Hex:
                    // Letters A to Z in either case; any digit fails.
                    ok = first.All(c => char.ToUpperInvariant(c) >= 'A' && char.ToUpperInvariant(c) <= 'Z');
                    break;
                case Sequence.SequenceHex.Sequence36Hex:
                    ok = first.All(c => Digits36.IndexOf(char.ToUpperInvariant(c)) >= 0);
                    break;
                case Sequence.SequenceHex.SequenceCustomHex:
                    // The custom alphabet needs at least two distinct characters, and the start
                    // value may use only those, compared case-sensitively. For example, with XY,
                    // XYYX passes and xy fails.
                    if (chars.Length < 2 || chars.Distinct().Count() != chars.Length) return "自定义字符至少两个且不能重复。";
                    ok = first.All(c => chars.IndexOf(c) >= 0);
                    break;
                default:
                    // Decimal, and any index that is not one of the four other values, such as -1,
                    // uses Integer style. It allows a leading sign and surrounding white space;
                    // values outside the int range fail.
                    ok = int.TryParse(first, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
                    break;
            }
            return ok ? null : "流水号起始值与所选进制不符。";
        }

        /// <summary>
        /// 按界面新建序列；36进制起始值转大写（Sequence 按大写字符表解析）
        /// </summary>
        internal Sequence BuildSequence(int records)
        {
            // An unselected combo box (-1) falls back to decimal, matching LoadFrom.
            int hex = Math.Max(0, cboHex.SelectedIndex);
            string first = txtFirst.Text.Trim();
            // SequenceRecord takes numCount when the panel shows a count, otherwise the records
            // argument; ApplyTo passes the data row count there.
            return new Sequence
            {
                SequenceHexName = HexNames[hex],
                SequenceFirst = hex == (int)Sequence.SequenceHex.Sequence36Hex ? first.ToUpperInvariant() : first,
                SequenceStep = (int)numStep.Value,
                SequenceIncremental = cboDirection.SelectedIndex == 1 ? 1 : 0,
                SequenceCharList = txtChars.Text,
                SequenceRecord = withCount ? (int)numCount.Value : records
            };
        }

        /// <summary>
        /// 把来源写回对象（内容本身由各对话框写入 Text/TheText）；流水号条数随数据行数，至少一条，与绘制时一致
        /// </summary>
        internal void ApplyTo(DrawObject o)
        {
            // For fixed content only the type is set; the other properties keep their earlier
            // values.
            o.GetTextType = SourceType;
            if (SourceType == DrawObject.TextType.database)
            {
                // The object gets a new column list and the current Common.DataSource.
                o.ValueColumnList = Columns;
                o.DataSource = Common.DataSource;
            }
            else if (SourceType == DrawObject.TextType.number)
            {
                // With no data source or an empty table, rows is 0 and SequenceRecord is still 1;
                // e.g. 25 rows give SequenceRecord 25.
                int rows = Common.DataSource == null ? 0 : Common.DataSource.Rows.Count;
                o.seq = BuildSequence(rows == 0 ? 1 : rows);
                // DataSource becomes whatever getSequenceList returns for the new sequence,
                // replacing any earlier value.
                o.DataSource = o.seq.getSequenceList();
            }
        }
    }
}
