/*
 * Base class for undoable edits; Undo and Redo act on the layers passed in.
 */
namespace DrawTools
{
    /// <summary>
    /// 可撤销操作的基类
    /// </summary>
    public abstract class Command
    {
        public abstract void Undo(Layers layers);
        public abstract void Redo(Layers layers);
    }
}
