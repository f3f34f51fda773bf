/*
 * Restarts the Animator's "Play" state from its beginning one second after ani_end is called.
 */
using UnityEngine;
using System.Collections;

public class spining_wheel : MonoBehaviour
{
    private Animator Ani;

    void Start ()
    {
        Ani = GetComponent<Animator>();
    }
    void Update ()
    {
    }
    
    public void ani_end()
    {
        // The coroutine is started by name, so the string must match the method name ani_play.
        StartCoroutine("ani_play");
    }

    IEnumerator ani_play()
    {
        yield return new WaitForSeconds(1f);

        // The arguments are layer -1 and normalized time 0, so the state plays again from its
        // start.
        Ani.Play("Play",-1,0f);
    }
}
