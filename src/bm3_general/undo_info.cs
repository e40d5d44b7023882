/*
 * Maps property names to saved values; the getter hands out the live dictionary, so callers fill
 * and read it directly.
 */
using System;
using System.Collections.Generic;

namespace Fenvarex.Bm3.General {
  // プロパティー名から保存した値への対応
  public class UndoInfo {
    private Dictionary<string, object> property_info_ =
      new Dictionary<string, object>();

    public Dictionary<string, object> PropertyInfo {get{return property_info_;}}
  } // class UndoInfo:
} // namespace Fenvarex.Bm3.General {
