/*
 * Attributes that tag ResIdeNode properties; one lists the node strings a property belongs to, the
 * other only marks group-unit parameters.
 */
using System;

namespace Fenvarex.Bm3.SdkAdapter {
  // パラメーターが所属するノードの DataNodeParameterString
  [AttributeUsage(AttributeTargets.Property)]
  public class DataNodeParameterAttribute : Attribute {
    private string[] names_;

    public DataNodeParameterAttribute(params string[] names) {
      names_ = names;
    }

    public bool IsContains(string name) {
      // Array.IndexOf uses Equals, so the match is exact and case-sensitive; an attribute built
      // with no names matches nothing.
      return Array.IndexOf(names_, name) >= 0;
    }
  } // class DataNodeParameterAttribute:

  // グループユニットのパラメーターの印
  [AttributeUsage(AttributeTargets.Property)]
  public class GroupUnitParameterAttribute : Attribute {
  } // class GroupUnitParameterAttribute:
} // namespace Fenvarex.Bm3.SdkAdapter {
