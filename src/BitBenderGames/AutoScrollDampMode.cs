/*
 * Selects how auto-scrolling slows down: default, slow fade-out or custom damping.
 */
using UnityEngine;

namespace BitBenderGames {
  public enum AutoScrollDampMode {    DEFAULT = 0,    SLOW_FADE_OUT = 1,    CUSTOM = 2 };

}
