/*
 * Drives the label canvas through a test subclass of DrawArea that paints into a bitmap and
 * replays left-button press, move and release. Each test then reads its result from the first
 * layer's object list, the undo and redo history or painted pixels. A label point (x, y) appears
 * on screen at pan plus zoom times the coordinate, and several tests pick their mouse positions
 * from that. Other tests cover line hit-testing and colour, rubber-band selection, serialization
 * of the layers, and RFID content taken from the static Common.DataSource table, which one test
 * replaces.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DrawTools;
using Xunit;

namespace LannoLia.Tests
{
    public class CanvasTests
    {
        private class Canvas : DrawArea
        {
            public Canvas() : base(new Main())
            {
                Initialize(Owner, null);
            }

            /// <summary>
            /// Objects of the first layer. Tests add to this list and inspect it directly, and
            /// tools insert each new object at index 0.
            /// </summary>
            public GraphicsList List { get { return TheLayers[0].Graphics; } }

            public void PaintTo(Graphics g)
            {
                // The clip rectangle covers the whole 400 by 300 bitmap used by the paint test.
                OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 400, 300)));
            }

            /// <summary>
            /// Press, one move and release with the left button. When the start and end points are
            /// equal, this is a plain click.
            /// </summary>
            public void Drag(int x0, int y0, int x1, int y1)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            }
        }

        [Fact]
        public void BackTrackMouseInvertsThePaintTransform()
        {
            Canvas a = new Canvas { Zoom = 3, PanX = 30, PanY = 20 };
            a.List.Add(new DrawRectangle(10, 10, 30, 20) { Filled = true, FillColor = Color.Black });
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    a.PaintTo(g);
                }
                // With zoom 3 and pan (30, 20), nothing is painted left of or above (30, 20), so
                // that pixel keeps the new bitmap's zero alpha; just inside, the label's white
                // background shows.
                Assert.Equal(0, bmp.GetPixel(28, 18).A);
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(31, 21).ToArgb());
                // Label point (25, 20) lies inside the rectangle spanning 10..40 by 10..30 and is
                // painted at (105, 80). BackTrackMouse must invert this: (105 - 30) / 3 = 25 and
                // (80 - 20) / 3 = 20.
                Point inside = new Point(30 + 3 * 25, 20 + 3 * 20);
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(inside.X, inside.Y).ToArgb());
                Assert.Equal(new Point(25, 20), a.BackTrackMouse(inside));
            }
        }

        [Theory]
        [InlineData(DrawArea.DrawToolType.Line, typeof(DrawLine))]
        [InlineData(DrawArea.DrawToolType.Zhixian, typeof(DrawZhixian))]
        [InlineData(DrawArea.DrawToolType.Rectangle, typeof(DrawRectangle))]
        [InlineData(DrawArea.DrawToolType.Text, typeof(DrawText))]
        [InlineData(DrawArea.DrawToolType.BarCode, typeof(DrawBarcode))]
        [InlineData(DrawArea.DrawToolType.QRCode, typeof(DrawQRCode))]
        [InlineData(DrawArea.DrawToolType.PDF417, typeof(DrawPDF417))]
        public void ToolClickAddsItsObjectAtTheLabelPointAndUndoRemovesIt(DrawArea.DrawToolType tool, Type type)
        {
            // With zoom 2 and pan (30, 20), a click at screen (130, 60) lands on label point ((130
            // - 30) / 2, (60 - 20) / 2) = (50, 20), where every tool puts its new object's corner.
            Canvas a = new Canvas { Zoom = 2, PanX = 30, PanY = 20, ActiveTool = tool };
            a.Drag(130, 60, 130, 60);

            Assert.IsType(type, a.List[0]);
            Assert.Equal(new PointF(50, 20), a.List[0].getPoints().Location);
            // After placing, the object is selected, the canvas is marked as edited and the tool
            // falls back to the pointer; the placement is one undo step.
            Assert.True(a.List[0].Selected && a.isEdit);
            Assert.Equal(DrawArea.DrawToolType.Pointer, a.ActiveTool);
            a.Undo();
            Assert.Equal(0, a.List.Count);
            a.Redo();
            Assert.Equal(1, a.List.Count);
        }

        [Theory]
        [InlineData(70, 40, 20, 10)]
        [InlineData(51, 31, 80, 40)]
        public void RectangleToolTakesTheDraggedSizeOrADefaultForAClick(int x1, int y1, float w, float h)
        {
            Canvas a = new Canvas { ActiveTool = DrawArea.DrawToolType.Rectangle };
            // Without zoom or pan, screen and label points coincide. A drag to (70, 40) gives 20
            // by 10, while a one-pixel drag to (51, 31) counts as a click and gets the default 80
            // by 40.
            a.Drag(50, 30, x1, y1);
            Assert.Equal(new RectangleF(50, 30, w, h), a.List[0].getPoints());
        }

        [Fact]
        public void PointerDragMovesSelectionUndoRestoresAndLockedObjectsStay()
        {
            Canvas a = new Canvas();
            DrawRectangle r = new DrawRectangle(10, 10, 40, 20);
            a.List.Add(r);
            // The press at (20, 20) hits the rectangle, so the drag moves it by (10, 5) to (20,
            // 15).
            a.Drag(20, 20, 30, 25);
            Assert.Equal(new RectangleF(20, 15, 40, 20), r.getPoints());
            a.Undo();
            Assert.Equal(new RectangleF(10, 10, 40, 20), r.getPoints());

            // A locked object ignores the same drag and records nothing. The earlier move was
            // undone, so nothing is left to undo, yet the ignored drag did not clear the redo
            // history.
            r.Locked = true;
            a.Drag(20, 20, 30, 25);
            Assert.Equal(new RectangleF(10, 10, 40, 20), r.getPoints());
            Assert.False(a.CanUndo);
            Assert.True(a.CanRedo);
        }

        [Fact]
        public void PointerResizesTheSingleSelectionByItsHandle()
        {
            Canvas a = new Canvas();
            DrawRectangle r = new DrawRectangle(10, 10, 40, 20) { Selected = true };
            a.List.Add(r);
            // (50, 30) is the bottom right corner of the selected 40 by 20 rectangle at (10, 10).
            // Dragging it by (20, 20) gives 60 by 40 while the top left corner stays put.
            a.Drag(50, 30, 70, 50);
            Assert.Equal(new RectangleF(10, 10, 60, 40), r.getPoints());
            a.Undo();
            Assert.Equal(new RectangleF(10, 10, 40, 20), r.getPoints());

            // a picture object still without its bitmap keeps its ratio flag on; the second drag resizes
            Canvas b = new Canvas();
            DrawImage empty = new DrawImage(10, 10) { Selected = true };
            empty.setRectangle(40, 20);
            b.List.Add(empty);
            b.Drag(50, 30, 70, 50);
            b.Drag(50, 30, 70, 50);
            Assert.Equal(new RectangleF(10, 10, 60, 40), empty.getPoints());
        }

        [Fact]
        public void FormatToolPressOnAHandleOfTheSelectionKeepsItSelectedForResizing()
        {
            Canvas a = new Canvas();
            DrawRectangle r = new DrawRectangle(10, 10, 40, 20) { Selected = true };
            a.List.Add(r);
            ToolFormat tool = new ToolFormat();
            // The press lands on the selected rectangle's bottom right corner, which is handle 5
            // in its numbering. The selection must survive the press so that a following drag can
            // resize it.
            tool.OnMouseDown(a, new MouseEventArgs(MouseButtons.Left, 1, 50, 30, 0));
            Assert.Equal(5, tool.ResizedObjectHandle);
            Assert.True(r.Selected);
        }

        [Fact]
        public void ImageToolDropsItsObjectWhenTheChosenFileIsNoImage()
        {
            // The file has an image extension but text content, so it cannot load as a picture.
            string bad = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "not-an-image.png");
            System.IO.File.WriteAllText(bad, "text");
            Canvas a = new Canvas { ActiveTool = DrawArea.DrawToolType.Image };
            // answers the file dialog with the file, then the message with OK
            Timer t = new Timer { Interval = 200 };
            t.Tick += delegate
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text == "");
                    if (name != null) name.Text = bad;
                    f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "OK")?.PerformClick();
                }
            };
            t.Start();
            a.Drag(20, 20, 20, 20);
            t.Dispose();
            // The image object placed by the click is removed again, and the tool still returns to
            // the pointer.
            Assert.Equal(0, a.List.Count);
            Assert.Equal(DrawArea.DrawToolType.Pointer, a.ActiveTool);
        }

        [Fact]
        public void PointerClickSelectsSlantedAndStraightLines()
        {
            Canvas a = new Canvas();
            DrawLine line = new DrawLine(10, 10, 50, 30);
            DrawZhixian straight = new DrawZhixian(10, 60, 50, 60);
            a.List.Add(line);
            a.List.Add(straight);
            // At x = 31 the slanted line from (10, 10) to (50, 30) is at y = 20.5, so a click 1.5
            // pixels off still hits it. The next click, 2 pixels below the straight line at y =
            // 60, selects that line and clears the first selection.
            a.Drag(31, 22, 31, 22);
            Assert.True(line.Selected && !straight.Selected);
            a.Drag(30, 62, 30, 62);
            Assert.True(straight.Selected && !line.Selected);
        }

        [Fact]
        public void StraightLineKeepsItsColourThroughSaveAndLoad()
        {
            Canvas a = new Canvas { ActiveTool = DrawArea.DrawToolType.Zhixian };
            a.Drag(20, 20, 20, 20);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The layers go through a BinaryFormatter round trip, and the straight line placed by
            // the tool must come back black.
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, a.TheLayers);
            ms.Position = 0;
            Layers back = (Layers)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(ms);
            Assert.Equal(Color.Black.ToArgb(), back[0].Graphics[0].Color.ToArgb());
        }

        [Fact]
        public void LinesDrawInTheirColourAndBlackWhenItHasNoAlpha()
        {
            DrawLine slanted = new DrawLine(0, 0, 20, 20) { Color = Color.Red };
            // Color.FromArgb(0) has zero alpha, and a line with such a colour must still be drawn,
            // in black.
            DrawZhixian reopened = new DrawZhixian(0, 30, 20, 30) { Color = Color.FromArgb(0) };
            using (Bitmap bmp = new Bitmap(40, 40))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                slanted.Draw(g);
                reopened.Draw(g);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(10, 10).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(10, 30).ToArgb());
            }
        }

        [Fact]
        public void RubberBandSelectsIntersectingObjectsExceptTemplateOnes()
        {
            Canvas a = new Canvas();
            // The template rectangle lies inside the band, but moban = 1 keeps it out of band
            // selection.
            DrawRectangle hit = new DrawRectangle(10, 10, 20, 20), template = new DrawRectangle(40, 40, 10, 10) { moban = 1 },
                far = new DrawRectangle(200, 200, 10, 10);
            a.List.Add(far);
            a.List.Add(template);
            a.List.Add(hit);
            // The band is dragged from bottom right to top left. Band selection adds no undo step.
            a.Drag(100, 100, 0, 0);
            Assert.True(hit.Selected);
            Assert.False(template.Selected || far.Selected);
            Assert.False(a.CanUndo);
        }

        [Fact]
        public void RfidToolAddsTextBoundToTheRfidContent()
        {
            // With the common source type, the placed text takes RfidString as its content.
            Canvas a = new Canvas { ActiveTool = DrawArea.DrawToolType.RFID, isRFIDLabel = true, RfidString = "TAG" };
            a.Drag(20, 20, 20, 20);
            Assert.Equal("TAG", ((DrawText)a.List[0]).TheText);

            a.GetRFIDTextType = DrawArea.RFIDTextType.database;
            a.RfidDataList = new ArrayList { "Code" };
            a.ActiveTool = DrawArea.DrawToolType.RFID;
            // The second text is inserted at index 0, ahead of the first. With the database source
            // it is bound to the RfidDataList columns through its own copy of that list.
            a.Drag(20, 60, 20, 60);
            DrawText bound = (DrawText)a.List[0];
            Assert.Equal(DrawObject.TextType.database, bound.GetTextType);
            Assert.Equal(new ArrayList { "Code" }, bound.ValueColumnList);
            Assert.NotSame(a.RfidDataList, bound.ValueColumnList);
        }

        [Fact]
        public void RfidStringFollowsTheSourceTypeAndRecord()
        {
            DataTable data = new DataTable();
            data.Columns.Add("A");
            data.Columns.Add("B");
            data.Rows.Add("a1", "b1");
            data.Rows.Add("a2", "b2");
            Common.DataSource = data;
            // RfidDataList gives the columns in output order; X is not a column of the table.
            Canvas a = new Canvas { isRFIDLabel = true, GetRFIDTextType = DrawArea.RFIDTextType.database, RfidDataList = new ArrayList { "B", "X", "A" } };
            // Record 1 joins its B and A values in list order and skips X: b2 + a2 = b2a2. Record
            // 2 does not exist, so it gives an empty string.
            Assert.Equal("b2a2", a.GetRFIDString(1));
            Assert.Equal("", a.GetRFIDString(2));
            // DoRefreshRFID stores the given record's string in RfidString.
            a.DoRefreshRFID(0);
            Assert.Equal("b1a1", a.RfidString);

            a.GetRFIDTextType = DrawArea.RFIDTextType.common;
            a.RfidString = "TAG";
            // With the common source, the fixed string stands for every record; a canvas that is
            // not an RFID label gives an empty string.
            a.DoRefreshRFID(1);
            Assert.Equal("TAG", a.GetRFIDString(7));
            a.isRFIDLabel = false;
            Assert.Equal("", a.GetRFIDString(0));
        }
    }
}
