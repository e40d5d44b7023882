/*
 * Pins down the order in which forward and reverse traversal call their callbacks, including the
 * child filter, and what an undo snapshot puts back after several edits.
 */
using System.Collections.Generic;
using Fenvarex.Bm3.Datanode;
using Fenvarex.Bm3.General;
using Fenvarex.Dnml;
using Xunit;

namespace Fenvarex.Bm3.Datanode.Tests {
  public class TraverseUndoTests {
    [Fact]
    public void TraversalVisitsForwardReverseAndHonoursTheChildFilter() {
      TreeBuilder t = new TreeBuilder();
      List<string> seen = new List<string>();
      t.Solution.ForwardTraverseNode(delegate(NodeBase n) { seen.Add(n.Name); });
      // Forward is pre-order: each parent before its children, children in list order; the
      // Solution itself is not passed to the callback.
      Assert.Equal(new[] {"Project", "Root", "A", "F", "B"}, seen);

      seen.Clear();
      // Reverse gives exactly the forward order backwards.
      t.Solution.ReverseTraverseNode(delegate(NodeBase n) { seen.Add(n.Name); });
      Assert.Equal(new[] {"B", "F", "A", "Root", "Project"}, seen);

      seen.Clear();
      // The second delegate decides whose children are walked: A still gets its before, own and
      // after callbacks, but F is skipped. The fourth slot is null and adds no entries.
      t.Root.ForwardTraverseNode(
        delegate(NodeBase n) { seen.Add(n.Name); },
        delegate(GroupNodeBase g) { return g != t.A; },
        delegate(NodeBase n) { seen.Add("a:" + n.Name); },
        null,
        delegate(NodeBase n) { seen.Add("c:" + n.Name); });
      Assert.Equal(new[] {"a:Root", "Root", "a:A", "A", "c:A",
        "a:B", "B", "c:B", "c:Root"}, seen);

      seen.Clear();
      // In reverse, children run last to first and a node's own callback comes after its children,
      // just before its after callback.
      t.Root.ReverseTraverseNode(
        delegate(NodeBase n) { seen.Add(n.Name); },
        delegate(GroupNodeBase g) { return g != t.A; },
        delegate(NodeBase n) { seen.Add("a:" + n.Name); },
        null,
        delegate(NodeBase n) { seen.Add("c:" + n.Name); });
      Assert.Equal(new[] {"a:Root", "a:B", "B", "c:B", "a:A", "A", "c:A",
        "Root", "c:Root"}, seen);
    }

    [Fact]
    public void UndoSnapshotRestoresCopiedValuesAndKeepsTheParentObject() {
      TreeBuilder t = new TreeBuilder();
      // The snapshot is taken before the edits and holds Parent as the same object, not a copy.
      UndoInfo ui = t.A.GetUndoInfo();
      t.A.Name = "Moved";
      t.A.LocalPosition = new vector3d(200, 200, 0, 1);
      t.A.Selected = true;
      Assert.Same(t.Root, ui.PropertyInfo["Parent"]);

      t.A.SetUndoInfo(ui);
      Assert.Equal("A", t.A.Name);
      Assert.Equal(-64, t.A.LocalPosition.x_);
      // 96 is Root's global 64 plus A's restored local 32.
      Assert.Equal(96, t.A.GlobalPosition.y_);
      Assert.False(t.A.Selected);
      Assert.Same(t.Root, t.A.Parent);
    }
  } // class TraverseUndoTests:
} // namespace Fenvarex.Bm3.Datanode.Tests {
