/*
 * Exercises tree edits, checking that ChildList, the parallel ResIdeNode child lists, indexes and
 * parent links stay in step through insert, remove and clear. Further tests tell a parent and
 * child apart in either argument order, and number new names. Others check that emitter and field
 * types map to node kinds and icons, which nodes may connect, and that active start offsets add up
 * along the ancestor chain.
 */
using System.Collections.Generic;
using Fenvarex.Bm3.Datanode;
using Fenvarex.Bm3.SdkAdapter;
using Xunit;

namespace Fenvarex.Bm3.Datanode.Tests {
  public class TreeTests {
    [Fact]
    public void AddInsertRemoveClearKeepChildListParentsAndResIdeNodeChildren() {
      TreeBuilder t = new TreeBuilder();
      EffectEmitter c = new EffectEmitter();
      // Inserting at 0 moves A to index 1 and puts c's ResIdeNode first in Root's ResIdeNode list
      // as well.
      t.Root.Insert(c, 0);
      Assert.Equal(new NodeBase[] {c, t.A, t.B}, t.Root.ChildList);
      Assert.Equal(new[] {c.ResIdeNode, t.A.ResIdeNode, t.B.ResIdeNode},
        t.Root.ResIdeNode.ChildList);
      Assert.Equal(1, t.A.Index);
      Assert.Same(t.Root, c.Parent);
      // c sits three links below Solution: Root, Project, Solution.
      Assert.Equal(3, c.GenerationCount);
      Assert.Same(t.Project, t.F.ParentEffectProject);

      // Removing A detaches it: no parent, index -1, and F beneath it no longer reaches a project.
      t.Root.Remove(t.A);
      Assert.Equal(new NodeBase[] {c, t.B}, t.Root.ChildList);
      Assert.Equal(new[] {c.ResIdeNode, t.B.ResIdeNode}, t.Root.ResIdeNode.ChildList);
      Assert.Equal(2, t.Root.ChildCount);
      Assert.False(t.A.HasParent);
      Assert.Equal(-1, t.A.Index);
      Assert.Null(t.F.ParentEffectProject);

      // After Clear and one Add the ResIdeNode list holds only A, so Clear empties both lists.
      t.Root.Clear();
      t.Root.Add(t.A);
      Assert.Equal(new[] {t.A.ResIdeNode}, t.Root.ResIdeNode.ChildList);
      Assert.Equal(0, t.A.Index);
    }

    [Fact]
    public void ParentChildPairIsToldApartInEitherOrder() {
      TreeBuilder t = new TreeBuilder();
      // (F, A) is a direct pair; siblings and a null argument are not. RiddleParent and
      // RiddleChild return the right node whichever order the pair comes in.
      Assert.True(NodeBase.IsParentChildPair(t.F, t.A));
      Assert.False(NodeBase.IsParentChildPair(t.A, t.B));
      Assert.False(NodeBase.IsParentChildPair(null, t.A));
      Assert.Same(t.A, NodeBase.RiddleParent(t.A, t.F));
      Assert.Same(t.A, NodeBase.RiddleParent(t.F, t.A));
      Assert.Same(t.F, NodeBase.RiddleChild(t.A, t.F));
      Assert.Same(t.F, NodeBase.RiddleChild(t.F, t.A));
    }

    [Fact]
    public void SequentialNameTakesTheNextFreeNumber() {
      TreeBuilder t = new TreeBuilder();
      t.A.Name = "Emitter1";
      t.B.Name = "Emitter3";
      t.F.Name = "Dust";
      List<NodeBase> others = new List<NodeBase> {t.A, t.B, t.F};

      EffectEmitter e = new EffectEmitter();
      e.Name = "Emitter";
      // Takes one above the highest number used with the same base: Emitter1 and Emitter3 give
      // Emitter4, not the free 2.
      e.SetSequentialNumberName(others);
      Assert.Equal("Emitter4", e.Name);
      // A trailing number on the node's own name is dropped first, so Emitter1 also becomes
      // Emitter4.
      e.Name = "Emitter1";
      e.SetSequentialNumberName(others);
      Assert.Equal("Emitter4", e.Name);
      // With no numbered Dust in the list numbering starts at 1, even though plain Dust is taken.
      e.Name = "Dust";
      e.SetSequentialNumberName(others);
      Assert.Equal("Dust1", e.Name);
    }

    [Fact]
    public void NodeKindsFollowTypesAndDecideConnections() {
      TreeBuilder t = new TreeBuilder();
      Assert.True(t.Root.IsControlNode);
      Assert.True(t.A.IsEmitterNode);
      Assert.True(t.F.IsFieldNode);

      // Setting the emitter or field type also rewrites the node type and the icon name.
      t.A.EmitterType = EmitterTypeConst.RingSurface;
      Assert.Equal(NodeTypeConst.EmitterRingSurface, t.A.ResIdeNode.Basic_Meta_NodeType);
      Assert.Equal("emitter_ringsurface", t.A.IconName);
      t.F.FieldType = FieldTypeConst.Vortex;
      Assert.Equal(NodeTypeConst.ForceVortex, t.F.ResIdeNode.Basic_Meta_NodeType);
      Assert.Equal("field_vortex", t.F.IconName);
      EffectEmitter fresh = new EffectEmitter();
      fresh.EmitterType = EmitterTypeConst.Line;
      // A fresh emitter outside any tree reads EmitterRoot after the type change, not EmitterLine.
      Assert.Equal(NodeTypeConst.EmitterRoot, fresh.ResIdeNode.Basic_Meta_NodeType);

      // X.IsConnectParent(Y): an emitter connects to a field but not to another emitter, Root to
      // both, and Project to neither, though Project is Root's actual parent.
      Assert.True(t.A.IsConnectParent(t.F));
      Assert.True(t.Root.IsConnectParent(t.F));
      Assert.True(t.Root.IsConnectParent(t.B));
      Assert.False(t.A.IsConnectParent(t.B));
      Assert.False(t.Project.IsConnectParent(t.F));
      Assert.False(t.Project.IsConnectParent(t.Root));
      Assert.True(t.Root.IsDisconnectFromParent);
      Assert.False(t.Project.IsDisconnectFromParent);
    }

    [Fact]
    public void ActiveStartAddsUpTheAncestors() {
      TreeBuilder t = new TreeBuilder();
      t.Project.ResIdeNode.Basic_Basic_ActiveStart = 10;
      t.Root.ResIdeNode.Basic_Basic_ActiveStart = 5;
      t.A.ResIdeNode.Basic_Basic_ActiveStart = 3;
      // F's 18 is 10 + 5 + 3 from Project, Root and A; B gets 15 because A is not among its
      // ancestors.
      Assert.Equal(18, t.F.ActiveStartHierarchy);
      Assert.Equal(15, t.B.ActiveStartHierarchy);
    }
  } // class TreeTests:
} // namespace Fenvarex.Bm3.Datanode.Tests {
