/*
 * Checks the property dialogs through TryApply, which writes the controls' values to the object
 * and returns null, or returns an error message and leaves the checked fields as they were. Tests
 * set controls and public fields directly instead of showing the dialogs. The exception is the
 * RFID dialog, which is shown to prove that it reloads from the canvas. Tests that need columns or
 * numbering point Common.DataSource at the two-row table from Table.
 */
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DrawTools;
using Xunit;

namespace LannoLia.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Column order matters: the column lists show Name and then Code, so index 1 is Code.
        /// </summary>
        private static DataTable Table()
        {
            DataTable t = new DataTable();
            t.Columns.Add("Name");
            t.Columns.Add("Code");
            t.Rows.Add("pen", "A1");
            t.Rows.Add("ink", "B2");
            return t;
        }

        [Fact]
        public void TextDialogChangesTheTextOnlyOnOk()
        {
            DrawText text = new DrawText(10, 10, 50, 20, "old", new Font("Arial", 10f), Color.Black);
            // The dialog is disposed without TryApply, so the edited content and the chosen font
            // must not reach the object.
            using (FormText cancelled = new FormText(text))
            {
                cancelled.source.txtContent.Text = "changed";
                cancelled.chosenFont = new Font("Arial", 30f);
            }
            Assert.Equal("old", text.TheText);
            Assert.Equal(10f, text.TheFont.Size);

            FormText dlg = new FormText(text);
            dlg.source.txtContent.Text = "line1\r\nline2";
            dlg.chkMultiline.Checked = true;
            dlg.cboAlign.SelectedIndex = 2;
            dlg.chosenFont = new Font("Arial", 20f, FontStyle.Bold);
            Assert.Null(dlg.TryApply());
            Assert.Equal("line1\r\nline2", text.TheText);
            // Checking multiline sets dtype to 1, and alignment index 2 becomes align 2.
            Assert.Equal(new[] { 1, 2 }, new[] { text.dtype, text.align });
            Assert.True(text.TheFont.Bold && text.TheFont.Size == 20f);
        }

        [Fact]
        public void EmptyContentAndDatabaseWithoutColumnAreRefused()
        {
            Common.DataSource = Table();
            // A new text object starts with the content 12345678, and the refused empty content
            // must leave it in place.
            DrawText text = new DrawText(0, 0);
            FormText dlg = new FormText(text);
            dlg.source.txtContent.Text = "";
            Assert.NotNull(dlg.TryApply());
            Assert.Equal("12345678", text.TheText);

            // A database source with no column checked is refused and the type stays common.
            // Checking item 1 then binds the text to Code.
            dlg.source.rbDatabase.Checked = true;
            Assert.NotNull(dlg.TryApply());
            Assert.Equal(DrawObject.TextType.common, text.GetTextType);

            dlg.source.lstColumns.SetItemChecked(1, true);
            Assert.Null(dlg.TryApply());
            Assert.Equal(DrawObject.TextType.database, text.GetTextType);
            Assert.Equal(new ArrayList { "Code" }, text.ValueColumnList);
        }

        /// <summary>
        /// Each case picks a base by list index, a start value and, for index 4, custom digits,
        /// with step 2. Expected holds the first two values, or null for a refused start. Index 1:
        /// 1a + 2 = 1c, padded to eight digits. Index 3: z is read as Z, the last digit, so + 2
        /// carries to 11. With digits AB, A = 0 and B = 1, so BA = 2 and 2 + 2 = 4 = BAA.
        /// </summary>
        [Theory]
        [InlineData(0, "12x", null, null)]
        [InlineData(1, "1A", null, "0000001a,0000001c")]
        [InlineData(2, "A1", null, null)]
        [InlineData(3, "z", null, "Z,11")]
        [InlineData(4, "BA", "AB", "BA,BAA")]
        public void SerialNumberStartMustFitTheChosenBase(int hex, string first, string chars, string expected)
        {
            Common.DataSource = Table();
            DrawBarcode code = new DrawBarcode(0, 0);
            FormBarcode dlg = new FormBarcode(code);
            dlg.source.rbNumber.Checked = true;
            dlg.source.cboHex.SelectedIndex = hex;
            dlg.source.txtFirst.Text = first;
            // A null chars keeps the dialog's default digit string.
            dlg.source.txtChars.Text = chars ?? dlg.source.txtChars.Text;
            dlg.source.numStep.Value = 2;
            string error = dlg.TryApply();
            if (expected == null)
            {
                Assert.NotNull(error);
                Assert.Equal(DrawObject.TextType.common, code.GetTextType);
                return;
            }
            Assert.Null(error);
            Assert.Equal(DrawObject.TextType.number, code.GetTextType);
            // The series is stored in the barcode's own DataSource, one value per row in column 0.
            Assert.Equal(expected, code.DataSource.Rows[0][0] + "," + code.DataSource.Rows[1][0]);
        }

        [Fact]
        public void DateTimeStampBecomesTheCurrentTimeWhenPainted()
        {
            DrawText text = new DrawText(0, 0);
            FormText dlg = new FormText(text);
            dlg.source.txtContent.Text = "";
            // InsertTimeStamp puts a time placeholder into the content, and TheText keeps it after
            // apply. Drawing replaces it with the current time in yyyy-MM-dd HH:mm:ss form.
            dlg.source.InsertTimeStamp();
            Assert.Null(dlg.TryApply());
            Assert.EndsWith(" 0:00:00", text.TheText);

            using (Bitmap b = new Bitmap(300, 60))
            using (Graphics g = Graphics.FromImage(b))
            {
                text.Draw(g);
            }
            Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$", text.TheText);
        }

        [Fact]
        public void LineDialogSetsWidthColourAndLengthAroundTheMidpoint()
        {
            DrawZhixian line = new DrawZhixian(10, 10, 110, 10);
            FormZhixian dlg = new FormZhixian(line);
            dlg.numWidth.Value = 3;
            dlg.chosenColor = Color.Red;
            // The line runs from x 10 to 110, so its midpoint is 60. The new length is converted
            // with Dpi.MToDX_Float and centred on that midpoint.
            dlg.numLength.Value = 10;
            Assert.Null(dlg.TryApply());
            Assert.Equal(3f, line.XianWidth);
            Assert.Equal(Color.Red.ToArgb(), line.DrawPen.Color.ToArgb());
            RectangleF p = line.getPoints();
            Assert.Equal(Dpi.MToDX_Float(10), p.Width, 1);
            Assert.Equal(60f, p.X + p.Width / 2, 1);
        }

        [Fact]
        public void BarcodeContentTheChosenTypeCannotEncodeIsRefused()
        {
            DrawBarcode code = new DrawBarcode(0, 0);
            FormBarcode dlg = new FormBarcode(code);
            dlg.source.txtContent.Text = "ABC";
            // ITF encodes digits only, so ABC is refused and the default text stays; CODE128
            // accepts it.
            dlg.cboType.SelectedItem = BarcodeLib.TYPE.ITF;
            Assert.NotNull(dlg.TryApply());
            Assert.Equal("12345678", code.Text);

            dlg.cboType.SelectedItem = BarcodeLib.TYPE.CODE128;
            Assert.Null(dlg.TryApply());
            Assert.Equal("ABC", code.Text);
        }

        [Fact]
        public void ImageDialogNeedsAPictureAndKeepsItsRatio()
        {
            DrawImage image = new DrawImage(0, 0);
            image.setRectangle(100, 100);
            FormImages dlg = new FormImages(image);
            Assert.NotNull(dlg.TryApply());

            dlg.SetPicture(new Bitmap(40, 20));
            // A 40 by 20 picture with the ratio kept turns the 100 by 100 box into 100 by 50: the
            // width stays and the height follows the picture's 2:1 ratio.
            dlg.chkRatio.Checked = true;
            Assert.Null(dlg.TryApply());
            Assert.Equal(new SizeF(100, 50), image.Rectangle.Size);
        }

        [Fact]
        public void RfidDialogWritesSerialNumbersAndReloadsWhenShownAgain()
        {
            Main main = new Main();
            // The RFID dialog is given a canvas that is set as the Main's drawArea and initialized
            // before use.
            DrawArea area = main.drawArea = new DrawArea(main);
            area.Initialize(main, null);
            FormRFID dlg = new FormRFID(area);
            dlg.source.rbNumber.Checked = true;
            dlg.source.txtFirst.Text = "5";
            // Numbering starts at 5 with three records, and no step is set. Record 2 is 5 + 2 = 7.
            dlg.source.numCount.Value = 3;
            Assert.Null(dlg.TryApply());
            Assert.True(area.isRFIDLabel && area.isEdit);
            Assert.Equal(DrawArea.RFIDTextType.number, area.GetRFIDTextType);
            Assert.Equal(3, area.RfidNumberList.Rows.Count);
            Assert.Equal("7", area.GetRFIDString(2));

            area.GetRFIDTextType = DrawArea.RFIDTextType.common;
            area.RfidString = "TAG";
            // Showing the dialog reloads its controls from the canvas, so the switch to common
            // with TAG must appear there.
            dlg.Show();
            Assert.True(dlg.source.rbCommon.Checked);
            Assert.Equal("TAG", dlg.source.txtContent.Text);
            dlg.Close();
        }
    }
}
