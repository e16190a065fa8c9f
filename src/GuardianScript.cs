/*
 * Moves a CharacterController-driven character from input: the Vertical axis walks forward or
 * backward, the Horizontal axis turns, and Jump adds upward speed, with matching animations
 * cross-faded. Input is read only while grounded; gravity is applied every frame, so the stored
 * direction carries the jump's vertical speed through the air.
 */
using System;
[System.Serializable]
public class GuardianScript : UnityEngine.MonoBehaviour
{
    public float MoveSpeed;
    public float JumpForce;
    private UnityEngine.Vector3 ForwardDirection;
    private UnityEngine.CharacterController charController;
    private float gravity;
    private float RunSpeed;
    public GuardianScript()
    {
        MoveSpeed = 7f;
        JumpForce = 3f;
        ForwardDirection = UnityEngine.Vector3.zero;
        gravity = 9.81f;
        RunSpeed = 5f;
    }
    public virtual void  Start ()
    {
        charController = ((UnityEngine.CharacterController) GetComponent(typeof(UnityEngine.CharacterController)));
    }
    public virtual void  Update ()
    {
        // In the air ForwardDirection keeps its last horizontal part and only gravity changes it.
        if (charController.isGrounded == true) 
        {
            // Vertical input above 0.1 runs at MoveSpeed and below -0.1 backs up at half of it;
            // inside that dead zone RunSpeed keeps its last value.
            if (! (UnityEngine.Input.GetAxis("Vertical") <= 0.1f)) 
            {
                animation.CrossFade("run");
                RunSpeed = MoveSpeed;
            }
            else
            {
                if (! (UnityEngine.Input.GetAxis("Vertical") >= (- 0.1f))) 
                {
                    animation.CrossFade("back");
                    RunSpeed = MoveSpeed / 2f;
                }
                else
                {
                    if (UnityEngine.Input.GetAxis("Horizontal") != 0 && UnityEngine.Input.GetAxis("Vertical") == 0) 
                    {
                        animation.CrossFade("side");
                    }
                    else
                    {
                        animation.CrossFade("attackidle", 0.1f);
                    }
                }
            }
            UnityEngine.Vector3 eulerAngles = transform.eulerAngles;
            // Full Horizontal input turns the character 2 degrees per frame.
            eulerAngles.y = eulerAngles.y + 2 * UnityEngine.Input.GetAxis("Horizontal");
            transform.eulerAngles = eulerAngles;
            ForwardDirection = new UnityEngine.Vector3(0, 0, UnityEngine.Input.GetAxis("Vertical"));
            ForwardDirection = transform.TransformDirection(ForwardDirection);
            if (UnityEngine.Input.GetButton("Jump")) 
            {
                animation.CrossFade("jump");
                ForwardDirection.y = ForwardDirection.y + JumpForce;
            }
        }
        // The whole vector, y included, is scaled by RunSpeed in Move, so a jump with y 3 at
        // RunSpeed 7 starts at 21 units per second upward.
        ForwardDirection.y = ForwardDirection.y - gravity * UnityEngine.Time.deltaTime;
        charController.Move(ForwardDirection * (UnityEngine.Time.deltaTime * RunSpeed));
    }
}
