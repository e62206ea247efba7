/*
 * Lists visual effects, with Off as 0, and has no display-name attributes.
 */
namespace NJM.Model {

    public enum VisualEffects{
        Off = 0,
        Waver = 1,
        Bubbles = 2
    }

}
