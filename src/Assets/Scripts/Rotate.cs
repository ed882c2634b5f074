/*
 * Spins this object around its local Z axis by speed degrees every 0.02 s while speed is positive.
 * A speed of zero or less pauses the spin without stopping the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour
{
    public float speed;
    private Transform trans;
    private Vector3 rotation;

    void Start()
    {
        trans = transform;
        // Keeps its own Euler angles and adds to Z, rather than reading the rotation back each
        // tick.
        rotation = trans.localRotation.eulerAngles;
        StartCoroutine("RotateObj");
    }

    IEnumerator RotateObj()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.02f);
            if (speed > 0)
            {
                rotation.z += speed;
                trans.localRotation = Quaternion.Euler(rotation);
            }
        }
    }

    public void UpdateSpeed(float speed)
    {
        this.speed = speed;
    }
}
