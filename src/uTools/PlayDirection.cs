/*
 * Tween play directions: Reverse and Forward have opposite signs, and Toggle is zero.
 */
using UnityEngine;

namespace uTools { 
public enum PlayDirection {
    Reverse  = -1,
    Toggle   = 0,
    Forward  = 1
}

}
