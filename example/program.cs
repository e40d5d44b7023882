/*
 * Builds a solution with one project, a root, two emitters and a gravity field under the first
 * emitter, then lays the tree out and prints it. Print walks every node from the solution,
 * indenting it by generation and listing its summary lines under it. The tree is then saved to the
 * XML path given as the single argument, loaded back as a Solution and printed again so the two
 * outputs can be compared.
 */
using System;
using Fenvarex.Bm3.Datanode;
using Fenvarex.Bm3.SdkAdapter;

// Builds a small effect tree as the editor does, lays it out, saves it to the
// XML file named on the command line and loads it back.
namespace Fenvarex.Bm3.Datanode.Example {
  public static class Program {
    static void Print(Solution solution) {
      solution.ForwardTraverseNode(delegate(NodeBase node) {
        // Two spaces per generation, so a node with GenerationCount 2 is indented four spaces.
        string indent = new string(' ', node.GenerationCount * 2);
        Console.WriteLine("{0}{1} ({2}, {3})", indent, node.Name,
          node.GlobalPosition.x_, node.GlobalPosition.y_);
        foreach(string line in node.SummryStringList)
          Console.WriteLine("{0}  | {1}", indent, line);
      });
    }

    public static int Main(string[] args) {
      // Exactly one argument, the XML path, is needed; anything else prints usage and exits with
      // code 2.
      if(args.Length != 1) {
        Console.Error.WriteLine("usage: example <file.xml>");
        return 2;
      }
      Solution solution = new Solution();
      EffectProject project = new EffectProject();
      project.Name = "Project";
      EffectNull root = new EffectNull();
      root.Name = "Root";
      root.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.Root;
      EffectEmitter spark = new EffectEmitter();
      spark.Name = "Spark";
      spark.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterPoint;
      EffectEmitter ring = new EffectEmitter();
      ring.Name = "Ring";
      ring.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterPoint;
      ring.EmitterType = EmitterTypeConst.RingSurface;
      EffectField gravity = new EffectField();
      gravity.Name = "Gravity";
      gravity.ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.ForceGravity;
      gravity.FieldType = FieldTypeConst.Gravity;

      solution.Add(project);
      project.Add(root);
      root.Add(spark);
      root.Add(ring);
      spark.Add(gravity);
      solution.DispositionChild();
      Print(solution);

      solution.SaveToFile(args[0]);
      Console.WriteLine("saved to {0}; loaded back:", args[0]);
      Print((Solution)NodeBase.LoadFromFile<Solution>(args[0], null));
      return 0;
    }
  }
}
