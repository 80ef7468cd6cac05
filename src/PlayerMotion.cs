/*
 * Drives the player from keyboard input. W and S move along the local forward axis, and A and D
 * turn it. Space jumps, allowing one reduced second jump in the air, and Escape quits. Landing is
 * detected from collision contacts, which restores jumping and the ground speed. While block_move
 * is set, for example during a zip-line ride, all input and animator updates are skipped.
 */
using UnityEngine;

public class PlayerMotion : MonoBehaviour
{
    [System.Serializable]
    public class MotionVariables
    {
        public float moving_speed;
        public float rotation_speed;
        public float jump_force;
        /// <summary>
        /// Multiplier applied to the ground speed for as long as the player is airborne.
        /// </summary>
        public float factor_flying_reduction;
        public float factor_doublejumping_reduction;
    }

    private Rigidbody _rb;
    private Transform _trm;
    private Animator _animator;

    [SerializeField] private MotionVariables motion = new MotionVariables();
    private float _initial_moving_speed;
    /// <summary>
    /// can_jump_again starts false, so no jump is possible until the first qualifying landing sets
    /// it.
    /// </summary>
    private bool is_grounded = true;
    private bool can_jump_again = false;
    /// <summary>
    /// Set by other components to freeze input, including the Escape quit.
    /// </summary>
    [HideInInspector] public bool block_move;

    void Start()
    {
        _rb = gameObject.GetComponent<Rigidbody>();
        _trm = transform;
        // Keeps the configured ground speed, because motion.moving_speed is overwritten while
        // airborne.
        _initial_moving_speed = motion.moving_speed;
        _animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        if (block_move)
        {
            return;
        }

        // The Running animation plays while either movement key is held, even if both are.
        _animator.SetBool("Running", Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S));


        // Vertical Movement
        if (Input.GetKey(KeyCode.W))
        {
            // W wins when both W and S are held; scaling by deltaTime makes speed units per
            // second.
            _trm.Translate(motion.moving_speed * Vector3.forward * Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            _trm.Translate(motion.moving_speed * Vector3.back * Time.deltaTime);
        }

        // Horizontal Movement
        if (Input.GetKey(KeyCode.D))
        {
            // D turns clockwise seen from above, at rotation_speed degrees per second.
            _trm.Rotate(motion.rotation_speed * Vector3.up * Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            _trm.Rotate(motion.rotation_speed * Vector3.down * Time.deltaTime);
        }

        // Jump
        if (Input.GetKeyDown(KeyCode.Space))
        {
            DoJump();
        }

        // Application Quit
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // The contact only counts as a landing if the player's pivot lies above the first contact
        // point, so side and head hits do not reset jumping.
        if (transform.position.y - other.GetContact(0).point.y > Mathf.Epsilon)
        {
            is_grounded = true;
            can_jump_again = true;
            motion.moving_speed = _initial_moving_speed;
        }
    }


    private void DoJump()
    {
        if (can_jump_again)
        {
            _animator.SetTrigger("Jump");

            if (is_grounded)
            {
                _rb.AddForce(motion.jump_force * Vector3.up, ForceMode.Impulse);
            }
            else
            {
                _rb.AddForce(motion.factor_doublejumping_reduction * motion.jump_force * Vector3.up, ForceMode.Impulse);
            }

            // This limits the player to one air jump. On the ground, can_jump_again stays true for
            // one more press, which gives a smaller impulse scaled by
            // factor_doublejumping_reduction. After that it becomes false until the next landing.
            can_jump_again = is_grounded;
            is_grounded = false;
            // For example, a speed of 6 and a factor of 0.5 give 3 in the air, and landing
            // restores 6.
            motion.moving_speed = _initial_moving_speed * motion.factor_flying_reduction;
        }
    }
}
