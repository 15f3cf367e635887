/*
 * Holds one layer's object list, its visibility (initially true) and two public DDF fields that
 * are serialized with it. The object list can be replaced only from within this assembly, as
 * Layers.Clear does.
 */
using System;

namespace DrawTools
{
    /// <summary>
    /// 图层：图形对象列表、可见性及 DDF 标签设置
    /// </summary>
    [Serializable]
    public class Layer
    {
        private GraphicsList graphics = new GraphicsList();
        private bool isVisible = true;
        public bool isDDF;
        public int ddfJX;

        public GraphicsList Graphics
        {
            get { return graphics; }
            internal set { graphics = value; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }
    }
}
