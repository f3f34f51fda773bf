using UnityEngine;

public class Pause_B : MonoBehaviour {

    public GameObject Pause;

    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Setting timeScale to 0 freezes WaitForSeconds timers and deltaTime-based motion, but
    /// frame-stepped movement keeps running.
    /// </summary>
    public void On_Pause () {
        Pause.SetActive (true);
        Time.timeScale = 0;
        GamePlay.m_GamePlay.Pause = true;
    }
}
