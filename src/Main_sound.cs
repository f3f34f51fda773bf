/*
 * Plays one clip at a time through this object's AudioSource, chosen by index into C_Audio.
 */
using UnityEngine;

public class Main_sound : MonoBehaviour {

    public static Main_sound instance;

    public AudioClip[] C_Audio;

    public AudioSource Audio;

	// Use this for initialization
	void Start () {

        instance = this;
        Audio = this.gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Sound_Play(int i, float v, bool ran = false)
    {

        if (ran)
        {
            // The 1.2f argument selects the float overload, so the pitch is a random value from 1
            // to 1.2.
            Audio.pitch = Random.Range(1, 1.2f);
        }
        else
        {
            Audio.pitch = 1;
        }
        Audio.volume = v;
        Audio.clip = C_Audio[i];
        Audio.Play();

    }
}
