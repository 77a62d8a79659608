/*
 * Extension that returns the diagonal of the main orthographic camera's view in world units; the
 * float it is called on doesn't affect the result.
 */
using UnityEngine;

public static class WindowUtil
{
    public static float GetWindowRadious(this float val)
    {
        // Orthographic size is half the view height, so size 5 with aspect 1.6 gives a 16 by 10
        // view and a diagonal of about 18.87.
        float worldScreenHeight = Camera.main.orthographicSize * 2;

        return val = Pitagoras(worldScreenHeight * Camera.main.aspect, worldScreenHeight);
    }

    static float Pitagoras(float width, float height)
    {
        return Mathf.Sqrt((width * width) + (height * height));
    }
}
