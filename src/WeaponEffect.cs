/*
 * A spawned effect is destroyed on the first Update where its ParticleSystem is neither playing
 * nor paused, or at once if it has none; Pause keeps it alive and UnPause resumes play.
 */
using UnityEngine;
using ARPG;

public class WeaponEffect : MonoBehaviour, IPausable
{
    private ParticleSystem _particleSystem;

    void Awake() {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    public void Pause() {
        _particleSystem.Pause();
    }
    public void UnPause() {
        _particleSystem.Play();
    }

    void Update() {
        if (_particleSystem != null){
            if (_particleSystem.isPlaying) {
                return;
            }
            if (_particleSystem.isPaused) {
                return;
            }
        }
        GameObject.Destroy(gameObject);
    }
}
