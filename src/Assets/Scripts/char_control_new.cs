using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


//handles control of character
public class char_control_new : MonoBehaviour
{
    public CharacterController controller;
    public Vector3 movedir;
    public float movespeed;
    public float jumpforce;
    public float jumpzforce;
    public float jumpzspeed;
    public float gravityscale;
    public GameObject jack;
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        controller=GetComponent<CharacterController>();
        anim = jack.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // movedir is rebuilt from input each frame, so the vertical speed must be kept aside and
        // restored.
        float tempY = movedir.y;
        /* jacks movedirection is initially zero, and is modified only when arrow button inputs are recieved
         as by transform.forward is in z direction and transform.right is x direction*/
        movedir = (transform.forward * CrossPlatformInputManager.GetAxis("Vertical_1") ) + (transform.right * CrossPlatformInputManager.GetAxis("Horizontal_1"));
        // Normalising makes diagonals as fast as straight moves: input (1,1) gives movespeed, not
        // 1.41 times it; any nonzero input moves at full speed.
        movedir = movedir.normalized * movespeed;
        movedir.y = tempY;
        //if controller is grounded add super jump after pressing jump button along with y direction of movedirection
        if (controller.isGrounded)
        {
            // Stops gravity building up while standing.
            movedir.y = 0;
            if (CrossPlatformInputManager.GetButtonDown("Jump"))
            {
                anim.SetTrigger("Jump");
                // The jump replaces stick movement with a fixed forward push.
                movedir = transform.forward * jumpzforce + transform.up*jumpforce ;
               controller.Move(movedir * Time.deltaTime);
            }
        }
        // apply gravitational pull in the y direction on character
        movedir.y = movedir.y + (Physics.gravity.y * gravityscale * Time.deltaTime);
        // Gravity adds up per frame: with gravity -9.81, scale 2 and a 0.02 s frame, y drops by
        // about 0.39 each frame.
        controller.Move(movedir*Time.deltaTime);
    }
}
