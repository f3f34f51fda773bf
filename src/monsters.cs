/*
 * Acts as the scene's monster registry. It keeps the live monster count, can kill every monster
 * under it, and spawns death effects under the efs parent.
 */
using UnityEngine;

public class monsters : MonoBehaviour {
    public GameObject Dead_Effect;
    public GameObject efs;

    public static monsters m_monsters;
    public int monster_count;
    public int max_monster;

    // Start is called before the first frame update
    void Start () {
        // The static instance is set in Start, so other scripts must not reach it before this
        // object's Start has run.
        m_monsters = this;
        monster_count = 0;
        max_monster = 15;
    }

    // Update is called once per frame
    void Update () {

    }

    public void allDead () {
        monster[] ms = this.gameObject.GetComponentsInChildren<monster> ();
        // Calls Dead on every monster below this object. kill stays false, so no items drop, and
        // the count drops once per monster.
        for (int i = 0; i < ms.GetLength (0); i++) {
            ms[i].Dead ();
        }
    }

    public void Dead_Effect_Sommon (Vector3 vec) {
        Instantiate (Dead_Effect, vec, Dead_Effect.transform.rotation, efs.gameObject.transform);
    }
}
