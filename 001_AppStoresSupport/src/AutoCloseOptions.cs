/*
 * Serializable inspector settings: a stop time and a stop-by-away-distance value.
 */
using System;

[Serializable]
public class AutoCloseOptions {

    public float StopAfterTime, StopByAwayDistance;

}
