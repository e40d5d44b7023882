/*
 * Builds the five-node tree shared by every test, naming each node and setting its node type
 * before linking it in. The layout call comes last, once all nodes are attached, and yields the
 * positions the position, save and undo tests expect.
 */
using Fenvarex.Bm3.Datanode;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode.Tests {
  // Solution > Project > Root > (A > F, B), as the editor builds it
  public class TreeBuilder {
    public Solution Solution = new Solution();
    public EffectProject Project = new EffectProject();
    public EffectNull Root = new EffectNull();
    public EffectEmitter A = new EffectEmitter();
    public EffectEmitter B = new EffectEmitter();
    public EffectField F = new EffectField();

    public TreeBuilder() {
      Project.Name = "Project";
      Root.Name = "Root";
      A.Name = "A";
      B.Name = "B";
      F.Name = "F";
      Root.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.Root;
      A.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterPoint;
      B.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterPoint;
      F.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.ForceGravity;
      F.FieldType = FieldTypeConst.Gravity;
      Solution.Add(Project);
      Project.Add(Root);
      Root.Add(A);
      Root.Add(B);
      A.Add(F);
      // Must follow the last Add so every node is laid out, for example A at local (-64,32) and B
      // at (64,32).
      Solution.DispositionChild();
    }
  } // class TreeBuilder:
} // namespace Fenvarex.Bm3.Datanode.Tests {
