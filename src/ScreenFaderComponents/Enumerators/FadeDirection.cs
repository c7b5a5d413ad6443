/*
 * The two fade directions, In and Out, used by the screen fader components.
 */
namespace ScreenFaderComponents.Enumerators {
    public enum FadeDirection {
        In,
        Out
    }
}
