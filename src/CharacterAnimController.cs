/*
 * Drives the Animator from how the object actually moves: each LateUpdate it measures a smoothed
 * velocity from the change in position, then sets Direction to one of four quarter-turn sectors,
 * plus Speed and Idle.
 */
using UnityEngine;

public class CharacterAnimController : MonoBehaviour
{
    private const float SPEED_SCALE = 7.0f;

    private const int DIRECTION_RIGHT = 1;
    private const int DIRECTION_UP = 2;
    private const int DIRECTION_LEFT = 3;
    private const int DIRECTION_DOWN = 4;

    private Animator _animator;
    private Vector3 _lastPosition;
    private Vector3 _velocity;

    // Use this for initialization
    void Start()
    {
        _animator = GetComponent<Animator>();
        _lastPosition = transform.position;
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        UpdateVelocity();

        // Atan2 gives -180 to 180 degrees; SetAnimation wraps it into 0 to 360, so moving straight
        // down gives -90, then 270, which falls in DIRECTION_DOWN.
        float rotation = Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg;

        SetAnimation(_velocity.magnitude, rotation);
    }

    private void SetAnimation(float velocity, float rotation)
    {
        while (rotation >= 360.0f)
            rotation -= 360.0f;

        while (rotation < 0.0f)
            rotation += 360.0f;

        // Below this speed Direction is left unchanged, so a stopped character keeps facing its
        // last way.
        if (velocity > 0.05f)
        {
            if ((rotation >= 0.0f && rotation <= 45.0f) || (rotation > 315.0f && rotation <= 360.0f))
            {
                _animator.SetInteger("Direction", DIRECTION_RIGHT);
            }
            else if (rotation > 45.0f && rotation <= 135.0f)
            {
                _animator.SetInteger("Direction", DIRECTION_UP);
            }
            else if (rotation > 135.0f && rotation <= 225.0f)
            {
                _animator.SetInteger("Direction", DIRECTION_LEFT);
            }
            else if (rotation > 225.0f && rotation <= 315.0f)
            {
                _animator.SetInteger("Direction", DIRECTION_DOWN);
            }
            else
            {
                print("Rotation: " + rotation);
            }
        }

        bool idle = velocity <= 0.05f;
        // Speed is velocity over SPEED_SCALE clamped to 0.25 to 1: a velocity of 3.5 gives 0.5,
        // and 0.5 gives 0.25.
        float speedRatio = Mathf.Max(0.25f, Mathf.Min(1.0f, velocity / SPEED_SCALE));

        _animator.SetFloat("Speed", speedRatio);
        _animator.SetBool("Idle", idle);
    }

    private void UpdateVelocity()
    {
        Vector3 velocityDelta = (transform.position - _lastPosition) / Time.deltaTime;
        // Moves 35 percent of the way toward this frame's measured velocity, so one-frame jumps
        // are damped.
        _velocity = Vector3.Lerp(_velocity, velocityDelta, 0.35f);

        _lastPosition = transform.position;
    }
}
