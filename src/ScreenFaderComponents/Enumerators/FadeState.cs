/*
 * Fade states: fading in or out, stopped, or finished in either direction.
 */
namespace ScreenFaderComponents.Enumerators {
    public enum FadeState {
        In,
        Out,
        Stop,
        InEnd,
        OutEnd
    }
}
