/*
 * Keeps the document's layers in a list that Clear always rebuilds to a single entry, the Layer
 * held in the public layer field. Undo and redo lists are marked NonSerialized and created on
 * first access. Deserialization runs neither the constructor nor the field initializers, so after
 * a load these lists start out null.
 */
using System;
using System.Collections.Generic;

namespace DrawTools
{
    /// <summary>
    /// 文档的图层集合。程序只用一个图层（活动图层固定为 0）；本文档的撤销/重做记录也放在这里，不随文件保存。
    /// </summary>
    [Serializable]
    public class Layers
    {
        private List<Layer> layerList = new List<Layer>();
        public Layer layer;
        [NonSerialized]
        private List<Command> undoList;
        [NonSerialized]
        private List<Command> redoList;

        public Layers()
        {
            Clear();
        }

        public int Count
        {
            get { return layerList.Count; }
        }

        public Layer this[int i]
        {
            get { return layerList[i]; }
        }

        public int ActiveLayerIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// 新建文档：只留一个可见的空图层（保留其 DDF 设置）
        /// </summary>
        public void Clear()
        {
            // The existing Layer object is reused, so isDDF and ddfJX survive a Clear. Only its
            // objects and visibility are reset.
            if (layer == null)
            {
                layer = new Layer();
            }
            layer.Graphics = new GraphicsList();
            layer.IsVisible = true;
            layerList.Clear();
            layerList.Add(layer);
        }

        internal List<Command> UndoList
        {
            // Created on demand because a deserialized Layers arrives with this field null.
            get { return undoList ?? (undoList = new List<Command>()); }
        }

        internal List<Command> RedoList
        {
            get { return redoList ?? (redoList = new List<Command>()); }
        }
    }
}
