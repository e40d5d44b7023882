/*
 * Reflection helper reached through one shared instance, which the private constructor keeps
 * unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenvarex.Bm3.General {
  // リフレクションの手助け
  public class DotNet {
    private static readonly DotNet instance_ = new DotNet();

    public static DotNet Instance {get{return instance_;}}

    private DotNet() {
    }

    // 継承したものも含めて、p に付いた T 型の属性
    public IEnumerable<T> GetCustomAttributes<T>(PropertyInfo p) where T : Attribute {
      // Inherit is true, so attributes on overridden base properties count too.
      return Attribute.GetCustomAttributes(p, typeof(T), true).Cast<T>();
    }

    public PropertyInfo GetProperty(Type t, string name) {
      // Returns null when no public property has that name.
      return t.GetProperty(name);
    }
  } // class DotNet:
} // namespace Fenvarex.Bm3.General {
