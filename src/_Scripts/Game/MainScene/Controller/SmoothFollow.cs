/*
 * Each frame puts the camera at the target's position plus offset. While shakeTime remains, it
 * counts down, and x moves 0.1 right on even frames and 0.1 left on odd ones.
 */
using Rooster;
using UnityEngine;

// The camera, following the player with an offset
public class SmoothFollow : SingletonGame<SmoothFollow>
{
    public Transform target;
    public Vector3 offset;

    private float shakeTime;

    void Update()
    {
        Vector3 pos = target.position + offset;
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            pos.x += Time.frameCount % 2 == 0 ? 0.1f : -0.1f;
        }
        transform.position = pos;
    }

    public void ChangeOffsetCameraY(float y)
    {
        offset.y = y;
    }

    public void ShakeCamera(float time)
    {
        // A new call replaces the time left instead of adding to it.
        shakeTime = time;
    }
}
