/*
 * Root group node that reports IsAbstract true, so GroupNodeBase skips the NodeBase calls for its
 * own position, hit test, drag and traversal and acts only on its children. It is never selected.
 */
using System;
using System.Xml.Serialization;
using Fenvarex.Dnml;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class Solution : GroupNodeBase {
    // プロパティー
    [XmlIgnore]
    public string Filename {get; set;}

    [XmlAttribute("FileVersion")]
    public string FileVersion {get{return "0.6.0";} set {}}
    [XmlAttribute("AuthoringTool")]
    public string AuthoringTool {get{return "Fenvarex.Bm3.Ide";}set {}}
    [XmlAttribute("Date")]
    public string Date {get{return DateTime.Now.ToString(@"s");}set{}}

    public override bool IsAbstract { get{return true;} }

    // コンストラクター
    public Solution() {
      Filename = "";
    }

    // property
    public override bool Selected {
      get {return false;}
      set {}
    }
    [XmlIgnore]
    public override bool InsideSelectBox {
      get {return false;}
      set {}
    }
  } // class Solution:
} // namespace Fenvarex.Bm3.Datanode {
