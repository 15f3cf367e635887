/*
 * Drives the main window and its label documents through their command and dialog handlers,
 * reaching private ones by reflection. The scenarios are reloading and choosing a data source,
 * saving and reopening labels, refusing unexpected types on load, cancelled saves, closes and
 * opens, undo after a cancelled delete and after layout commands, font-size validation, label
 * settings, and the template chooser. Modal message boxes and dialogs are answered automatically
 * from Application.Idle, so a test fails instead of waiting for a user. Static Common state such
 * as DataSource, TempletType and NoClose is shared by all tests, so each test that changes it
 * restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DrawTools;
using excelinput2;
using NPOI.HSSF.UserModel;
using Xunit;

namespace LannoLia.Tests
{
    public class MainDialogTests
    {
        /// <summary>
        /// Builds a label document with no main window by attaching a new DrawArea and initializing
        /// it with null as its second argument.
        /// </summary>
        private static Main NewDocument()
        {
            Main main = new Main();
            main.drawArea = new DrawArea(main);
            main.drawArea.Initialize(main, null);
            return main;
        }

        private static object Call(MainForm form, string method, params object[] args)
        {
            // The method is found by the runtime types of the given arguments, and a null argument
            // is matched as object. For example, Call(form, h, null, EventArgs.Empty) looks up
            // h(object, EventArgs), and Call(form, "CommandSave") finds the parameterless
            // overload.
            return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType()), null).Invoke(form, args);
        }

        // runs action while the message boxes and dialogs it shows are answered in turn; one more than given is answered No and fails
        private static void Answering(Action action, params DialogResult[] answers)
        {
            // Idle is raised while a modal dialog's message loop runs. The handler finds the first
            // modal form not yet answered and sets its DialogResult, which ends that ShowDialog
            // with the queued value. The asked list makes sure each form is answered only once.
            Queue<DialogResult> left = new Queue<DialogResult>(answers);
            List<Form> asked = new List<Form>();
            EventHandler answer = delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && !asked.Contains(f))
                    {
                        asked.Add(f);
                        f.DialogResult = left.Count > 0 ? left.Dequeue() : DialogResult.No;
                        return;
                    }
                }
            };
            Application.Idle += answer;
            // The handler is removed in finally so that it cannot answer dialogs in later tests,
            // even when the action throws.
            try { action(); } finally { Application.Idle -= answer; }
            // The counts must match exactly, so a dialog that never appears fails the test just as
            // an extra one does.
            Assert.Equal(answers.Length, asked.Count);
        }

        /// <summary>
        /// Writes a one-column sheet with the header "Name" and a single data row, so a rewrite at
        /// the same path swaps the data underneath the document.
        /// </summary>
        private static void Workbook(string path, string name)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(name);
            using (FileStream fs = File.Create(path)) book.Write(fs);
        }

        // 设置>更新数据库: a workbook that was moved away keeps the old rows, one put back gives its new rows
        [Fact]
        public void ReloadKeepsTheDataWhileTheWorkbookIsMissing()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            Workbook(path, "pen");
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                // Apply returns null on success; here it reads sheet 0 with its header row into
                // Common.DataSource.
                Assert.Null(new DataSourceSettingDialogNew((Main)form.ActiveMdiChild).Apply(path, 0, true));
                MethodInfo reload = typeof(MainForm).GetMethod("更新数据库ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                // With the workbook gone, the reload handler must keep the rows it already has
                // instead of clearing them or failing.
                File.Delete(path);
                reload.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
                Workbook(path, "ink");
                reload.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal("ink", Common.DataSource.Rows[0][0].ToString());
            }
            finally
            {
                // Common.DataSource is static, so it is cleared for the tests that follow.
                Common.DataSource = null;
                form.Dispose();
                File.Delete(path);
            }
        }

        // 文件>保存 then 文件>打开 through the main window: Main's own save and load handlers write and read the label
        [Fact]
        public void SavedLabelOpensWithItsObjectsSizeAndData()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ctm");
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                Main doc = (Main)form.ActiveMdiChild;
                // Non-default width and height let the reopened label prove that its size was
                // saved.
                doc.drawArea.W = 70;
                doc.drawArea.H = 50;
                GraphicsList g = doc.drawArea.TheLayers[0].Graphics;
                // Two lines joined by CRLF check that line breaks and Chinese text survive the
                // file.
                g.Add(new DrawText(10, 10, 80, 20, "", new Font("DejaVu Sans", 12f), Color.Black) { dtype = 1, TheText = "标签\r\n二行" });
                g.Add(new DrawBarcode(10, 40) { Text = "A-42" });
                g.Add(new DrawLine(5, 100, 150, 100));
                Common.DataSource = new DataTable();
                Common.DataSource.Columns.Add("Name");
                Common.DataSource.Rows.Add("pen");
                // Setting the private file name gives CommandSave a target path, and no dialog is
                // answered in this test.
                typeof(DocToolkit.DocManager).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(doc.DocManager, path);
                typeof(MainForm).GetMethod("CommandSave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                // Clearing the data source before opening proves that the rows come back from the
                // file and not from memory.
                Common.DataSource = null;
                typeof(MainForm).GetMethod("CommandOpen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null).Invoke(form, new object[] { path });

                Main opened = (Main)form.ActiveMdiChild;
                Assert.NotSame(doc, opened);
                Assert.Equal(new[] { 70, 50 }, new[] { opened.drawArea.W, opened.drawArea.H });
                GraphicsList back = opened.drawArea.TheLayers[0].Graphics;
                Assert.Equal(3, back.Count);
                for (int i = 0; i < 3; i++)
                {
                    Assert.IsType(g[i].GetType(), back[i]);
                    Assert.Equal(g[i].getPoints(), back[i].getPoints());
                }
                // Add puts each new object at index 0, so the text added first ends up at index 2,
                // the barcode at 1 and the line at 0.
                Assert.Equal("标签\r\n二行", ((DrawText)back[2]).TheText);
                Assert.Equal("A-42", ((DrawBarcode)back[1]).Text);
                Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
            }
            finally
            {
                Common.DataSource = null;
                form.Dispose();
                File.Delete(path);
            }
        }

        // a label file holds only the program's own types and the few framework ones it saves: the shipped template opens, a foreign type is refused
        [Fact]
        public void LabelFileOpensOnlyWithTheTypesLabelsHold()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ctm");
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                Main doc = (Main)form.ActiveMdiChild;
                // The shipped template sits in Templates beside the program assembly and holds
                // three objects.
                Assert.True(doc.DocManager.OpenDocument(Path.Combine(Path.GetDirectoryName(typeof(Main).Assembly.Location), "Templates", "示例标签.ctm")));
                Assert.Equal(3, doc.drawArea.TheLayers[0].Graphics.Count);
                DrawText text = new DrawText(10, 10, 80, 20, "x", new Font("DejaVu Sans", 12f), Color.Black);
                // A StringBuilder in ValueColumnList is not one of the types a label holds. Saving
                // still succeeds, but reopening must show one message, answered OK here, and
                // OpenDocument must return false.
                text.ValueColumnList.Add(new System.Text.StringBuilder("Name"));
                doc.drawArea.TheLayers[0].Graphics.Add(text);
                typeof(DocToolkit.DocManager).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(doc.DocManager, path);
                Assert.True(doc.DocManager.SaveDocument(DocToolkit.DocManager.SaveType.Save));
                // Starting at true means the assertion passes only if OpenDocument really returned
                // false.
                bool opened = true;
                Answering(() => opened = doc.DocManager.OpenDocument(path), DialogResult.OK);
                Assert.False(opened);
            }
            finally
            {
                Common.DataSource = null;
                form.Dispose();
                File.Delete(path);
            }
        }

        // 文件>保存 and closing with 是 (save), each with the Save As dialog cancelled: the label stays edited and open
        [Fact]
        public void CancelledSaveKeepsTheLabelEditedAndOpen()
        {
            MainForm form = new NativePrintTests.Shell();
            Main doc = null;
            try
            {
                form.Show();
                form.CommandNew();
                doc = (Main)form.ActiveMdiChild;
                // isEdit marks unsaved changes. TempletType 1 is the value the chooser gives
                // shipped templates, and it makes saving go through the Save As dialog that is
                // cancelled below.
                doc.drawArea.isEdit = true;
                Common.TempletType = 1;
                Answering(() => Call(form, "CommandSave"), DialogResult.Cancel);
                Assert.True(doc.drawArea.isEdit);
                // Closing first asks whether to save (answered Yes), then shows Save As (answered
                // Cancel). The close must then be abandoned, leaving the label undisposed and
                // active.
                Answering(() => doc.Close(), DialogResult.Yes, DialogResult.Cancel);
                Assert.False(doc.IsDisposed);
                Assert.Same(doc, form.ActiveMdiChild);
            }
            finally
            {
                // Restores the static flags and clears isEdit so that teardown disposes the form
                // with an unedited label.
                Common.TempletType = 0;
                Common.NoClose = false;
                doc.drawArea.isEdit = false;
                form.Dispose();
            }
        }

        // opening a template over an edited label asks once to save it; 取消 keeps it and opens nothing
        [Fact]
        public void OpeningOverAnEditedLabelAsksOnceAndCancelKeepsIt()
        {
            MainForm form = new NativePrintTests.Shell();
            Main doc = null;
            try
            {
                form.Show();
                form.CommandNew();
                doc = (Main)form.ActiveMdiChild;
                doc.drawArea.isEdit = true;
                // Only one dialog, the save prompt, is expected; answering it Cancel must stop the
                // open entirely.
                Answering(() => Call(form, "CommandOpen", Path.Combine(Path.GetDirectoryName(typeof(Main).Assembly.Location), "Templates", "示例标签.ctm")), DialogResult.Cancel);
                Assert.Same(doc, form.ActiveMdiChild);
                Assert.Single(form.MdiChildren);
            }
            finally
            {
                Common.NoClose = false;
                doc.drawArea.isEdit = false;
                form.Dispose();
            }
        }

        // opening a template over two unedited labels closes both and leaves only the template
        [Fact]
        public void OpeningOverTwoLabelsClosesBothAndOpensTheTemplate()
        {
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                // Both labels are new and unedited, and no answers are queued, so the open must
                // close them without asking.
                form.CommandNew();
                Call(form, "CommandOpen", Path.Combine(Path.GetDirectoryName(typeof(Main).Assembly.Location), "Templates", "示例标签.ctm"));
                Main opened = (Main)Assert.Single(form.MdiChildren);
                Assert.Equal(3, opened.drawArea.TheLayers[0].Graphics.Count);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void CancelledDeleteLeavesNothingToUndo()
        {
            // The document has no main window; the delete asks for confirmation, which Cancel
            // refuses.
            Main main = NewDocument();
            main.drawArea.TheLayers[0].Graphics.Add(new DrawRectangle(10, 10, 40, 20) { Selected = true });
            Answering(main.delcommand, DialogResult.Cancel);
            Assert.Equal(1, main.drawArea.TheLayers[0].Graphics.Count);
            // No undo entry may remain for a delete that did not happen.
            Assert.False(main.drawArea.CanUndo);
        }

        // 排版: aligning to the top edge, spacing evenly and moving to the front, each undone and redone
        [Theory]
        [InlineData("toptoolStripButton_Click", false)]
        [InlineData("wequidistantButton_Click", false)]
        [InlineData("firstButton_Click", true)]
        public void LayoutCommandsUndoAndRedo(string handler, bool lastOnly)
        {
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                DrawArea area = ((Main)form.ActiveMdiChild).drawArea;
                GraphicsList g = area.TheLayers[0].Graphics;
                // The rectangles become (100,55,20,10), (30,20,10,10) and (0,5,10,10). Because Add
                // inserts at index 0, the one at x 100 ends up last, at the back. Their different
                // tops give top alignment something to move. Their gaps of 20 and 60 give even
                // spacing something to change. With lastOnly, only that back rectangle is
                // selected, so moving it to the front changes the order.
                foreach (int x in new[] { 100, 30, 0 })
                {
                    g.Add(new DrawRectangle(x, x / 2 + 5, x == 100 ? 20 : 10, 10) { Selected = !lastOnly || x == 100 });
                }
                // Joining every object's points in list order catches reordering as well as moves.
                Func<string> state = delegate
                {
                    string s = "";
                    for (int i = 0; i < g.Count; i++) s += g[i].getPoints() + ";";
                    return s;
                };
                string before = state();
                Call(form, handler, null, EventArgs.Empty);
                string after = state();
                Assert.NotEqual(before, after);
                // Undo must restore the exact earlier state, and Redo must give back exactly the
                // state the command produced.
                area.Undo();
                Assert.Equal(before, state());
                area.Redo();
                Assert.Equal(after, state());
            }
            finally
            {
                form.Dispose();
            }
        }

        // a font size of 0 typed into the toolbar box is refused like one over 400
        [Fact]
        public void ZeroFontSizeIsRefused()
        {
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                DrawText text = new DrawText(10, 10, 80, 20, "x", new Font("DejaVu Sans", 12f), Color.Black) { Selected = true };
                form.drawArea.TheLayers[0].Graphics.Add(text);
                // The toolbar's private "size" combo box is filled in as if the user had typed
                // into it.
                ToolStripComboBox size = (ToolStripComboBox)typeof(MainForm).GetField("size", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                size.Text = "0";
                typeof(MainForm).GetMethod("fontfamily_Size", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(12f, text.TheFont.Size);
                // Refusing the size keeps the font at 12 and puts "12" back into the box.
                Assert.Equal("12", size.Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void DataSourceDialogReadsTheChosenSheetIntoTheDocument()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            HSSFWorkbook book = new HSSFWorkbook();
            // Sheet1 is a decoy; the wanted data is on "Goods", at sheet index 1.
            book.CreateSheet("Sheet1").CreateRow(0).CreateCell(0).SetCellValue("x");
            var sheet = book.CreateSheet("Goods");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
            sheet.GetRow(0).CreateCell(1).SetCellValue("Code");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("pen");
            using (FileStream fs = File.Create(path)) book.Write(fs);
            Main main = NewDocument();
            var dlg = new DataSourceSettingDialogNew(main);

            // An empty path and an empty temp file that is not a workbook must both return an
            // error rather than null.
            Assert.NotNull(dlg.Apply("", 0, true));
            Assert.NotNull(dlg.Apply(Path.GetTempFileName(), 0, true));
            Assert.Null(dlg.Apply(path, 1, true));

            Assert.Equal("Name,Code", Common.DataSource.Columns[0].ColumnName + "," + Common.DataSource.Columns[1].ColumnName);
            Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
            // On success the document remembers the workbook path and the sheet name, and is
            // marked edited.
            Assert.Equal(path, main.ExcelPath);
            Assert.Equal("Goods", main.TableName);
            Assert.True(main.drawArea.isEdit);
        }

        [Fact]
        public void LabelSettingsResizeTheLabelAndKeepDdfInStep()
        {
            Main main = NewDocument();
            DrawRectangle r = new DrawRectangle(10, 10, 40, 20);
            main.drawArea.TheLayers[0].Graphics.Add(r);
            // As the assertions show, the arguments are width 80, height 50, direction 90, DDF on,
            // and ddfJX 3.
            new Labelset(main, null).Apply(80, 50, 90, true, 3);

            Assert.Equal(new[] { 80, 50, 90 }, new[] { main.drawArea.W, main.drawArea.H, main.drawArea.direct });
            // Turning by 90 degrees gives the rectangle a rotation of 90 and swaps its 40×20 size
            // to 20×40.
            Assert.Equal(new[] { 90f, 20, 40, 90 }, new[] { r.Rotation, r.Rectangle.Width, r.Rectangle.Height, r.direct });
            Assert.Equal(new[] { 80, 50 }, new[] { Common.LableWidth, Common.LableHeight });
            // The DDF flag and ddfJX are kept both on the document's layer and in the static
            // Common fields.
            Assert.True(main.drawArea._layers.layer.isDDF && Common.isDDF);
            Assert.Equal(3, main.drawArea._layers.layer.ddfJX);
            Assert.Equal(3, Common.ddfJX);
            Assert.True(main.drawArea.isEdit);
        }

        // one OK that changes size and direction leaves the objects where ruler-corner turns and a resize do:
        // away from 0° the turn follows the resize, back to 0° it comes before it
        [Fact]
        public void LabelSettingsPlaceObjectsAsRulerTurnsAndResizing()
        {
            // docs[0] changes size and direction in one OK each time. docs[1] reaches the same
            // state through ruler-corner clicks and size-only settings, so that both documents can
            // be compared.
            Main[] docs = { NewDocument(), NewDocument() };
            foreach (Main doc in docs)
            {
                doc.drawArea.TheLayers[0].Graphics.Add(new DrawRectangle(10, 10, 40, 20));
                doc.drawArea.TheLayers[0].Graphics.Add(new DrawLine(10, 100, 150, 100));
            }
            Action samePlaces = delegate
            {
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(docs[1].drawArea.TheLayers[0].Graphics[i].getPoints(), docs[0].drawArea.TheLayers[0].Graphics[i].getPoints());
                }
            };
            new Labelset(docs[0], null).Apply(80, 60, 90, false, 0);
            new Labelset(docs[1], null).Apply(80, 60, 0, false, 0);
            // One click takes docs[1] from 0 to 90 degrees, matching docs[0], and here the turn
            // comes after the resize.
            docs[1].Main_MouseClick(null, null);
            samePlaces();
            new Labelset(docs[0], null).Apply(60, 40, 0, false, 0);
            // Three more clicks take 90 degrees on through 180 and 270 back to 0, and the resize
            // that follows matches docs[0] turning back before resizing.
            for (int i = 0; i < 3; i++)
            {
                docs[1].Main_MouseClick(null, null);
            }
            new Labelset(docs[1], null).Apply(60, 40, 0, false, 0);
            samePlaces();
        }

        [Fact]
        public void TemplateChooserMarksShippedTemplatesNew()
        {
            // The constructor never runs, so no window or controls are built, and SuppressFinalize
            // keeps the finalizer off the half-built object.
            MainForm owner = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            GC.SuppressFinalize(owner);
            var chooser = new TempleteForm(owner);
            string shipped = Path.Combine(Application.StartupPath, "Templates", "download", "bank.ctm");

            // An empty path is refused and leaves OpenTempletPath as the empty string.
            Assert.False(chooser.Choose(""));
            Assert.Equal("", owner.OpenTempletPath);
            Assert.True(chooser.Choose(shipped));
            Assert.Equal(shipped, owner.OpenTempletPath);
            // A file under the program's Templates\download folder counts as shipped and sets
            // TempletType to 1, while a file elsewhere sets it to 0.
            Assert.Equal(1, Common.TempletType);
            Assert.True(chooser.Choose(Path.Combine(Path.GetTempPath(), "own.ctl")));
            Assert.Equal(0, Common.TempletType);
        }
    }
}
