using UnityEngine;
using UnityEngine.UI;

public class move_pad : MonoBehaviour
{
    private bool touch;

    // Use this for initialization
    void Start()
    {
        touch = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (touch)
        {
            // While held, the object's position is set to the pointer's screen coordinates each
            // frame.
            transform.position = Input.mousePosition;
        }
    }

    public void Down()
    {
        touch = true;
    }

    public void Up()
    {
        touch = false;
    }
}
