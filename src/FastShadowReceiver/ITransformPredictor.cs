/*
 * Contract that returns predicted next-frame position changes and Euler-angle changes, each as
 * Bounds.
 */
using UnityEngine;

namespace FastShadowReceiver {
    public interface ITransformPredictor {
        Bounds PredictNextFramePositionChanges ();
        Bounds PredictNextFrameEulerAngleChanges ();
    }
}
