/*
 * Keeps one layer's drawing objects in z-order, with index 0 drawn on top. Serialization writes
 * the object count, then each object's full type name under an indexed key, and each object writes
 * its own fields for its index. The deserializing constructor reads the same keys back in the same
 * order. Draw paints from the last index to index 0 and skips objects flagged del, then draws
 * handles for the selected objects unless printing. Every selection operation (delete, nudge, cut,
 * copy, paste, reorder) works from each object's Selected flag, not from a separate selection
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;

namespace DrawTools
{
    /// <summary>
    /// 图层中的图形对象列表。下标 0 为最上层（最新）对象；序列化时按类型名逐个调用对象的 SaveToStream/LoadFromStream。
    /// </summary>
    [Serializable]
    public class GraphicsList : ISerializable
    {
        /// <summary>
        /// Key layout in SerializationInfo: "ObjectCount", then "ObjectType0", "ObjectType1", …
        /// holding each object's type name.
        /// </summary>
        private const string entryCount = "ObjectCount";
        private const string entryType = "ObjectType";
        private List<DrawObject> graphicsList = new List<DrawObject>();
        private int currentRecord;
        private bool printing;

        public GraphicsList()
        {
        }

        /// <summary>
        /// Deserialization constructor used by the formatter. It rebuilds objects in stored index
        /// order, so the indices passed to LoadFromStream match the ones GetObjectData used.
        /// </summary>
        protected GraphicsList(SerializationInfo info, StreamingContext context)
        {
            int n = info.GetInt32(entryCount);
            for (int i = 0; i < n; i++)
            {
                string typeName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryType, i));
                Type type = Type.GetType(typeName);
                // The name is checked before anything is created: an unresolved, abstract or
                // non-DrawObject type stops the whole load with a SerializationException.
                if (type == null || type.IsAbstract || !typeof(DrawObject).IsAssignableFrom(type))
                {
                    throw new SerializationException("Unknown object type: " + typeName);
                }
                // Each concrete DrawObject type needs a public parameterless constructor for
                // Activator.CreateInstance.
                DrawObject o = (DrawObject)Activator.CreateInstance(type);
                // Passes the same (0, i) pair as SaveToStream, so each object reads back the
                // entries it wrote at its own position.
                o.LoadFromStream(info, 0, i);
                graphicsList.Add(o);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(entryCount, graphicsList.Count);
            for (int i = 0; i < graphicsList.Count; i++)
            {
                // FullName carries no assembly name, so Type.GetType on load only finds types in
                // the calling assembly or mscorlib.
                info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryType, i), graphicsList[i].GetType().FullName);
                graphicsList[i].SaveToStream(info, 0, i);
            }
        }

        public int Count
        {
            get { return graphicsList.Count; }
        }

        public DrawObject this[int index]
        {
            get { return graphicsList[index]; }
        }

        public int SelectionCount
        {
            // Scans the whole list on each call and also counts selected objects flagged del.
            get { return graphicsList.FindAll(o => o.Selected).Count; }
        }

        public int CurrentRecord
        {
            get { return currentRecord; }
            set
            {
                currentRecord = value;
                // Pushes the value to every current object; objects added later receive it when
                // Draw next runs.
                graphicsList.ForEach(o => o.CurrentRecord = value);
            }
        }

        public bool Printing
        {
            get { return printing; }
            set
            {
                printing = value;
                graphicsList.ForEach(o => o.Printing = value);
            }
        }

        /// <summary>
        /// 第 index 个被选中的对象，超出时返回 null
        /// </summary>
        public DrawObject GetSelectedObject(int index)
        {
            foreach (DrawObject o in graphicsList)
            {
                // index counts down only on selected objects, so index 1 returns the second
                // selected object found from the top, and a negative index never matches.
                if (o.Selected && index-- == 0)
                {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// 从最底层画到最上层，然后（非打印时）画选中对象的控点
        /// </summary>
        public void Draw(Graphics g)
        {
            // Runs from the last index to 0, so the bottom object is painted first and index 0
            // ends up on top.
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                DrawObject o = graphicsList[i];
                if (o.del)
                {
                    continue;
                }
                // Re-applies the list-wide record and printing state each time, so newly added or
                // pasted objects draw with the current values.
                o.CurrentRecord = currentRecord;
                o.Printing = printing;
                o.Draw(g);
            }
            if (printing)
            {
                return;
            }
            // Handles are drawn in a second pass so they stay visible above every object, not only
            // above the ones beneath their owner.
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                if (graphicsList[i].Selected && !graphicsList[i].del)
                {
                    graphicsList[i].DrawTracker(g);
                }
            }
        }

        public void Add(DrawObject obj)
        {
            // Newly added objects go on top.
            graphicsList.Insert(0, obj);
        }

        public void Insert(int index, DrawObject obj)
        {
            graphicsList.Insert(index, obj);
        }

        public int IndexOf(DrawObject obj)
        {
            return graphicsList.IndexOf(obj);
        }

        public bool Remove(DrawObject obj)
        {
            return graphicsList.Remove(obj);
        }

        public void RemoveAt(int index)
        {
            graphicsList.RemoveAt(index);
        }

        public void SelectAll()
        {
            graphicsList.ForEach(o => o.Selected = true);
        }

        public void UnselectAll()
        {
            graphicsList.ForEach(o => o.Selected = false);
        }

        public bool DeleteSelection()
        {
            // Selected objects are taken out of the list, not flagged del. Returns false when
            // nothing was selected.
            return graphicsList.RemoveAll(o => o.Selected) > 0;
        }

        /// <summary>
        /// 按 Main.DrawDirection 把选中对象移动 1 个像素
        /// </summary>
        public void MoveSelection(int direction)
        {
            // An unknown direction leaves dx and dy at 0, so nothing moves.
            float dx = 0, dy = 0;
            switch ((Main.DrawDirection)direction)
            {
                case Main.DrawDirection.UP: dy = -1; break;
                case Main.DrawDirection.RIGHT: dx = 1; break;
                case Main.DrawDirection.DOWN: dy = 1; break;
                case Main.DrawDirection.LEFT: dx = -1; break;
            }
            foreach (DrawObject o in graphicsList)
            {
                if (o.Selected)
                {
                    // Moves every selected object, locked ones included; ToolPointer's drag
                    // applies its own lock check.
                    o.Move(dx, dy);
                }
            }
        }

        /// <summary>
        /// 剪切：移走选中对象并返回它们（供剪贴板）
        /// </summary>
        public ArrayList CutSelection()
        {
            // Returns the removed objects themselves, not clones, in top-to-bottom order.
            ArrayList list = new ArrayList(graphicsList.FindAll(o => o.Selected));
            DeleteSelection();
            return list;
        }

        /// <summary>
        /// 复制：返回选中对象的副本
        /// </summary>
        public ArrayList CopySelection()
        {
            ArrayList list = new ArrayList();
            foreach (DrawObject o in graphicsList)
            {
                if (o.Selected)
                {
                    // Copies are clones, so later edits to the canvas don't change what was
                    // copied.
                    list.Add(o.Clone());
                }
            }
            return list;
        }

        /// <summary>
        /// 粘贴：把剪贴板对象的副本（偏移 5）按原先后次序放到最上层并选中，返回这些副本作为剪贴板的新内容
        /// </summary>
        public ArrayList pasteSelection(ArrayList list)
        {
            ArrayList pasted = new ArrayList();
            // A null clipboard returns an empty list and leaves the current selection as it is.
            if (list == null)
            {
                return pasted;
            }
            UnselectAll();
            // Walks backwards and inserts each clone at 0, so the order is kept: clipboard [A, B]
            // gives [A', B', …old objects] with only A' and B' selected.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                DrawObject copy = ((DrawObject)list[i]).Clone();
                copy.Selected = true;
                graphicsList.Insert(0, copy);
                // The new clones are returned, so pasting again clones these clones rather than
                // the originals.
                pasted.Insert(0, copy);
            }
            return pasted;
        }

        /// <summary>
        /// 移动到最前（选中对象保持相互次序移到下标 0 起）
        /// </summary>
        public bool MoveSelectionToFront()
        {
            List<DrawObject> selected = graphicsList.FindAll(o => o.Selected);
            graphicsList.RemoveAll(o => o.Selected);
            // Selected objects keep their relative order: [A, B*, C, D*] becomes [B, D, A, C].
            // Returns false when nothing is selected.
            graphicsList.InsertRange(0, selected);
            return selected.Count > 0;
        }

        /// <summary>
        /// 移动到最后
        /// </summary>
        public bool MoveSelectionToBack()
        {
            List<DrawObject> selected = graphicsList.FindAll(o => o.Selected);
            graphicsList.RemoveAll(o => o.Selected);
            // Mirror of the above: [A, B*, C, D*] becomes [A, C, B, D].
            graphicsList.AddRange(selected);
            return selected.Count > 0;
        }

        /// <summary>
        /// 前移一层
        /// </summary>
        public bool MoveSelectionToFirstOne()
        {
            bool moved = false;
            // A forward sweep swaps each selected object with an unselected neighbour above it, so
            // a selected block moves up one step together: [A, B*, C*] becomes [B, A, C] after
            // i=1, then [B, C, A] after i=2. A selection already at index 0 stays put.
            for (int i = 1; i < graphicsList.Count; i++)
            {
                if (graphicsList[i].Selected && !graphicsList[i - 1].Selected)
                {
                    Swap(i, i - 1);
                    moved = true;
                }
            }
            return moved;
        }

        /// <summary>
        /// 后移一层
        /// </summary>
        public bool MoveSelectionToBackOne()
        {
            bool moved = false;
            // Sweeps from the bottom, the mirror of MoveSelectionToFirstOne, so each selected
            // object moves down at most one place per call.
            for (int i = graphicsList.Count - 2; i >= 0; i--)
            {
                if (graphicsList[i].Selected && !graphicsList[i + 1].Selected)
                {
                    Swap(i, i + 1);
                    moved = true;
                }
            }
            return moved;
        }

        private void Swap(int a, int b)
        {
            DrawObject o = graphicsList[a];
            graphicsList[a] = graphicsList[b];
            graphicsList[b] = o;
        }
    }
}
