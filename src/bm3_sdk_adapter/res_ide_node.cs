/*
 * Holds one node's data: name, colour, kind, type selections and an ordered list of child nodes.
 * The string constants feed the DataNodeParameter attributes, so a caller matching attributes by
 * reflection can tell which properties belong to which node string; every tagged property also
 * carries GroupUnitParameter. The child list is skipped by XML serialization. The constructor
 * leaves name and colour non-null and Display true, while every enum property starts at its first
 * member.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fenvarex.Dnml;

namespace Fenvarex.Bm3.SdkAdapter {
  // ノード１つ分の情報（名前、色、種類、パラメーター）と子ノードの並び
  [Serializable]
  public class ResIdeNode {
    // パラメーターが所属するノードの DataNodeParameterString
    private const string EmitterPoint = "EffectEmitter.Point";
    /// <summary>
    /// These strings must equal the names later passed to IsContains exactly, because that
    /// comparison is case-sensitive; changing one makes IsContains return false for it.
    /// </summary>
    private const string EmitterLine = "EffectEmitter.Line";
    private const string EmitterRingInside = "EffectEmitter.RingInside";
    private const string EmitterRingSurface = "EffectEmitter.RingSurface";
    private const string FieldVortex = "EffectField.Vortex";
    private const string FieldGravity = "EffectField.Gravity";
    private const string FieldOrbital = "EffectField.Orbital";

    // メンバー
    private List<ResIdeNode> child_list_ = new List<ResIdeNode>();

    // プロパティー
    public string Basic_Meta_Name {get; set;}
    /// <summary>
    /// Starts as a fresh color_rgba whose four components are all 0.
    /// </summary>
    public color_rgba Basic_Meta_NodeColor {get; set;}
    /// <summary>
    /// Stays Nothing, value 0, until set, as the example does for every node it creates.
    /// </summary>
    public NodeTypeConst Basic_Meta_NodeType {get; set;}
    /// <summary>
    /// Defaults to Vortex, the first FieldTypeConst member; ActiveStart below defaults to 0.
    /// </summary>
    public FieldTypeConst Basic_Basic_FieldType {get; set;}
    public int Basic_Basic_ActiveStart {get; set;}

    /// <summary>
    /// Display is the only property tagged for the three field strings as well as the four emitter
    /// strings.
    /// </summary>
    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface, FieldVortex, FieldGravity, FieldOrbital)]
    [GroupUnitParameter]
    public bool Basic_Meta_Display {get; set;}

    /// <summary>
    /// Not set by the constructor, so it stays null until assigned.
    /// </summary>
    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public string Texture_Layer1_PictureName {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public EmitterTypeConst Basic_Basic_EmitterType {get; set;}

    /// <summary>
    /// This and the type properties after it are tagged only for the four emitter strings and each
    /// defaults to its first enum member, for example Shot here.
    /// </summary>
    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public GenerateTypeConst Generate_Basic_GenerateType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public TranslateTypeConst Move_Basic_TranslateType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public RotateTypeConst Rotate_Basic_RotateType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public ScaleTypeConst Scale_Basic_ScaleType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public ColorTypeConst Color_Basic_ColorType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public BlendTypeConst Blend_Basic_BlendType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public TransformTypeConst Deformation_Basic_TransformType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public QuadTypeConst Detail_Basic_QuadType {get; set;}

    [DataNodeParameter(EmitterPoint, EmitterLine, EmitterRingInside,
      EmitterRingSurface)]
    [GroupUnitParameter]
    public StripeTypeConst Detail_Basic_StripeType {get; set;}

    // 子ノードの並び（GroupNodeBase の ChildList と同じ順、保存は ChildList が行う）
    [XmlIgnore]
    public List<ResIdeNode> ChildList {get{return child_list_;}}

    // コンストラクター
    public ResIdeNode() {
      Basic_Meta_Name = "";
      Basic_Meta_NodeColor = new color_rgba();
      // Display is the one tagged property given a non-default start value.
      Basic_Meta_Display = true;
    }

    // メソッド
    public void ClearChild() {
      // Empties this list only; the child objects themselves are not changed.
      child_list_.Clear();
    }

    public void AddChild(ResIdeNode child) {
      // No duplicate check, so the same node can appear twice in the list.
      child_list_.Add(child);
    }

    public void InsertChild(int index, ResIdeNode child) {
      // Index may run from 0 to Count; with two children, InsertChild(2, x) appends x at the end.
      child_list_.Insert(index, child);
    }

    public void RemoveChild(int index) {
      // Index must run from 0 to Count - 1, and later children shift down by one.
      child_list_.RemoveAt(index);
    }
  } // class ResIdeNode:
} // namespace Fenvarex.Bm3.SdkAdapter {
