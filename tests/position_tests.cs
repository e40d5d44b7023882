/*
 * Checks the layout that DispositionChild gives the TreeBuilder tree, the spots and areas derived
 * from it, hit testing by global point and dragging. A global position is the parent's global plus
 * the node's local, which the expected numbers below rely on.
 */
using Fenvarex.Bm3.Datanode;
using Fenvarex.Dnml;
using Xunit;

namespace Fenvarex.Bm3.Datanode.Tests {
  public class PositionTests {
    /// <summary>
    /// Only x and y are compared; z and w are never checked.
    /// </summary>
    static void AssertXY(float x, float y, vector3d v) {
      Assert.Equal(x, v.x_);
      Assert.Equal(y, v.y_);
    }

    [Fact]
    public void DispositionPutsChildrenSideBySideUnderTheirParent() {
      TreeBuilder t = new TreeBuilder();
      AssertXY(-64, 32, t.A.LocalPosition);
      AssertXY(64, 32, t.B.LocalPosition);
      AssertXY(0, 64, t.Root.GlobalPosition);
      AssertXY(-64, 128, t.F.GlobalPosition);

      // B keeps y 32 although 5 was asked for, while x takes the new 10; Project below does accept
      // its y of 5.
      t.B.LocalPosition = new vector3d(10, 5, 0, 1);
      AssertXY(10, 32, t.B.LocalPosition);
      t.Project.LocalPosition = new vector3d(0, 5, 0, 1);
      AssertXY(0, 5, t.Project.LocalPosition);
      // F drops from 128 to 101, so Project's y had been 32: 128 - 32 + 5.
      AssertXY(-64, 101, t.F.GlobalPosition);
    }

    [Fact]
    public void NewNodeSpotAndSubtreeArea() {
      TreeBuilder t = new TreeBuilder();
      AssertXY(0, 32, t.B.MakeNextSiblingLocalPosition());
      AssertXY(192, 32, t.Root.MakeNextSiblingLocalPosition());

      // The area pads node positions by 64 across and 16 down: A and F at x -64 and B at 64 give
      // -128..128, and Root at y 64 down to F at 128 give 48..144.
      NodeBase.Rectangle rc = t.Root.HierarchyRectangle();
      Assert.Equal(new float[] {-128, 128, 48, 144},
        new[] {rc.MinX, rc.MaxX, rc.MinY, rc.MaxY});
      // Collapsed, Root's area covers only itself: 0 ± 64 across, 64 ± 16 down.
      t.Root.IsExpand = false;
      rc = t.Root.HierarchyRectangle();
      Assert.Equal(new float[] {-64, 64, 48, 80},
        new[] {rc.MinX, rc.MaxX, rc.MinY, rc.MaxY});
    }

    [Fact]
    public void HitTestFindsTheNodeUnlessItsBranchIsCollapsed() {
      TreeBuilder t = new TreeBuilder();
      // F sits at global (-64,128); this point is offset (56,-8) from it, which is what the local
      // conversion below returns.
      vector3d near_f = new vector3d(-64 + 56, 128 - 8, 0, 1);
      Assert.Same(t.F, t.Solution.GetNode(near_f));
      Assert.Same(t.A, t.Solution.GetNode(new vector3d(-64, 96, 0, 1)));
      Assert.Null(t.Solution.GetNode(new vector3d(300, 300, 0, 1)));
      AssertXY(56, -8, t.F.MakeLocalPositionFromGlobalPosition(near_f));

      // Collapsing A hides F from hit testing, while A's own collapsed flag leaves A's check true.
      t.A.IsExpand = false;
      Assert.False(t.F.IsExpandAllHierarchy());
      Assert.True(t.A.IsExpandAllHierarchy());
      Assert.Null(t.Solution.GetNode(near_f));
    }

    [Fact]
    public void DragMovesSelectedNodeOnTheGridAndCarriesItsChildren() {
      TreeBuilder t = new TreeBuilder();
      t.A.Selected = true;
      Assert.True(t.F.ParentSelected);
      Assert.False(t.B.ParentSelected);

      // Expected positions land on multiples of 8; F keeps its local (0,32) and its global follows
      // A: Root 64 + A 40 + F 32 = 136.
      t.A.BeginDragMove();
      t.A.DragMove(new vector3d(13, -13, 0, 0));
      AssertXY(-72, 40, t.A.LocalPosition);
      AssertXY(0, 32, t.F.LocalPosition);
      AssertXY(-72, 136, t.F.GlobalPosition);
      t.A.DragMove(new vector3d(-3, 0, 0, 0));
      AssertXY(-64, 32, t.A.LocalPosition);
    }
  } // class PositionTests:
} // namespace Fenvarex.Bm3.Datanode.Tests {
