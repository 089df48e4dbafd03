/*
 * How a tween repeats: once, looping, or ping-ponging back and forth.
 */
using UnityEngine;

namespace uTools {
    public enum LoopStyle {
        Once,
        Loop,
        PingPong
    }

}
