/*
 * Serializable holder for one expanded flag, with a parameterless constructor.
 */
using System;

namespace Fenvarex.Bm3.Datanode {
  [Serializable]
  public class ResIdeNodeAdditionParam {
    public bool IsExpanded {get; set;}
    public ResIdeNodeAdditionParam() {
    }
  } // class ResIdeNodeAdditionParam:
} // namespace Fenvarex.Bm3.Datanode {
