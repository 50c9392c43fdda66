/*
 * Each frame, moves the object along its local X and Z axes from the horizontal and vertical input
 * axes.
 */
using System;

[Serializable]
public class PlayerMovement : UnityEngine.MonoBehaviour
{
    public float moveSpeed;

    public PlayerMovement()
    {
        this.moveSpeed = 3f;
    }

    public virtual void Update()
    {
        // Scaling by deltaTime makes moveSpeed units per second, not per frame.
        this.transform.Translate(
            UnityEngine.Input.GetAxis("Horizontal") * this.moveSpeed * UnityEngine.Time.deltaTime,
            0f,
            UnityEngine.Input.GetAxis("Vertical") * this.moveSpeed * UnityEngine.Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
