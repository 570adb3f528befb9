/*
 * A global Bolt event listener whose start-done hook takes no action.
 */
using UnityEngine;
using Bolt;

public class BoltStateTracker : BoltInternal.GlobalEventListenerBase {
    public override void BoltStartDone() {
    }
}
