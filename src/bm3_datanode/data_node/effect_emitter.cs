/*
 * Group node for an emitter. Its emitter type is stored on ResIdeNode, and both the icon name and
 * the parameter string are built from that type.
 */
using System;
using System.Xml.Serialization;
using Fenvarex.Dnml;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class EffectEmitter : GroupNodeBase {
    public override string IconName {get{return @"emitter_" +
      EmitterType.ToString().ToLower();}}
    /// <summary>
    /// Writes the type through to ResIdeNode first, then calls SyncNodeType.
    /// </summary>
    public EmitterTypeConst EmitterType { set{ResIdeNode.Basic_Basic_EmitterType = value;
      SyncNodeType();} get{return ResIdeNode.Basic_Basic_EmitterType;}}

    public override string DataNodeParameterString {get{return
      GetType().Name  + "." + EmitterType.ToString();}}

    public EffectEmitter() {
      ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EmitterRoot;
    }
  }
}
