/*
 * Mutable RGBA colour with public float fields; the empty constructor leaves all four at 0.
 */
using System;

namespace Fenvarex.Dnml {
  [Serializable]
  public class color_rgba {
    public float r_;
    public float g_;
    public float b_;
    public float a_;

    public color_rgba() {
    }
  } // class color_rgba:
} // namespace Fenvarex.Dnml {
