/*
 * Group node for a field, built the same way as the emitter node. Its field type is stored on
 * ResIdeNode and drives the icon name and the parameter string.
 */
using System;
using System.Xml.Serialization;
using Fenvarex.Dnml;
using Fenvarex.Bm3.SdkAdapter;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class EffectField : GroupNodeBase {
    public override string IconName {get{return "field_" + FieldType.ToString().ToLower();}}
    public FieldTypeConst FieldType {set {ResIdeNode.Basic_Basic_FieldType = value;
      SyncNodeType();} get{return ResIdeNode.Basic_Basic_FieldType;}}

    /// <summary>
    /// Yields the runtime class name, a dot, then the field type name.
    /// </summary>
    public override string DataNodeParameterString {get{return GetType().Name +
      "." + FieldType.ToString();}}

    public EffectField() {
      ResIdeNode.Basic_Meta_NodeType = NodeTypeConst.EffectField;
    }
  } // class EffectField:
} // namespace Fenvarex.Bm3.Datanode {
