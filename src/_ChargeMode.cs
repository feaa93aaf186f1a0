/*
 * Four charge modes, where Once has the value zero and so is the default for an unset field.
 */
using UnityEngine;

    public enum _ChargeMode {
        Once = 0,
        Clamp = 1,
        Loop = 2,
        PingPong = 3,
    };
