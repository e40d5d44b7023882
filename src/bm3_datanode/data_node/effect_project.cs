/*
 * Group node with a fixed icon name; like the null node, its constructor marks ResIdeNode
 * NodeTypeConst.Nothing.
 */
using System;
using System.Xml.Serialization;
using Fenvarex.Dnml;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class EffectProject : GroupNodeBase {
    public override string IconName {get{return @"effect_effectproject";}}

    public EffectProject() {
      ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.Nothing;
    }
  }
}
