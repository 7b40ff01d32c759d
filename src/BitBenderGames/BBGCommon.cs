/*
 * Camera options: snap angle, panning plane (side-scroll XY or top-down XZ), and perspective zoom
 * mode.
 */
using UnityEngine;

namespace BitBenderGames {
  public enum SnapAngle {    Straight_0_Degrees = 0,    Diagonal_45_Degrees = 1 };

  public enum CameraPlaneAxes {  XY_2D_SIDESCROLL = 0,  XZ_TOP_DOWN = 1  };

  public enum PerspectiveZoomMode { FIELD_OF_VIEW = 0, TRANSLATION = 1};
}
