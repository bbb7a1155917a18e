/*
 * Abstract base for a node of a bindable tree: subclasses supply ID, Title, whether selection is
 * allowed and how to create a child. Each node holds its parent and child collection and raises
 * property-change notifications for the UI. Selection is single across the tree through shared
 * state on Tree: making one node selected deselects the node recorded in Tree.CurrentSelectNode
 * and records itself. Nodes are matched by ID throughout (selection, last-node test, search,
 * descendant deduplication), so IDs need to be distinct within one tree. Path and AllSubNodes are
 * computed on first read and then kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace BaseLib.Tree
{
    public abstract class ITreeNode : BaseLib.Services.NotifyPropertyChanged
    {
        #region Define

        public static string PathSeparator { get { return "\\"; } }

        public abstract int ID { get; }
        public abstract string Title { get; }
        
        protected abstract bool AllowSelection();

        public abstract ITreeNode CreateChildNode();

        #endregion

        #region Variables

        private bool _IsExpanded;
        private bool _IsSelected;
        private bool _IsFictitiousNode;
        private string _Path;
        private List<ITreeNode> _AllSubNodes;


        #endregion

        #region Properties

        protected List<ITreeNode> AllSubNodes
        {
            // Cached after the first read; later changes to Nodes below this node are not
            // reflected.
            get { if (_AllSubNodes == null) _AllSubNodes = GetAllSubNodes(); return _AllSubNodes; }
        }

        public string Path
        {
            get 
            { 
                if (_Path == null) 
                    _Path = GetPath();
 
                return _Path;
            }
        }
     
        public string TitleWithPath
        {
            get
            {
                // The format uses only arguments 0 and 2, and Path already ends in the separator:
                // path "A\B\" and title "C" give "A\B\C". Fictitious nodes return null.
                return !IsFictitiousNode 
                    ? String.Format("{0}{2}", Path, PathSeparator, Title) 
                    : null;
            }
        }
      
        /// <summary>
        /// Must be set before the selection members are used, since they read Tree.
        /// </summary>
        public ITree Tree { get; protected set; }
       
        public ObservableCollection<ITreeNode> Nodes { get; set; }
        
        public ITreeNode ParentNode { get; set; }
        
        public bool IsFictitiousNode 
        {
            get { return _IsFictitiousNode; }
            protected set 
            { 
                _IsFictitiousNode = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsFictitiousNode"));
            }
        }
  
        public bool IsTreeRoot
        {
            get { return ParentNode == null; }
        }
        
        public bool IsNonTreeRoot
        {
            get { return !IsTreeRoot; }
        }
        
        public bool IsExpanded 
        {
            get { return _IsExpanded; }

            set 
            { 
                _IsExpanded = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsExpanded"));
            }
        }

        public bool IsRecursiveSelection
        {
            get { return Tree.IsRecursiveSelection; }

            set
            {
                // The flag lives on the tree and is shared by every node, but the change
                // notification is raised only by this node.
                Tree.IsRecursiveSelection = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsRecursiveSelection"));
            }
        }
   
        public bool IsNormalSelectType
        {
            get { return Tree.SelectType == NodeSelectType.Normal; }
        }
       
        public NodeSelectType SelectType
        {
            get { return Tree.SelectType;}
        }

        public bool IsSelected 
        {
            get { return _IsSelected; }

            set
            {
                // With selection disabled on the tree, the assignment is ignored and no
                // notification is raised.
                if (!Tree.IsEnableSelection)
                    return;

                // A refused selection stays false but still notifies, so a bound control reverts.
                // The tree's previous node is then reselected if it got cleared and has a
                // different ID.
                if (value && !AllowSelection())
                {
                    _IsSelected = false;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                    
                    if(Tree.CurrentSelectNode != null && !Tree.CurrentSelectNode.IsSelected && Tree.CurrentSelectNode.ID!=this.ID)
                        Tree.CurrentSelectNode.IsSelected = true;
                }
                else
                {
                    if (value && (Tree.CurrentSelectNode == null || Tree.CurrentSelectNode.ID != this.ID))
                    {
                        if (Tree.CurrentSelectNode != null && Tree.CurrentSelectNode.IsSelected)
                            Tree.CurrentSelectNode.IsSelected = false;

                        Tree.CurrentSelectNode = this;
                    }

                    // Setting false on the current node clears its flag but leaves
                    // Tree.CurrentSelectNode pointing at it.
                    _IsSelected = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }
    
        public bool IsLastNode
        {
            // Compared by ID against the last sibling, or against the tree's last root node when
            // there is no parent.
            get { return ParentNode != null ? ParentNode.Nodes.Last().ID == this.ID : Tree.RootNodes.Last().ID == this.ID; }
        }

        #endregion

        #region Methods

        public string GetPath()
        {
            // Recurses up to the root or the first fictitious ancestor: with root A, child B and
            // grandchild C, C gets the path "A\B\".
            return ParentNode != null && !ParentNode.IsFictitiousNode ? String.Format("{0}{1}{2}", ParentNode.GetPath(), ParentNode.Title,PathSeparator) : String.Empty;
        }

        public void SetPathByParent()
        {
            _Path = String.Format("{0}{1}", ParentNode.TitleWithPath, PathSeparator);
        }
        
        public void Select()
        {
            if (!IsSelected)
            {
                if (Tree != null && Tree.CurrentSelectNode != null)
                    Tree.CurrentSelectNode.IsSelected = false;

                IsSelected = true;
            }
        }

        // Поиск элемента по ID
        public ITreeNode SearchNodeByID(int id)
        {
            if (this.ID == id)
                return this;
            else
            {
                // Depth-first pre-order search that returns the first match; it expects Nodes to
                // be non-null on every node visited.
                foreach (ITreeNode childNode in Nodes)
                {
                    ITreeNode resultNode = childNode.SearchNodeByID(id);
                    if (resultNode != null)
                        return resultNode;
                }
                
                return null;
            }
        }

        public void Expand(bool expand, bool Recursively = true)
        {
            IsExpanded = expand;

            // Expanding also opens every ancestor so this node becomes reachable; collapsing
            // leaves ancestors as they are.
            if (expand && ParentNode != null)
                ParentNode.ExpandRecursivelyUp();

            if (Recursively)
            {
                foreach (ITreeNode node in Nodes)
                    node.ExpandRecursivelyDown(expand);
            }
        }

        internal void ExpandRecursivelyUp()
        {
            IsExpanded = true;

            if (ParentNode != null)
                ParentNode.ExpandRecursivelyUp();
        }

        internal void ExpandRecursivelyDown(bool expand)
        {
            foreach (ITreeNode node in Nodes)
                node.ExpandRecursivelyDown(expand);

            IsExpanded = expand;
        }

        private List<ITreeNode> GetAllSubNodes()
        {
            // Starts with the direct children, then appends each child's own cached descendants,
            // dropping ID duplicates: children B and C, with D under B, give B, C, D.
            List<ITreeNode> nodes = Nodes != null? Nodes.ToList() : new List<ITreeNode>();

            if (Nodes != null && Nodes.Count > 0)
            {
                foreach(ITreeNode node in Nodes)
                    nodes = new List<ITreeNode>(nodes.Concat(node.AllSubNodes).Distinct(new ITreeNodeComparer()));
            }

            return nodes;
        }
        #endregion
    }

    public class ITreeNodeComparer : IEqualityComparer<ITreeNode>
    {
        public bool Equals(ITreeNode x, ITreeNode y) { return x.ID == y.ID; }
        public int GetHashCode(ITreeNode obj) { return obj.ID.GetHashCode(); }
    }
}
