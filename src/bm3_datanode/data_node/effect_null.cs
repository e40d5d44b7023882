/*
 * Group node with a fixed icon whose ResIdeNode is marked NodeTypeConst.Nothing.
 */
using System;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class EffectNull : GroupNodeBase {
    public override string IconName {get{return @"effect_effectnull";}}

    public EffectNull() {
      ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.Nothing;
    }
  }
}
