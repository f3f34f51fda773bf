using UnityEngine;

/// <summary>
/// Holds the shared grave sound clips and the static list of all child graves.
/// </summary>
public class graves : MonoBehaviour
{
    public static graves m_graves;
    public static grave[] grave_s;


    public AudioClip[] C_Audio;

    // Start is called before the first frame update
    void Start()
    {
        m_graves = this;
        // Order of child graves sets each num, which grave's neighbour wrapping relies on.
        grave_s = this.gameObject.GetComponentsInChildren<grave>();
        for (int i = 0; i < grave_s.GetLength(0); i++)
        {
            grave_s[i].num = i;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init_graves()
    {
        for (int i = 0; i < grave_s.GetLength(0); i++)
        {
            grave_s[i].Init_grave();
        }
    }
}
