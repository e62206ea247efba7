using System;
using System.Runtime.Serialization;
using ICSharpCode.TreeView;

namespace Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView
{
    /// <summary>
    /// Реализация Состояния Ноды дерева
    /// </summary>
    [DataContract(Namespace = Constants.DefaultNameSpace, IsReference = true)]
    public class SharpTreeNodeWithState : SharpTreeNode
    {
        /// <summary>
        /// Состояние Элемента ноды
        /// </summary>
        [DataMember]
        private NodeState _state = NodeState.NotChanged;

        /// <summary>
        /// Свойство состояния ноды
        /// </summary>
        public NodeState State
        {
            // Defaults to NotChanged and is serialized with the node.
            get
            {
                return _state;
            }
            set
            {
                // Setting the same state again raises no event.
                if (_state != value)
                {
                    // The field is assigned before the event so handlers reading State see the new
                    // value.
                    OnStateChanged(_state = value);
                }
            }
        }

        /// <summary>
        /// Событие - вызываемое при изменении состояния Ноды
        /// </summary>
        public event EventHandler<NodeStateEventArgs> StateChanged;

        /// <summary>
        /// Срабатывает при каждом изменении состояния ноды на новое состояние
        /// </summary>
        /// <param name="state"> Новое состояние</param>
        private void OnStateChanged(NodeState state)
        {
            // Handlers are raised on the setting thread.
            if (StateChanged != null)
            {
                StateChanged(this, new NodeStateEventArgs(state));
            }
        }

        /// <summary>
        /// Обновление состояния (Проверка - изменен данный элемент или есть ли изменения у (других связанных элементов))
        /// </summary>
        public void UpdateParentState()
        {
            // Marks this node and its ancestors as Updated, stopping at the first one already
            // changed.
            SharpTreeNodeWithState node = this;

            //одна круговая итерация в цикле образует 3 таких действия:
            //1 присваивание (действует как начало отсчета последовательности действии) 
            //2 проверка состояния (действует как окончание каждой последующий итерации)
            //3 присваивание "промежуточного" узла к свойству Parent установленного по иерархии (действует пркатически как инкремент но по иерархии)
            do
            {
                //проверка состояния на измененый (или нет) - если нет то выходим из цикла
                if (node.State != NodeState.NotChanged)
                {
                    // An already changed node keeps its state, including Inserted or Deleted, and
                    // its ancestors are left as they are.
                    break;
                }

                //обновление состояния на "updated"
                node.State = NodeState.Updated;
                // A parent that is not a node with state ends the walk.
                var parentNode = node.Parent as SharpTreeNodeWithState;

                // присваивание родителевского элемента для дальнейшей проверки в цикле
                node = parentNode;
            }
            while (node != null);
        }

        /// <summary>
        /// Метод рекурсивного изменения состояний дочерних элементов
        /// </summary>
        public void SetChildStateNotChanged()
        {
            // Depth-first: children are reset before this node, so its StateChanged fires last.
            var children = Children;
            int count = children.Count;

            // идентификация каждого дочернего элемента
            for (int i = 0; i < count; i++)
            {
                // Children without state are skipped along with their subtrees.
                var childNode = children[i] as SharpTreeNodeWithState;

                // если дочерний элемент является нодой с состоянием, то рекурсивно сбрасываем состояние его дочерних элементов
                if (childNode != null)
                {
                    childNode.SetChildStateNotChanged();
                }
            }

            // присваивание текущей ноде состояния "не изменена"
            State = NodeState.NotChanged;
        }
    }
}
