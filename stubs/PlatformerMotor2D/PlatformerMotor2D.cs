// Stand-in for PC2D's PlatformerMotor2D: walks along x, no physics
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
    public enum MotorState
    {
        OnGround,
        Jumping,
        Falling,
        FreedomState
    }

    public float groundSpeed = 8f;
    public float normalizedXMovement;
    public float normalizedYMovement;
    public MotorState motorState;
    public bool enableOneWayPlatforms = true;
    public bool oneWayPlatformsAreWalls = true;

    public void Jump()
    {
        // Only the state changes here; the real motor also makes the character jump.
        motorState = MotorState.Jumping;
    }

    public void DisableRestrictedArea()
    {
    }

    void Update()
    {
        Vector3 p = transform.position;
        p.x += normalizedXMovement * groundSpeed * Time.deltaTime;
        transform.position = p;
    }
}
