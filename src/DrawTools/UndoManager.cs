/*
 * Undo and redo as two stacks kept on Layers. Adding a command pushes it and discards the redo
 * stack; Undo pops the last command, reverts it and pushes it to redo; Redo does the reverse. Both
 * are no-ops when their stack is empty. Since the stacks live on the document, a new Layers from
 * Clear-free loading starts with empty history.
 */
namespace DrawTools
{
    /// <summary>
    /// 撤销/重做管理。记录保存在 Layers 上，所以同一文档的任何 UndoManager 看到的是同一份记录。
    /// </summary>
    public class UndoManager
    {
        private readonly Layers layers;

        public UndoManager(Layers layers)
        {
            this.layers = layers;
        }

        public bool CanUndo
        {
            get { return layers.UndoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return layers.RedoList.Count > 0; }
        }

        public void ClearHistory()
        {
            layers.UndoList.Clear();
            layers.RedoList.Clear();
        }

        public void AddCommandToHistory(Command command)
        {
            layers.UndoList.Add(command);
            // Any new action after undoing makes the undone commands unreachable.
            layers.RedoList.Clear();
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            // Last in, first out: the most recent command is reverted first.
            Command command = layers.UndoList[layers.UndoList.Count - 1];
            layers.UndoList.RemoveAt(layers.UndoList.Count - 1);
            command.Undo(layers);
            layers.RedoList.Add(command);
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            Command command = layers.RedoList[layers.RedoList.Count - 1];
            layers.RedoList.RemoveAt(layers.RedoList.Count - 1);
            command.Redo(layers);
            layers.UndoList.Add(command);
        }
    }
}
