using System;
using System.Linq;
using BaseLib.Services;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BaseLib.Tree
{
    /// <summary>
    /// Интерфейс для работы с деревьями
    /// </summary>
    public abstract class ITree : NotifyPropertyChanged
    {
        /// <summary>
        /// Корневые узлы дерева
        /// </summary>
        public ObservableCollection<ITreeNode> RootNodes
        {
            get;
            protected set;
        }

        #region CurrentSelectNode

        /// <summary>
        /// Holds the selection state for a tree. Setting CurrentSelectNode always raises both the
        /// property change and OnCurrentSelectNodeChanged, even when the same node is set again.
        /// </summary>
        private ITreeNode _CurrentSelectNode;

        /// <summary>
        /// Текущий выбранный узел
        /// </summary>
        public ITreeNode CurrentSelectNode
        {
            get
            {
                return _CurrentSelectNode;
            }
            set
            {
                _CurrentSelectNode = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentSelectNode"));
                if (OnCurrentSelectNodeChanged != null)
                    OnCurrentSelectNodeChanged();
            }
        }

        #endregion

        /// <summary>
        /// Включить режим выбора? - checkbox'ы на узлах, после загрузки дерева, выберутся все узлы, что есть в списке SelectedNodeIDsList
        /// Пользователь щелкая на checkbox'ах изменяет состояние выбранности, объекты SelectedNodeIDsList обновляются
        /// </summary>
        private bool _IsEnableSelection;
        public bool IsEnableSelection
        {
            get { return _IsEnableSelection; }
            set { _IsEnableSelection = value; }
        }

        /// <summary>
        /// Располагаются в настройках редактирования фильтров. Либо просто нельзя будет выбрать узел.
        /// </summary>
        public NodeSelectType SelectType { get; set; }

        /// <summary>
        /// Располагаются в настройках редактирования фильтров. Либо можно автоматически независимо или зависимо выбирать или нельзя.
        /// </summary>
        public NodeRecursiveSelectType RecursiveSelectType { get; set; }

        /// <summary>
        /// Позволяет выбирать дочерние узлы авоматически
        /// </summary>
        private bool _IsRecursiveSelection;
        public bool IsRecursiveSelection
        {
            get
            {
                // The stored flag only counts while RecursiveSelectType is not Normal, so the
                // getter returns false in Normal mode whatever was stored.
                return RecursiveSelectType != NodeRecursiveSelectType.Normal && _IsRecursiveSelection;
            }
            set
            {
                // In Normal mode assignments are dropped silently and no notification is raised.
                if (RecursiveSelectType == NodeRecursiveSelectType.Normal)
                    return;
                _IsRecursiveSelection = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsRecursiveSelection"));
            }
        }

        /// <summary>
        /// Действие для выполнения при изменении текущего выбранного узла дерева
        /// </summary>
        public Action OnCurrentSelectNodeChanged { get; set; }

        #region Constructors
        /// <summary>
        /// Both selection modes start as Normal, so IsRecursiveSelection stays false until
        /// RecursiveSelectType is changed.
        /// </summary>
        protected ITree()
        {
            SelectType = NodeSelectType.Normal;
            RecursiveSelectType = NodeRecursiveSelectType.Normal;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Раскрыть/Cкрыть все вершины
        /// </summary>
        /// <param name="expand"></param>
        public void Expand(bool expand)
        {

            // Collapsing nodes clears their selection. The node is therefore captured first so it
            // can be selected again afterwards.
            ITreeNode node = CurrentSelectNode;//запомним текущую вершину выделения, поскольку при сворачивании она сбросится
            foreach (ITreeNode treeNode in RootNodes)
                treeNode.Expand(expand, true);
            if (!expand && node != null)
            {
                // Assumes Select() sets CurrentSelectNode to this node, because the next line
                // reads CurrentSelectNode again instead of node.
                node.Select();
                //при свертывании все дочерние вершины сбрасывают выделение, поэтому выделение восстанавливается на запомненном узле
                if (CurrentSelectNode.ParentNode != null) //если родитель есть, то раскрываем его рекурсивно вверх
                    CurrentSelectNode.ParentNode.ExpandRecursivelyUp();
            }
        }

        /// <summary>
        /// Only the first matching node across the roots is expanded. If no node has this ID,
        /// nothing happens.
        /// </summary>
        public void ExpandNodeByID(int ID, bool expand, bool Recursively)
        {
            foreach (ITreeNode treeNode in RootNodes)
            {
                ITreeNode node = treeNode.SearchNodeByID(ID);
                if (node != null)
                {
                    node.Expand(expand, Recursively);
                    break;
                }
            }

        }

        /// <summary>
        /// Снять выделение
        /// </summary>
        public void UnSelect()
        {
            if (CurrentSelectNode == null)
                return;
            // The node's flag is cleared before the reference is dropped; in the other order the
            // node could not be reached any more.
            CurrentSelectNode.IsSelected = false;
            CurrentSelectNode = null;
        }

        /// <summary>
        /// Найти узел по ID
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public ITreeNode GetNodeByID(int ID)
        {
            // Roots are searched in order and the first match wins, so a duplicate ID in a later
            // root is never returned. Returns null when nothing matches.
            foreach (ITreeNode treeNode in RootNodes)
            {
                ITreeNode node = treeNode.SearchNodeByID(ID);
                if (node != null)
                    return node;
            }
            return null;
        }

        public bool SelectNodeByID(int ID)
        {
            ITreeNode node = GetNodeByID(ID);
            if (node == null)
                return false;
            node.Select();
            return true;
        }
        #endregion
    }
}
