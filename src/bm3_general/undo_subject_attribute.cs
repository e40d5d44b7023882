using System;

namespace Fenvarex.Bm3.General {
  // Undo の対象となるプロパティーに付ける
  [AttributeUsage(AttributeTargets.Property)]
  public class UndoSubjectAttribute : Attribute {
    // true なら値をコピーせず、参照をそのまま持つ
    public bool IsShallowCopy {get; set;}
  } // class UndoSubjectAttribute:
} // namespace Fenvarex.Bm3.General {
