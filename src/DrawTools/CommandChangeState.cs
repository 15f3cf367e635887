/*
 * Snapshots the selected objects of the active layer before and after an edit, and writes either
 * snapshot back into the same object instances. Construct it before changing anything and call
 * NewState afterwards. An empty selection produces a command that changes nothing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DrawTools
{
    /// <summary>
    /// 改变选中对象状态（位置、大小、属性）的命令。状态用对象自己的 SaveToStream 记下，用 LoadFromStream 写回原对象，
    /// 对象本身（及其在列表中的位置）不变。构造时记下改变前的状态，NewState 记下改变后的状态。
    /// </summary>
    public class CommandChangeState : Command
    {
        private List<KeyValuePair<DrawObject, SerializationInfo>> before;
        private List<KeyValuePair<DrawObject, SerializationInfo>> after;

        public CommandChangeState(Layers layers)
        {
            // Must be built before the edit; otherwise the "before" state already contains the
            // change.
            before = Snapshot(SelectedObjects(layers));
        }

        public void NewState(Layers layers)
        {
            // Takes the selection as it is at call time. If the selection changed in between,
            // "after" can list different objects than "before".
            after = Snapshot(SelectedObjects(layers));
        }

        public override void Undo(Layers layers)
        {
            // 没有调用 NewState 时，在撤销前记下当前状态供重做
            if (after == null)
            {
                // Snapshots the same objects as "before", not the current selection, so Redo
                // restores exactly what Undo overwrote.
                after = Snapshot(before.ConvertAll(p => p.Key));
            }
            Restore(before);
        }

        public override void Redo(Layers layers)
        {
            // A Redo that comes before any Undo or NewState does nothing.
            if (after != null)
            {
                Restore(after);
            }
        }

        private static List<DrawObject> SelectedObjects(Layers layers)
        {
            GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
            List<DrawObject> selected = new List<DrawObject>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Selected)
                {
                    selected.Add(list[i]);
                }
            }
            return selected;
        }

        private static List<KeyValuePair<DrawObject, SerializationInfo>> Snapshot(List<DrawObject> objects)
        {
            return objects.ConvertAll(o =>
            {
                // One SerializationInfo per object, typed by its runtime class and filled by the
                // object's own SaveToStream.
                SerializationInfo info = new SerializationInfo(o.GetType(), new FormatterConverter());
                o.SaveToStream(info, 0, 0);
                return new KeyValuePair<DrawObject, SerializationInfo>(o, info);
            });
        }

        private static void Restore(List<KeyValuePair<DrawObject, SerializationInfo>> state)
        {
            foreach (KeyValuePair<DrawObject, SerializationInfo> p in state)
            {
                p.Key.LoadFromStream(p.Value, 0, 0);
            }
        }
    }
}
