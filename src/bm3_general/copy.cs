/*
 * Deep-copies an object by writing it with a DataContractSerializer for its runtime type into
 * memory and reading it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Fenvarex.Bm3.General {
  public static class Copy {
    // [Serializable] な値をメモリーに書き出して読み戻し、深いコピーを作る
    public static object DeepCopyClone(object src) {
      DataContractSerializer s = new DataContractSerializer(src.GetType());
      using(MemoryStream ms = new MemoryStream()) {
        s.WriteObject(ms, src);
        // Rewind first, or ReadObject would start at the end of the stream.
        ms.Position = 0;
        return s.ReadObject(ms);
      }
    }
  } // class Copy:
} // namespace Fenvarex.Bm3.General {
