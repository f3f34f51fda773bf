/*
 * Runs a main-menu camera. A left click casts a ray from the cursor, and the tag of the hit object
 * picks a target pose, a state and side effects such as animators or a light. While Selectmenu is
 * true, Update eases the camera to that pose and sets menuOn on arrival; the game-start choice
 * then chains to a second target. While it is false, the camera eases back to the pose saved in
 * Start and shows the main icon again near it.
 */
using UnityEngine;
using UnityEngine.UI;
public class mainmenu_camera : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static mainmenu_camera instance;
    public Camera mainmenu_cam;
    public GameObject Light;
    public bool Selectmenu;
    public bool menuOn;
    public int state; //0=스타트 1=캐릭터만들기 2=종료 3=크래딧
    public AudioListener AL;
    public GameObject Main_Icon;
    public GameObject Menu_button;
    /// <summary>
    /// Target pose that Update eases toward; written by click handling and by check_ch_On.
    /// </summary>
    Vector3 gotovec;
    Vector3 gotorot;
    public GameObject Basket;
    Animator bas_ani;
    
    Vector3 Game_Start_Vec, Quit_Vec, Make_Ch_Vec, Credit_Vec;
    Vector3 Game_Start_Rot, Quit_Rot, Make_Ch_Rot, Credit_Rot;
    /// <summary>
    /// Pose captured in Start; it is the return target when Selectmenu is false and the pose Reset
    /// snaps to.
    /// </summary>
    Vector3 SaveVec, SaveRot;
    // Use this for initialization
    void Start () {
        instance = this;
        mainmenu_cam = gameObject.GetComponent<Camera>();
        Game_Start_Vec = new Vector3(-4, 9, -40);
        Quit_Vec = new Vector3(-6, 10, -5);
        Make_Ch_Vec = new Vector3(3, 13, -14);
        Credit_Vec = new Vector3(13, 10, -0.6f);

        Game_Start_Rot = new Vector3(0, 0, 0);
        Quit_Rot = new Vector3(0, 90, 0);
        Make_Ch_Rot = new Vector3(30, 10, 0);
        Credit_Rot = new Vector3(0, 270, 0);

        SaveVec = transform.position;
        SaveRot = transform.eulerAngles;
        bas_ani = Basket.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 mousePos = Input.mousePosition;
        RaycastHit hit;
        // Once a menu is selected, further clicks are ignored until Selectmenu turns false again.
        if (Selectmenu == false && Input.GetMouseButtonDown(0))
        {
            Ray ray = mainmenu_cam.ScreenPointToRay(mousePos);
            // Hits farther than 100 units, or no hit at all, leave every field unchanged.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.transform.tag == "StartGame" && Selectmenu == false)
                {
                    gotovec = Game_Start_Vec;
                    gotorot = Game_Start_Rot;
                    Main_Window.Ani.SetBool("Open", true);
                    Light.SetActive(true);
                    state = STATE.STATE_GAMESTART;
                }
                else if (hit.transform.tag == "MakeCh")
                {
                    gotovec = Make_Ch_Vec;
                    gotorot = Make_Ch_Rot;
                    state = STATE.STATE_UPGRADE;
                }
                else if (hit.transform.tag == "Quit")
                {
                    Main_Door.Ani.SetBool("Open", true);
                    gotovec = Quit_Vec;
                    gotorot = Quit_Rot;
                    state = STATE.STATE_QUIT;
                }
                else if (hit.transform.tag == "Credit")
                {
                    Menu_button.SetActive(false);
                    // Pitch is snapped to 30 first, so the eased rotation toward Credit_Rot starts
                    // from that angle.
                    transform.eulerAngles = new Vector3(30, 0, 0);
                    gotovec = Credit_Vec;
                    gotorot = Credit_Rot;
                    state = STATE.STATE_CREDIT;
                }
                else if (hit.transform.tag == "basket")
                {
                    bas_ani.StopPlayback();
                    bas_ani.Play("Play", -1, 0.0f);
                }
                // Any other tagged hit locks the selection, even a tag with no branch above, in
                // which case gotovec keeps its previous value.
                if (hit.transform.tag != "Untagged" && hit.transform.tag != "basket")
                {
                    Main_Icon.SetActive(false);
                    Selectmenu = true;
                }
            
            }
        }
        if (Selectmenu == true)
        {
            if(state == STATE.STATE_GAMESTART)
            {
                // Scale x and y grow by 0.3 every frame until the position equals gotovec exactly,
                // so the growth depends on frame rate; from 1 after Reset, ten frames give 4.
                if(transform.position != gotovec)
                {
                    Light.transform.localScale = new Vector3(Light.transform.localScale.x + 0.3f, Light.transform.localScale.y + 0.3f, Light.transform.localScale.z);
                }
                
            }
            if (menuOn == false) //메뉴를 키면 menuOn이 true가 된다.
            {
                // Factor 10*deltaTime at 60 fps is about 0.17, so each frame covers about a sixth
                // of the remaining gap until within 0.1, then the pose snaps.
                if (Vector3.Distance(transform.position, gotovec) > 0.1f)
                {
                    transform.position = Vector3.Lerp(transform.position, gotovec, 10 * Time.deltaTime);
                    if((state != STATE.STATE_GAMESTART) || (gotovec != new Vector3(-0.5f, 5.7f, -7)))
                    {
                        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, gotorot, 8 * Time.deltaTime);
                    }
                }
                else
                {
                    transform.position = gotovec;
                    transform.eulerAngles = gotorot;
                    // Game start has two legs: after reaching (-4, 9, -40) the target moves to
                    // (-4, 9, -10), and because menuOn is now true the branch below runs that leg.
                    if (state == STATE.STATE_GAMESTART && gotovec == new Vector3(-4, 9, -40))
                    {
                        gotovec = new Vector3(-4, 9, -10);
                    }
                    menuOn = true;
                }
            }
            else if (state == STATE.STATE_GAMESTART)
            {
                if (gotovec == new Vector3(-4, 9, -10))
                {
                    if (Vector3.Distance(transform.position, gotovec) > 0.1f)
                    {
                        transform.position = Vector3.Lerp(transform.position, gotovec, 10 * Time.deltaTime);
                        if ((state != STATE.STATE_GAMESTART) || (gotovec != new Vector3(-0.5f, 5.7f, -7)))
                        {
                            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, gotorot, 8 * Time.deltaTime);
                        }
                    }
                    else
                    {
                        transform.position = gotovec;
                        transform.eulerAngles = gotorot;
                    }
                }
            }
        }
        else //Main_Icon버튼을 다시 누르면 실행되는 과정
        {
            // Runs every unselected frame, keeping the light hidden at scale 1.
            Light.transform.localScale = new Vector3(1, 1, 1);
            Light.SetActive(false);
            transform.position = Vector3.Lerp(transform.position, SaveVec, 10 * Time.deltaTime);
            transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, SaveRot, 10 * Time.deltaTime);
            // The icon returns once within 0.1 of SaveVec, even if rotation is still easing.
            if (Vector3.Distance(transform.position, SaveVec) < 0.1f)
            {
                Main_Icon.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Snaps the camera and light back at once; Selectmenu, menuOn and state are left as they are.
    /// </summary>
    public void Reset()
    {
        Light.transform.localScale = new Vector3(1, 1, 1);
        Light.SetActive(false);
        transform.position = SaveVec;
        transform.eulerAngles = SaveRot;
    }
    /// <summary>
    /// Retargets to the character pose without touching Selectmenu or menuOn, so movement depends
    /// on their current values.
    /// </summary>
    public void check_ch_On()
    {
        gotovec = Make_Ch_Vec;
        gotorot = Make_Ch_Rot;
        state = STATE.STATE_UPGRADE;
    }
}
