using UnityEngine;

public class Credit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
    /// <summary>
    /// Hides only this panel; menu camera state is left unchanged.
    /// </summary>
    public void Off()
    {
        this.gameObject.SetActive(false);
    }
}
