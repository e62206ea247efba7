using Solrovan.Practices.Prism.Extender.ICSharpCodeTreeView;
using Xunit;

namespace PrismExtender.Tests
{
    public class SharpTreeNodeWithStateTests
    {
        [Fact]
        public void ChangeMarksAncestorsUpdatedAndResetClearsSubtree()
        {
            var root = new SharpTreeNodeWithState();
            var group = new SharpTreeNodeWithState();
            var leaf = new SharpTreeNodeWithState();
            root.Children.Add(group);
            group.Children.Add(leaf);

            leaf.UpdateParentState();
            Assert.Equal(new[] { NodeState.Updated, NodeState.Updated, NodeState.Updated }, new[] { root.State, group.State, leaf.State });

            root.SetChildStateNotChanged();
            Assert.Equal(new[] { NodeState.NotChanged, NodeState.NotChanged, NodeState.NotChanged }, new[] { root.State, group.State, leaf.State });
        }
    }
}
