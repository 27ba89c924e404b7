/*
 * Plays the game's sound effects through static methods that reach the singleton instance, with a
 * separate AudioSource for each kind of effect. Rotate, star and destination sounds pick a random
 * clip from their array and play it as a one-shot. Conflict, win and wifi sounds put their single
 * clip into the source's clip slot the first time and then use Play or Stop on it. Star,
 * destination and wifi sounds are throttled: a lock flag is set when the sound plays and cleared
 * 0.2 seconds later by Invoke calling the matching Unlock method by name, so calls made inside
 * that window are dropped.
 */
using PrineRex.Utils.Behaviours;
using UnityEngine;

public class AudioController : Singleton<AudioController> {
    [SerializeField] private AudioSource rotateAudioSource;
    [SerializeField] private AudioClip[] rotateAudioClips;
    

    [SerializeField] private AudioSource destinationAudioSource;
    [SerializeField] private AudioClip[] destinationAudioClip;
    private bool destinationAudioSourceLocked;
    

    [SerializeField] private AudioSource starAudioSource;
    [SerializeField] private AudioClip[] starAudioClips;
    private bool starAudioSourceLocked;
    

    [SerializeField] private AudioSource conflictAudioSource;
    [SerializeField] private AudioClip conflictAudioClip;
    

    [SerializeField] private AudioSource winAudioSource;
    [SerializeField] private AudioClip winAudioClip;
    

    [SerializeField] private AudioSource wifiAudioSource;
    [SerializeField] private AudioClip wifiAudioClip;
    private bool wifiAudioSourceLocked;
    

    public static void PlayRotateSound() {
        // The integer overload of Random.Range excludes its upper bound, so with 3 clips the index
        // is 0, 1 or 2.
        Instance.rotateAudioSource.PlayOneShot(Instance.rotateAudioClips[Random.Range(0, Instance.rotateAudioClips.Length)]);
    }

    public static void PlayStarSound() {
        if (!Instance.starAudioSourceLocked) {
            Instance.starAudioSource.PlayOneShot(Instance.starAudioClips[Random.Range(0, Instance.starAudioClips.Length)]);
            Instance.starAudioSourceLocked = true;
            // Invoke looks the method up by its name string, so renaming UnlockStarAudioSource
            // without changing this string would leave the star sound locked for good.
            Instance.Invoke("UnlockStarAudioSource", 0.2f);
        }
    }

    public void UnlockStarAudioSource() {
        starAudioSourceLocked = false;
    }

    public static void PlayDestinationSound() {
        if (!Instance.destinationAudioSourceLocked) {
            Instance.destinationAudioSource.PlayOneShot(Instance.destinationAudioClip[Random.Range(0, Instance.destinationAudioClip.Length)]);
            Instance.destinationAudioSourceLocked = true;
            // This is the same 0.2 second throttle as the star sound; the string must match
            // UnlockDestinationAudioSource.
            Instance.Invoke("UnlockDestinationAudioSource", 0.2f);
        }
    }

    public void UnlockDestinationAudioSource() {
        destinationAudioSourceLocked = false;
    }

    public static void ToggleConflictSound(bool on) {
        // The clip is filled only when the source has none, so a clip already set on the
        // AudioSource takes precedence over conflictAudioClip.
        if (Instance.conflictAudioSource.clip == null) {
            Instance.conflictAudioSource.clip = Instance.conflictAudioClip;
        }

        if (on) {
            // Unlike PlayOneShot, Play drives the source's single clip, which is what lets the
            // Stop call below end it when the conflict ends.
            Instance.conflictAudioSource.Play();
        } else {
            Instance.conflictAudioSource.Stop();
        }
    }

    public static void PlayWinSound() {
        if (Instance.winAudioSource.clip == null) {
            Instance.winAudioSource.clip = Instance.winAudioClip;
        }
        Instance.winAudioSource.Play();
    }

    public static void PlayWifiSound() {
        if (Instance.wifiAudioSource.clip == null) {
            Instance.wifiAudioSource.clip = Instance.wifiAudioClip;
        }

        // The clip is assigned before the lock check, so the source is prepared even when this
        // call is throttled.
        if (!Instance.wifiAudioSourceLocked) {
            Instance.wifiAudioSource.Play();
            Instance.wifiAudioSourceLocked = true;
            Instance.Invoke("UnlockWifiAudioSource", 0.2f);
        }
    }

    public void UnlockWifiAudioSource() {
        wifiAudioSourceLocked = false;
    }
}
