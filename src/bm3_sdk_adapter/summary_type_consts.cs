/*
 * Enums for the kind shown in a node summary for each section: generation, movement, rotation,
 * scale, colour, blend, deformation, quad and stripe. Each value has a caption through
 * EnumAttribute, and ResIdeNode holds one property of each type. Values start at 0, so the first
 * member is the default.
 */
using System;
using Fenvarex.Bm3.General;

namespace Fenvarex.Bm3.SdkAdapter {
  // ノードの要約に出る種類
  public enum GenerateTypeConst {
    [Enum(Caption = "ショット")] Shot,
    [Enum(Caption = "連続")] Continuous,
  }

  /// <summary>
  /// Translate, Rotate and Scale declare the same three members but are separate types, so a value
  /// of one needs an explicit cast to become another.
  /// </summary>
  public enum TranslateTypeConst {
    [Enum(Caption = "一定")] Constant,
    [Enum(Caption = "速度")] Speed,
    [Enum(Caption = "カーブ")] Curve,
  }

  public enum RotateTypeConst {
    [Enum(Caption = "一定")] Constant,
    [Enum(Caption = "速度")] Speed,
    [Enum(Caption = "カーブ")] Curve,
  }

  public enum ScaleTypeConst {
    [Enum(Caption = "一定")] Constant,
    [Enum(Caption = "速度")] Speed,
    [Enum(Caption = "カーブ")] Curve,
  }

  /// <summary>
  /// ColorTypeConst has no Speed member, so Curve is 1 here but 2 in TranslateTypeConst; converting
  /// between them by number picks the wrong member.
  /// </summary>
  public enum ColorTypeConst {
    [Enum(Caption = "一定")] Constant,
    [Enum(Caption = "カーブ")] Curve,
  }

  public enum BlendTypeConst {
    [Enum(Caption = "通常")] Normal,
    [Enum(Caption = "加算")] Add,
    [Enum(Caption = "減算")] Sub,
  }

  public enum TransformTypeConst {
    [Enum(Caption = "なし")] None,
    [Enum(Caption = "ねじれ")] Twist,
  }

  /// <summary>
  /// Quad and Stripe share the same members and numbering, yet remain distinct types.
  /// </summary>
  public enum QuadTypeConst {
    [Enum(Caption = "ビルボード")] Billboard,
    [Enum(Caption = "ポリゴン")] Polygon,
  }

  public enum StripeTypeConst {
    [Enum(Caption = "ビルボード")] Billboard,
    [Enum(Caption = "ポリゴン")] Polygon,
  }
} // namespace Fenvarex.Bm3.SdkAdapter {
