/*
 * Records the selected objects and their positions before a delete, so Undo can reinsert them at
 * the same places and Redo can remove them again. The deletion itself is done elsewhere, after
 * this command is constructed.
 */
using System.Collections.Generic;

namespace DrawTools
{
    /// <summary>
    /// 删除命令：构造时（删除前）记下选中对象及其下标；撤销时放回原位，重做时再删除
    /// </summary>
    public class CommandDelete : Command
    {
        private readonly List<KeyValuePair<int, DrawObject>> deleted = new List<KeyValuePair<int, DrawObject>>();
        private readonly List<DrawObject> restored = new List<DrawObject>();

        public CommandDelete(Layers layers)
        {
            GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Selected)
                {
                    deleted.Add(new KeyValuePair<int, DrawObject>(i, list[i]));
                }
            }
        }

        public override void Undo(Layers layers)
        {
            GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
            restored.Clear();
            // 按下标从小到大插回，即回到删除前的位置；未真正删除的（用户取消）不重复插入
            foreach (KeyValuePair<int, DrawObject> p in deleted)
            {
                if (list.IndexOf(p.Value) < 0)
                {
                    // Example: deleting indices 1 and 3 from A,B,C,D,E leaves A,C,E. Inserting B
                    // at 1 and then D at 3 gives A,B,C,D,E again. Min keeps the index in range if
                    // the list has shrunk since.
                    list.Insert(System.Math.Min(p.Key, list.Count), p.Value);
                    restored.Add(p.Value);
                }
            }
        }

        public override void Redo(Layers layers)
        {
            GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
            // Removes only what the last Undo inserted; before any Undo this list is empty.
            restored.ForEach(o => list.Remove(o));
        }
    }
}
