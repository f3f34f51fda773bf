/*
 * A lightning warning marker that eases toward the player on the ground plane while shrinking to a
 * size set by the level. When the Coil reaches state 2, it spawns a strike and its sound, scaled
 * to the marker, then removes itself. It also removes itself, and stops the Coil, while the game
 * is in rest.
 */
using UnityEngine;

public class thunderSD : MonoBehaviour {

    public GameObject thunder;
    public GameObject thundersound;

    GameObject player;
    Coil Coilob;
    float size;
    float maxsize;
    // Start is called before the first frame update
    void Start () {
        Coilob = GameObject.Find ("Coil").GetComponent<Coil> ();
        player = GameObject.Find ("player");
        size = 1;
        // Higher levels leave a larger final marker. For example, level 5 gives 0.7.
        if (GamePlay.m_GamePlay.level < 4) {
            maxsize = 0.5f;
        } else if (GamePlay.m_GamePlay.level < 7) {
            maxsize = 0.7f;
        } else if (GamePlay.m_GamePlay.level < 9) {
            maxsize = 0.8f;
        } else if (GamePlay.m_GamePlay.level == 9) {
            maxsize = 1f;
        }

    }

    // Update is called once per frame
    void Update () {
        if (GamePlay.m_GamePlay.rest) {
            Coilob.Stop_Coil ();
            Destroy (this.gameObject);
        }
        Vector3 vv = new Vector3 (player.transform.position.x, this.transform.position.y, player.transform.position.z);
        // Lerp with 1·deltaTime follows the player slowly, so a moving player can get away from
        // the marker.
        this.transform.position = Vector3.Lerp (this.transform.position, vv, 1 * Time.deltaTime);
        // The size drops by 0.005 per frame. Going from 1 to 0.5 takes 100 frames.
        size -= 0.005f;
        if (size < maxsize) {
            size = maxsize;
        }
        this.transform.localScale = new Vector3 (size, 1, size);
        if (Coilob.state == 2) {
            vv = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
            camera_manager.m_Camera.On_Shake (0.15f, 0.005f);
            // The prefab's scale is set before Instantiate, so the strike's area matches the
            // marker's current size.
            thunder.transform.localScale = this.transform.localScale;
            Instantiate (thunder, vv, thunder.transform.rotation, null);
            Instantiate (thundersound, vv, thundersound.transform.rotation, null);
            Destroy (this.gameObject);
        }
    }

}
