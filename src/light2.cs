/*
 * Grows a light by 10% per frame until its x scale reaches 20, and at that moment triggers the
 * boss summon once. The summon randomises items, points the camera, shows the level UI, spawns
 * `Boss`, swaps the "Coil" object for its `Coil2` and plays a sound. After that the light fades
 * its tint alpha by 0.02 per frame, about 50 frames, and destroys itself.
 */
using UnityEngine;

public class light2 : MonoBehaviour
{
    public GameObject Boss;
    MeshRenderer Mes;
    float a;

    void Start()
    {
        Mes = gameObject.GetComponent<MeshRenderer>();
        a = 1;
    }
    void Update()
    {
        // Starting from x scale 1, the light crosses 20 on the 32nd frame, since 1.1^31 ≈ 19.2 and
        // 1.1^32 ≈ 21.1.
        if (transform.localScale.x < 20)
        {
            transform.localScale = new Vector3(transform.localScale.x * 1.1f, transform.localScale.y * 1.1f, transform.localScale.z);
            // This inner check runs only on the crossing frame, because every later frame goes to
            // the fade branch.
            if (transform.localScale.x >= 20)
            {
                Item_manager.Im.Set_Random();
                camera_manager.m_Camera.On_B_Sommon(new Vector3(0.15f, 1.76f, -2.013f));
                level_manager.m_lv.gameObject.SetActive(true);
                level_manager.m_lv.On_Level();
                Instantiate(Boss, new Vector3(0.15f, 1.76f, -2.013f), Boss.transform.rotation, null);
                // Coil2 must be read before "Coil" is deactivated; GameObject.Find does not return
                // inactive objects.
                GameObject.Find("Coil").GetComponent<Coil>().Coil2.SetActive(true);
                GameObject.Find("Coil").gameObject.SetActive(false);
                camera_manager.m_Camera.Sound_Play(1, 1,false);
            }
        }
        else
        {
            a -= 0.02f;
            if (a <= 0)
            {
                Destroy(this.gameObject);
                a = 0;
            }
            // Only the alpha of "_TintColor" on the first material changes; RGB stays white.
            Mes.materials[0].SetColor("_TintColor", new Color(1f, 1f, 1f, a));
        }
    }
}
