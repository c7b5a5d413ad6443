using UnityEngine;

public class DriftSvokeActivator : MonoBehaviour {
    [SerializeField]
    GameObject driftSmokeGO;
    [SerializeField]
    ParticleSystem driftSmokeParticle;

    private void OnEnable()
    {
        // A stop still pending from an earlier disable would end the smoke of this activation.
        CancelInvoke("StopParticleSystem");
        driftSmokeGO.SetActive(true);
        driftSmokeParticle.Play();
        driftSmokeParticle.enableEmission = true;
    }

    /// <summary>
    /// Smoke keeps playing for 5 s after disable before it is stopped and cleared. Invoke still
    /// fires on a disabled but live component.
    /// </summary>
    private void OnDisable()
    {
        Invoke("StopParticleSystem", 5f);
    }

    void StopParticleSystem() {
        driftSmokeParticle.Stop();
        driftSmokeParticle.Clear();
        driftSmokeGO.SetActive(false);
    }
}
