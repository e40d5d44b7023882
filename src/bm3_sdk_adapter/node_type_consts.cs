/*
 * Enums for node kinds, emitter shapes and field kinds; emitter and field values carry a display
 * caption through EnumAttribute.
 */
using System;
using Fenvarex.Bm3.General;

namespace Fenvarex.Bm3.SdkAdapter {
  /// <summary>
  /// Values count up from 0 in declaration order, so Nothing is the default of an unset field and
  /// reordering members renumbers saved values.
  /// </summary>
  public enum NodeTypeConst {
    Nothing,
    Root,
    Dummy,
    EmitterRoot,
    EmitterPoint,
    EmitterLine,
    EmitterRingInside,
    EmitterRingSurface,
    EmitterPeripheralPoint,
    EffectField,
    FieldDamping,
    FieldNoise,
    FieldTurbulence,
    ForceGravity,
    ForceOrbital,
    ForceVortex,
  }

  public enum EmitterTypeConst {
    [Enum(Caption = "点")] Point,
    [Enum(Caption = "線")] Line,
    [Enum(Caption = "リング内部")] RingInside,
    [Enum(Caption = "リング表面")] RingSurface,
  }

  public enum FieldTypeConst {
    [Enum(Caption = "渦")] Vortex,
    [Enum(Caption = "重力")] Gravity,
    [Enum(Caption = "軌道")] Orbital,
  }
} // namespace Fenvarex.Bm3.SdkAdapter {
