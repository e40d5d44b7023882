/*
 * Round-trips the TreeBuilder tree through SaveToFile and LoadFromFile, then checks the header
 * attributes, node kinds, parameters, positions and parent links that come back. The file is read
 * as text before loading and deleted afterwards. A second test checks the caption-based summary
 * lines each node kind reports and how they follow parameter changes.
 */
using System.Collections.Generic;
using System.IO;
using Fenvarex.Bm3.Datanode;
using Fenvarex.Bm3.SdkAdapter;
using Fenvarex.Dnml;
using Xunit;

namespace Fenvarex.Bm3.Datanode.Tests {
  public class SaveSummaryTests {
    [Fact]
    public void SavedTreeLoadsBackWithKindsParametersPositionsAndParents() {
      TreeBuilder t = new TreeBuilder();
      // B was built as a point emitter; the new emitter type has to reach the saved node type,
      // which is checked after reload as EmitterLine.
      t.B.EmitterType = EmitterTypeConst.Line;
      t.A.Color.r_ = 0.5f;
      t.A.LocalPosition = new vector3d(-100, 48, 0, 1);
      string file = Path.GetTempFileName();
      t.Solution.SaveToFile(file);
      string xml = File.ReadAllText(file);
      // The loaded Solution is a new object; the casts below walk its ChildList by index in the
      // order the nodes were added.
      Solution s = (Solution)NodeBase.LoadFromFile<Solution>(file, null);
      File.Delete(file);

      Assert.Contains("FileVersion=\"0.6.0\"", xml);
      Assert.Contains("AuthoringTool=\"Fenvarex.Bm3.Ide\"", xml);
      EffectProject p = (EffectProject)s.ChildList[0];
      EffectNull root = (EffectNull)p.ChildList[0];
      EffectEmitter a = (EffectEmitter)root.ChildList[0];
      EffectEmitter b = (EffectEmitter)root.ChildList[1];
      EffectField f = (EffectField)a.ChildList[0];
      Assert.Equal(new[] {"Project", "Root", "A", "B", "F"},
        new[] {p.Name, root.Name, a.Name, b.Name, f.Name});
      Assert.Equal(NodeTypeConst.Root, root.ResIdeNode.Basic_Meta_NodeType);
      Assert.Equal(NodeTypeConst.EmitterLine, b.ResIdeNode.Basic_Meta_NodeType);
      Assert.Equal(EmitterTypeConst.Line, b.EmitterType);
      Assert.Equal(NodeTypeConst.ForceGravity, f.ResIdeNode.Basic_Meta_NodeType);
      Assert.Equal(0.5f, a.Color.r_);
      Assert.Equal(-100, a.LocalPosition.x_);
      // 144 is Root's 64 plus A's new local y of 48 plus F's 32, so A's moved position survived
      // the reload.
      Assert.Equal(144, f.GlobalPosition.y_);
      Assert.Same(s, p.Parent);
      Assert.Same(a, f.Parent);
      // The parallel ResIdeNode tree is rebuilt as well, with children in the same order as
      // Root's.
      Assert.Equal(new[] {a.ResIdeNode, b.ResIdeNode}, root.ResIdeNode.ChildList);
    }

    [Fact]
    public void SummaryListsTheParametersOfTheNodeKindWithCaptions() {
      TreeBuilder t = new TreeBuilder();
      List<string> l = t.A.SummryStringList;
      // A point emitter reports 11 lines, one of them its emitter type shown with its caption.
      Assert.Equal(11, l.Count);
      Assert.Contains("エミッタータイプ：点", l);
      // SummryString is the same lines joined with a newline.
      Assert.Equal(string.Join("\n", l), t.A.SummryString);
      // Changing the emitter type changes both the parameter string and the emitter type line.
      t.A.EmitterType = EmitterTypeConst.RingInside;
      Assert.Equal("EffectEmitter.RingInside", t.A.DataNodeParameterString);
      Assert.Contains("エミッタータイプ：リング内部", t.A.SummryStringList);

      // A gravity field reports only its display flag, shown as ON or OFF; the project reports no
      // lines.
      Assert.Equal(new[] {"表示　　　　　　　：ON"}, t.F.SummryStringList);
      t.F.ResIdeNode.Basic_Meta_Display = false;
      Assert.Equal("表示　　　　　　　：OFF", t.F.SummryString);
      Assert.Empty(t.Project.SummryStringList);
      Assert.True(t.A.IsUseTexture);
      Assert.False(t.F.IsUseTexture);
    }
  } // class SaveSummaryTests:
} // namespace Fenvarex.Bm3.Datanode.Tests {
