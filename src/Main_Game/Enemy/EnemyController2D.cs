/*
 * Moves an enemy by writing flag-driven values into a PlatformerMotor2D instead of reading a
 * player. MoveLeft, MoveRight and Jump set flags, StopWalk and Walk gate movement, and Update
 * turns the flags into normalizedXMovement and a single jump each frame. While the motor is in
 * FreedomState it follows the Horizontal and Vertical input axes instead.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformerMotor2D))]
public class EnemyController2D : MonoBehaviour
{
    private PlatformerMotor2D   _motor;

    private bool                _enableOneWayPlatforms;
    private bool                _oneWayPlatformsAreWalls;

    private bool                left;
    private bool                right;
    private bool                up;

    [HideInInspector]
    public bool                 IsWalk          = true;

    private bool                stopController;
    private bool                _restored        = true;
    private float               currentSpeedWalk;
    private bool                isJumping;

    // -1 while it walks left, 1 right, 0 still
    public float direction
    {
        // Left wins when both left and right are set, and a stopped walk reads 0 whatever the
        // flags are.
        get { return !IsWalk ? 0f : left ? -1f : right ? 1f : 0f; }
    }


    void Start()
    {
        _motor = GetComponent<PlatformerMotor2D>();
        // Base speed for MoveFast, so multipliers never compound: with 3 stored here, MoveFast(2)
        // gives 6 however often it is called.
        currentSpeedWalk = _motor.groundSpeed;
    }

    private void FreedomStateRestore(PlatformerMotor2D motor)
    {
        if (_restored)
            return;

        _restored = true;
        _motor.enableOneWayPlatforms = _enableOneWayPlatforms;
        _motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
    }

    void Update()
    {
        if (this._motor.motorState != PlatformerMotor2D.MotorState.FreedomState)
        {
            FreedomStateRestore(_motor);
        }

        if (_motor.motorState == PlatformerMotor2D.MotorState.FreedomState)
        {
            _motor.normalizedXMovement = Input.GetAxis("Horizontal");
            _motor.normalizedYMovement = Input.GetAxis("Vertical");
            return;
        }
        // isJumping latches after one jump, so an up flag that stays set does not jump again once
        // the motor leaves Jumping; JumpUp clears both flags.
        if (up && _motor.motorState != PlatformerMotor2D.MotorState.Jumping && !isJumping)
        {
            isJumping = true;
            _motor.Jump();
            _motor.DisableRestrictedArea();
        }

        if (left && IsWalk)
        {
            _motor.normalizedXMovement = -1;
        }
        else if (right && IsWalk)
        {
            _motor.normalizedXMovement = 1;
        }
        else
        {
            _motor.normalizedXMovement = 0;
        }
    }

    /// <summary>
    /// Keeps left and right, so Walk resumes the same direction; ResetWalk clears the direction
    /// instead.
    /// </summary>
    public void StopWalk()
    {
        IsWalk = false;
    }

    public void ResetWalk()
    {
        left = false;
        right = false;
    }

    public void Walk()
    {
        IsWalk = true;
    }

    /// <summary>
    /// Swaps the direction. With neither flag set it does nothing, and with both set the result is
    /// right only.
    /// </summary>
    public void RevertWalk()
    {
        if (left)
        {
            right = true;
            left = false;
        }
        else if (right)
        {
            right = false;
            left = true;
        }
    }

    public void MoveLeft()
    {
        left = true;
    }

    public void MoveRight()
    {
        right = true;
    }

    public void Jump()
    {
        up = true;
    }

    public void JumpUp()
    {
        isJumping = false;
        up = false;
    }

    public void MoveFast(float speed)
    {
        _motor.groundSpeed = currentSpeedWalk * speed;
    }

    public void ResetMoveFast()
    {
        _motor.groundSpeed = currentSpeedWalk;
    }
}
