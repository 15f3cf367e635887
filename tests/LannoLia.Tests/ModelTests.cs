/*
 * Exercises the label model directly: binary round trips of Layers, loading a 2-D code saved
 * without a Height entry, z-order moves and draw order, text spacing, cut/copy/paste, and
 * undo/redo through UndoManager. Doc builds a one-layer document whose index 0 is the topmost
 * object. Order spells the list order as letters for compact assertions.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DrawTools;
using Xunit;

namespace LannoLia.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Add inserts at index 0, so adding in reverse leaves the list in argument order: Doc(a,
        /// b, c) gives a, b, c.
        /// </summary>
        private static Layers Doc(params DrawObject[] top)
        {
            Layers layers = new Layers();
            for (int i = top.Length - 1; i >= 0; i--)
            {
                layers[0].Graphics.Add(top[i]);
            }
            return layers;
        }

        private static string Order(GraphicsList g, params DrawObject[] names)
        {
            string s = "";
            for (int i = 0; i < g.Count; i++)
            {
                // Each object becomes a letter from its position in names: names[0] is 'a',
                // names[1] is 'b'. An object not in names gives IndexOf -1, which becomes '`'.
                s += (char)('a' + System.Array.IndexOf(names, g[i]));
            }
            return s;
        }

        [Fact]
        public void DocumentSurvivesBinaryRoundTrip()
        {
            Layers doc = Doc(new DrawLine(1, 2, 30, 40), new DrawRectangle(5, 6, 70, 80), new DrawZhixian(9, 10, 9, 50));
            doc.layer.isDDF = true;
            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, doc);
            ms.Position = 0;
            Layers back = (Layers)new BinaryFormatter().Deserialize(ms);

            GraphicsList g = back[0].Graphics;
            Assert.Equal(3, g.Count);
            Assert.IsType<DrawLine>(g[0]);
            Assert.IsType<DrawRectangle>(g[1]);
            Assert.IsType<DrawZhixian>(g[2]);
            // DrawLine's arguments are end points, and getPoints gives the start point and the
            // difference: 30-1 = 29 and 40-2 = 38. DrawZhixian likewise gives width 0 and height
            // 50-10 = 40.
            Assert.Equal(new RectangleF(1, 2, 29, 38), g[0].getPoints());
            Assert.Equal(new RectangleF(5, 6, 70, 80), g[1].getPoints());
            Assert.Equal(new RectangleF(9, 10, 0, 40), g[2].getPoints());
            // After loading, layer must be the very layer at index 0, not a separate copy.
            Assert.Same(back[0], back.layer);
            Assert.True(back.layer.isDDF);
            // History belongs to the document instance, as the ClearHistory test shows, so the
            // deserialized document starts with none.
            Assert.False(new UndoManager(back).CanUndo);
        }

        // 没有 Height 项的文件（代码仍读这种文件）：2-D 码照样读出它的列和码制
        [Fact]
        public void CodeSavedWithoutHeightKeepsItsColumnsAndType()
        {
            // SaveToStream names its entries with the two index arguments, here 0 and 0, which is
            // why the height entry is called "Height0-0".
            var saved = new System.Runtime.Serialization.SerializationInfo(typeof(DrawQRCode), new System.Runtime.Serialization.FormatterConverter());
            new DrawQRCode(0, 0) { ShowCodeType = DrawQRCode.CodeType.PDF417, ValueColumnList = new System.Collections.ArrayList { "Code" } }.SaveToStream(saved, 0, 0);
            var old = new System.Runtime.Serialization.SerializationInfo(typeof(DrawQRCode), new System.Runtime.Serialization.FormatterConverter());
            foreach (System.Runtime.Serialization.SerializationEntry e in saved)
            {
                // Copying every entry except the height entry imitates a file written without it.
                if (e.Name != "Height0-0") old.AddValue(e.Name, e.Value, e.ObjectType);
            }
            DrawQRCode back = new DrawQRCode();
            back.LoadFromStream(old, 0, 0);
            Assert.Equal(DrawQRCode.CodeType.PDF417, back.ShowCodeType);
            Assert.Equal(new System.Collections.ArrayList { "Code" }, back.ValueColumnList);
        }

        [Fact]
        public void ZOrderMovesKeepOthersInOrder()
        {
            DrawRectangle a = new DrawRectangle(), b = new DrawRectangle(), c = new DrawRectangle(), d = new DrawRectangle();
            GraphicsList g = Doc(a, b, c, d)[0].Graphics;
            c.Selected = true;
            // Index 0 is the front. With c at index 2, FirstOne moves it one step forward (acbd),
            // Front moves it to index 0 (cabd), BackOne moves it one step back (acbd), and Back
            // moves it to the end (abdc).
            g.MoveSelectionToFirstOne();
            Assert.Equal("acbd", Order(g, a, b, c, d));
            g.MoveSelectionToFront();
            Assert.Equal("cabd", Order(g, a, b, c, d));
            g.MoveSelectionToBackOne();
            Assert.Equal("acbd", Order(g, a, b, c, d));
            g.MoveSelectionToBack();
            Assert.Equal("abdc", Order(g, a, b, c, d));
        }

        [Fact]
        public void TopmostObjectIsDrawnLast()
        {
            DrawRectangle top = new DrawRectangle(0, 0, 10, 10) { Filled = true, FillColor = Color.Red };
            DrawRectangle under = new DrawRectangle(0, 0, 10, 10) { Filled = true, FillColor = Color.Blue };
            using (Bitmap bmp = new Bitmap(20, 20))
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                // Both rectangles cover (5, 5). The red one is at index 0, so it shows only if the
                // list is drawn from the last index to the first.
                Doc(top, under)[0].Graphics.Draw(gr);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            }
        }

        private static int RightmostInk(string s, int align, int mdq)
        {
            DrawText text = new DrawText(0, 0, 300, 40, s, new Font("DejaVu Sans", 20f), Color.Black) { align = align, mdq = mdq };
            using (Bitmap bmp = new Bitmap(300, 40))
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                text.Draw(gr);
                // Columns are scanned from the right, and the first one holding a pixel with alpha
                // over 128 is the right edge of the ink. Column 0 is not checked, and 0 is
                // returned when no ink is found.
                for (int x = 299; x > 0; x--)
                {
                    for (int y = 0; y < 40; y++)
                    {
                        if (bmp.GetPixel(x, y).A > 128) return x;
                    }
                }
            }
            return 0;
        }

        // left-aligned text (align 0) and justified text without gaps (align 3, mdq 0): a space moves what follows
        [Theory]
        [InlineData(0, 3)]
        [InlineData(3, 0)]
        public void SpaceInTextAdvancesTheFollowingCharacters(int align, int mdq)
        {
            // A margin of more than 3 pixels means the space really pushes "B" to the right,
            // instead of being dropped or squeezed out.
            Assert.True(RightmostInk("A B", align, mdq) > RightmostInk("AB", align, mdq) + 3);
        }

        [Fact]
        public void PasteSelectsOffsetCopiesOnTop()
        {
            DrawRectangle a = new DrawRectangle(10, 10, 20, 20) { Selected = true };
            GraphicsList g = Doc(a)[0].Graphics;
            // Cutting removes a, and pasting returns fresh copies that are selected and shifted by
            // 5 in x and y: (10,10) becomes (15,15).
            System.Collections.ArrayList pasted = g.pasteSelection(g.CutSelection());

            Assert.Equal(1, g.Count);
            Assert.Same(pasted[0], g[0]);
            Assert.NotSame(a, g[0]);
            Assert.True(g[0].Selected);
            Assert.Equal(new RectangleF(15, 15, 20, 20), g[0].getPoints());
            // Pasting the pasted list again shifts by another 5, to (20,20), and leaves only the
            // newest copy selected.
            g.pasteSelection(pasted);
            Assert.Equal(1, g.SelectionCount);
            Assert.Equal(new RectangleF(20, 20, 20, 20), g.GetSelectedObject(0).getPoints());
        }

        // 复制粘贴：流水号文本接着原来的流水号，PDF417 仍取流水号，2-D 码与条码保留码制
        [Fact]
        public void CopiesKeepTheirSerialNumbersSourceAndSymbology()
        {
            Common.DataSource = new System.Data.DataTable();
            DrawText serial = new DrawText(0, 0) { GetTextType = DrawObject.TextType.number, seq = new Sequence { SequenceFirst = "100" }, Selected = true };
            DrawPDF417 pdf = new DrawPDF417(0, 40) { GetTextType = DrawObject.TextType.number, Selected = true };
            DrawQRCode matrix = new DrawQRCode(0, 80) { ShowCodeType = DrawQRCode.CodeType.DataMatrix, Selected = true };
            DrawBarcode bar = new DrawBarcode(0, 120) { Type = BarcodeLib.TYPE.CODE128, Selected = true };
            GraphicsList g = Doc(serial, pdf, matrix, bar)[0].Graphics;
            // The copies come back in list order, which Doc set to serial, pdf, matrix, bar.
            System.Collections.ArrayList copies = g.pasteSelection(g.CopySelection());
            using (Bitmap bmp = new Bitmap(100, 40))
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                ((DrawText)copies[0]).Draw(gr);
            }
            // Drawing the copy fills TheText from its sequence, whose first value is "100".
            Assert.Equal("100", ((DrawText)copies[0]).TheText);
            Assert.Equal(DrawObject.TextType.number, ((DrawPDF417)copies[1]).GetTextType);
            Assert.Equal(DrawQRCode.CodeType.DataMatrix, ((DrawQRCode)copies[2]).ShowCodeType);
            Assert.Equal(BarcodeLib.TYPE.CODE128, ((DrawBarcode)copies[3]).Type);
        }

        [Fact]
        public void ChangeStateUndoRedoRestoresExactStateInPlace()
        {
            DrawRectangle rect = new DrawRectangle(10, 20, 30, 40) { Selected = true, Locked = true };
            DrawLine line = new DrawLine(0, 0, 10, 3) { Selected = true };
            Layers doc = Doc(rect, line);
            UndoManager undo = new UndoManager(doc);
            // The command records the selected objects' state when it is constructed, before the
            // changes below, and NewState records the state after them.
            CommandChangeState cmd = new CommandChangeState(doc);
            rect.Rectangle = new RectangleF(1.5f, 2, 3, 4);
            line.setLineRotate(33);
            // The line's state after rotation is captured rather than written out, because the
            // rotation computes it.
            RectangleF lineAfter = line.getPoints();
            cmd.NewState(doc);
            undo.AddCommandToHistory(cmd);

            undo.Undo();
            Assert.Equal(new RectangleF(10, 20, 30, 40), rect.getPoints());
            Assert.Equal(new RectangleF(0, 0, 10, 3), line.getPoints());
            Assert.True(rect.Locked);
            // Undo restores the old state into the same object at the same index, not into a
            // replacement.
            Assert.Same(rect, doc[0].Graphics[0]);
            undo.Redo();
            Assert.Equal(new RectangleF(1.5f, 2, 3, 4), rect.getPoints());
            Assert.Equal(lineAfter, line.getPoints());
        }

        [Fact]
        public void ChangeStateWithoutNewStateRedoesTheStateBeforeUndo()
        {
            DrawRectangle rect = new DrawRectangle(10, 20, 30, 40) { Selected = true };
            Layers doc = Doc(rect);
            UndoManager undo = new UndoManager(doc);
            // No NewState call is made here, so Undo must record the current state itself, the
            // rectangle moved to (15, 25), for Redo to restore.
            undo.AddCommandToHistory(new CommandChangeState(doc));
            rect.Move(5, 5);
            undo.Undo();
            Assert.Equal(new RectangleF(10, 20, 30, 40), rect.getPoints());
            undo.Redo();
            Assert.Equal(new RectangleF(15, 25, 30, 40), rect.getPoints());
        }

        [Fact]
        public void DeleteUndoReinsertsAtTheSameIndexAndCancelledDeleteIsNotDuplicated()
        {
            DrawRectangle a = new DrawRectangle(), b = new DrawRectangle(), c = new DrawRectangle();
            Layers doc = Doc(a, b, c);
            GraphicsList g = doc[0].Graphics;
            a.Selected = c.Selected = true;
            UndoManager undo = new UndoManager(doc);
            // The command is created before deleting, so it captures a at index 0 and c at index
            // 2, and Undo can reinsert them exactly there.
            undo.AddCommandToHistory(new CommandDelete(doc));
            g.DeleteSelection();
            Assert.Equal("b", Order(g, a, b, c));
            undo.Undo();
            Assert.Equal("abc", Order(g, a, b, c));
            undo.Redo();
            Assert.Equal("b", Order(g, a, b, c));

            b.Selected = true;
            // This command is recorded, but nothing is deleted after it, so its Undo must not
            // insert a second b.
            undo.AddCommandToHistory(new CommandDelete(doc));
            undo.Undo();
            Assert.Equal("b", Order(g, a, b, c));
        }

        [Fact]
        public void ClearHistoryActsOnTheDocumentsSharedHistory()
        {
            Layers doc = Doc(new DrawRectangle { Selected = true });
            // UndoManagers built on the same document share one history, while a manager on
            // another document has its own.
            UndoManager canvas = new UndoManager(doc);
            canvas.AddCommandToHistory(new CommandChangeState(doc));
            Assert.False(new UndoManager(new Layers()).CanUndo);
            Assert.True(new UndoManager(doc).CanUndo);

            new UndoManager(doc).ClearHistory();
            Assert.False(canvas.CanUndo);
        }
    }
}
