using UnityEngine;

public class effect_manager : MonoBehaviour
{
    public static effect_manager em;

    public GameObject Hit_Ef;


    // Start is called before the first frame update
    void Start()
    {
        em = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hit_Effect_Sommon(Vector3 vec)
    {
        // Spawned effects are parented under this manager.
        Instantiate(Hit_Ef, vec, Hit_Ef.transform.rotation, gameObject.transform);
    }
}
