/*
 * Whether to show movement markers: detect automatically, always or never.
 */
namespace SylaNex {
    public enum JawMotionShowMovementMarkerOptions {
        AutoDetect,
        Always,
        Never
    }
}
