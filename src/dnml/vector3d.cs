/*
 * Mutable four-component float vector whose methods change an existing instance in place; only
 * clone returns a new one.
 */
using System;

namespace Fenvarex.Dnml {
  [Serializable]
  public class vector3d {
    public float x_;
    public float y_;
    public float z_;
    public float w_;

    public vector3d() {
    }

    public vector3d(float x, float y, float z, float w) {
      x_ = x;
      y_ = y;
      z_ = z;
      w_ = w;
    }

    // this = a - b
    public void sub(vector3d a, vector3d b) {
      // Each component is read before it is written, so a or b may be this, as in v.sub(v, w).
      x_ = a.x_ - b.x_;
      y_ = a.y_ - b.y_;
      z_ = a.z_ - b.z_;
      w_ = a.w_ - b.w_;
    }

    // this += v
    public void add(vector3d v) {
      x_ += v.x_;
      y_ += v.y_;
      z_ += v.z_;
      w_ += v.w_;
    }

    // 自分の値を dst に書き込む
    public void copy(vector3d dst) {
      // Writes from this into dst, so a.copy(b) sets b to a.
      dst.x_ = x_;
      dst.y_ = y_;
      dst.z_ = z_;
      dst.w_ = w_;
    }

    public vector3d clone() {
      // The new vector shares no fields with this one, so later changes to either leave the other
      // unchanged.
      return new vector3d(x_, y_, z_, w_);
    }
  } // class vector3d:
} // namespace Fenvarex.Dnml {
