// Stand-in for Unity Standard Assets' PlatformerCharacter2D (UnityStandardAssets._2D): moves the
// character's Rigidbody2D sideways and makes it jump from the ground.
using System;
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 10f;
        // The upward speed given by a jump.
        public float jumpForce = 12f;

        // Sets the horizontal speed to move * maxSpeed; jumps when asked and standing (no vertical speed).
        public void Move(float move, bool crouch, bool jump)
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            Vector2 v = body.velocity;
            v.x = move * maxSpeed;
            if (jump && Math.Abs(v.y) < 0.01f)
            {
                v.y = jumpForce;
            }
            body.velocity = v;
        }
    }
}
