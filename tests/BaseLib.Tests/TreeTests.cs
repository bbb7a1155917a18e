/*
 * Builds the tree A(B(C), D) and E, where D refuses selection, and tests single selection, lookup
 * by ID, expansion, paths, sub-node collection and recursive selection through ITree and
 * ITreeNode. xUnit creates a new instance for each test, so each test starts from a fresh tree.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BaseLib.Tree;
using Xunit;

namespace BaseLib.Tests
{
    public class TreeTests
    {
        class TestTree : ITree
        {
            public TestTree(params TestNode[] roots)
            {
                // The roots are set and selection is enabled before any node is attached, so
                // attached nodes see a complete tree.
                RootNodes = new ObservableCollection<ITreeNode>(roots);
                IsEnableSelection = true;
                // Attach runs recursively, so every node, however deep, is linked to this tree.
                foreach (TestNode root in roots) root.Attach(this);
            }
        }

        class TestNode : ITreeNode
        {
            readonly int _id;
            readonly string _title;
            /// <summary>
            /// Controls AllowSelection. A node whose value is false keeps its Select call from
            /// taking effect.
            /// </summary>
            public bool Allowed = true;

            public TestNode(int id, string title, params TestNode[] children)
            {
                _id = id;
                _title = title;
                Nodes = new ObservableCollection<ITreeNode>(children);
                // Children are built before their parent, so parent links are already complete by
                // the time the tree attaches the nodes.
                foreach (TestNode child in children) child.ParentNode = this;
            }

            public void Attach(ITree tree)
            {
                Tree = tree;
                foreach (TestNode child in Nodes) child.Attach(tree);
            }

            /// <summary>
            /// Exposes AllSubNodes so the tests can inspect it.
            /// </summary>
            public List<ITreeNode> SubNodes { get { return AllSubNodes; } }
            public override int ID { get { return _id; } }
            public override string Title { get { return _title; } }
            protected override bool AllowSelection() { return Allowed; }
            public override ITreeNode CreateChildNode() { return new TestNode(0, "New"); }
        }

        readonly TestNode a, b, c, d, e;
        readonly TestTree tree;

        public TreeTests()
        {
            c = new TestNode(3, "C");
            b = new TestNode(2, "B", c);
            d = new TestNode(4, "D") { Allowed = false };
            a = new TestNode(1, "A", b, d);
            e = new TestNode(5, "E");
            tree = new TestTree(a, e);
        }

        [Fact]
        public void OneNodeIsSelectedAtATime()
        {
            int changes = 0;
            tree.OnCurrentSelectNodeChanged = () => changes++;

            c.Select();
            e.Select();

            Assert.False(c.IsSelected);
            Assert.True(e.IsSelected);
            Assert.Same(e, tree.CurrentSelectNode);
            // Two Select calls give two notifications; clearing C's selection when E is selected
            // does not count as a separate change.
            Assert.Equal(2, changes);
        }

        [Fact]
        public void NodeThatRefusesSelectionLeavesThePreviousOne()
        {
            c.Select();
            // D refuses selection, so the call leaves C as the tree's selected node.
            d.Select();

            Assert.False(d.IsSelected);
            Assert.True(c.IsSelected);
            Assert.Same(c, tree.CurrentSelectNode);
        }

        [Fact]
        public void SelectionIsIgnoredWhenDisabled()
        {
            tree.IsEnableSelection = false;
            c.Select();

            Assert.False(c.IsSelected);
            // With selection disabled, Select changes neither the node nor the tree.
            Assert.Null(tree.CurrentSelectNode);
        }

        [Fact]
        public void DeepNodesAreFoundAndSelectedByID()
        {
            // The lookup searches below the roots, since C is two levels down.
            Assert.Same(c, tree.GetNodeByID(3));
            Assert.True(tree.SelectNodeByID(3));
            Assert.True(c.IsSelected);
            // An unknown ID gives false and leaves the selection as it was.
            Assert.False(tree.SelectNodeByID(99));
            Assert.Null(tree.GetNodeByID(99));
        }

        [Fact]
        public void ExpandingADeepNodeOpensItsAncestors()
        {
            c.Expand(true);

            // Expanding a node opens all of its ancestors but not their other children.
            Assert.True(a.IsExpanded && b.IsExpanded && c.IsExpanded);
            Assert.False(d.IsExpanded);
        }

        [Fact]
        public void CollapsingTheTreeKeepsTheSelectedNodeVisible()
        {
            tree.Expand(true);
            c.Select();

            tree.Expand(false);

            Assert.True(c.IsSelected);
            // Collapsing the whole tree keeps the selected node's ancestors open, so the selected
            // node stays visible.
            Assert.True(a.IsExpanded && b.IsExpanded);
            Assert.False(c.IsExpanded || d.IsExpanded || e.IsExpanded);
        }

        [Fact]
        public void PathsAndPositions()
        {
            // The path joins titles from the root with backslashes.
            Assert.Equal("A\\B\\C", c.TitleWithPath);
            Assert.Equal("A", a.TitleWithPath);
            // IsLastNode means last among siblings: D is A's last child and E is the last root.
            Assert.True(d.IsLastNode);
            Assert.False(b.IsLastNode);
            Assert.True(e.IsLastNode);
            Assert.False(a.IsLastNode);
        }

        [Fact]
        public void SetPathByParentKeepsPathAndTitleWithPath()
        {
            string path = c.Path, titleWithPath = c.TitleWithPath;

            c.SetPathByParent();

            // Path holds the ancestors' titles, each followed by a backslash, without the node's
            // own title.
            Assert.Equal("A\\B\\", c.Path);
            Assert.Equal(path, c.Path);
            Assert.Equal(titleWithPath, c.TitleWithPath);
        }

        [Fact]
        public void NodesSharingAnIDAreCountedOnceInAllSubNodes()
        {
            var root = new TestNode(1, "R",
                new TestNode(2, "L", new TestNode(7, "Shared")),
                new TestNode(3, "M", new TestNode(7, "Shared")));

            // Two grandchildren share ID 7, and only one is kept. The expected order lists both
            // children before the shared grandchild.
            Assert.Equal(new[] { 2, 3, 7 }, root.SubNodes.Select(node => node.ID));
        }

        [Fact]
        public void RecursiveSelectionNeedsARecursiveSelectType()
        {
            c.IsRecursiveSelection = true;
            // The default type is not Dependent, and setting the flag on C does not reach the
            // tree.
            Assert.False(tree.IsRecursiveSelection);

            tree.RecursiveSelectType = NodeRecursiveSelectType.Dependent;
            c.IsRecursiveSelection = true;
            // With Dependent, setting the flag on C is visible at C's ancestor A.
            Assert.True(a.IsRecursiveSelection);

            tree.RecursiveSelectType = NodeRecursiveSelectType.Normal;
            // Switching back to Normal turns the flag off again.
            Assert.False(a.IsRecursiveSelection);
        }
    }
}
