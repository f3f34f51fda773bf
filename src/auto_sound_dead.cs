using UnityEngine;

/// <summary>
/// Removes a one-shot sound object once playback ends; if the source is not playing when the first
/// Update runs, it is removed at once.
/// </summary>
public class auto_sound_dead : MonoBehaviour {
    AudioSource Audio;
    // Start is called before the first frame update
    void Start () {
        Audio = this.gameObject.GetComponent<AudioSource> ();
    }

    // Update is called once per frame
    void Update () {
        if (!Audio.isPlaying) {
            Destroy (this.gameObject);
        }
    }
}
