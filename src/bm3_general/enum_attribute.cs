using System;

namespace Fenvarex.Bm3.General {
  // 列挙子の表示名
  [AttributeUsage(AttributeTargets.Field)]
  public class EnumAttribute : Attribute {
    public string Caption {get; set;}
  } // class EnumAttribute:
} // namespace Fenvarex.Bm3.General {
