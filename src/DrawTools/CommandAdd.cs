/*
 * Records one added object so it can be taken off the active layer and put back.
 */
namespace DrawTools
{
    /// <summary>
    /// 新增对象命令：撤销时移走该对象，重做时重新放到最上层
    /// </summary>
    public class CommandAdd : Command
    {
        private readonly DrawObject drawObject;

        public CommandAdd(DrawObject drawObject)
        {
            this.drawObject = drawObject;
        }

        public override void Undo(Layers layers)
        {
            // Uses the layer that is active at undo time, not the one active when the object was
            // added.
            layers[layers.ActiveLayerIndex].Graphics.Remove(drawObject);
        }

        public override void Redo(Layers layers)
        {
            GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
            // An object already present is skipped, so a repeated Redo never adds it twice. The
            // current selection is cleared before the add.
            if (list.IndexOf(drawObject) < 0)
            {
                list.UnselectAll();
                list.Add(drawObject);
            }
        }
    }
}
