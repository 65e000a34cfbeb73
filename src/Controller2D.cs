using UnityEngine;

/// <summary>
/// Moves its box by casting rays from the box's edges, inset by a small skin, against collisionMask,
/// stopping at the nearest hit. Boxes tagged "Through" are passed while moving up or while IsDown.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Controller2D : MonoBehaviour
{
    public struct CollisionInfo
    {
        public bool above, below, left, right;
        public bool IsDown;
    }

    const float skinWidth = .015f;
    public LayerMask collisionMask;
    public int horizontalRayCount = 4;
    public int verticalRayCount = 4;
    public CollisionInfo collisions;

    /// <summary>
    /// Moves along x, then y, each shortened to what the rays hit; the four sides are set anew, IsDown
    /// is left to the caller.
    /// </summary>
    public void Move(Vector3 moveAmount, Vector2 input, bool standingOnPlatform)
    {
        collisions.above = collisions.below = collisions.left = collisions.right = false;
        bool passThrough = moveAmount.y > 0 || collisions.IsDown;
        if (moveAmount.x != 0)
            transform.Translate(new Vector3(Cast(moveAmount.x, true, passThrough), 0), Space.World);
        if (moveAmount.y != 0)
            transform.Translate(new Vector3(0, Cast(moveAmount.y, false, passThrough)), Space.World);
        if (standingOnPlatform)
            collisions.below = true;
    }

    float Cast(float amount, bool horizontal, bool passThrough)
    {
        Bounds box = GetComponent<BoxCollider2D>().bounds;
        float direction = Mathf.Sign(amount);
        float length = Mathf.Abs(amount) + skinWidth;
        int rays = horizontal ? horizontalRayCount : verticalRayCount;
        for (int i = 0; i < rays; i++)
        {
            float across = (float)i / (rays - 1);
            Vector2 origin = horizontal
                ? new Vector2(direction > 0 ? box.max.x - skinWidth : box.min.x + skinWidth, Mathf.Lerp(box.min.y + skinWidth, box.max.y - skinWidth, across))
                : new Vector2(Mathf.Lerp(box.min.x + skinWidth, box.max.x - skinWidth, across), direction > 0 ? box.max.y - skinWidth : box.min.y + skinWidth);
            RaycastHit2D hit = Physics2D.Raycast(origin, (horizontal ? Vector2.right : Vector2.up) * direction, length, collisionMask);
            if (!hit || (passThrough && hit.collider.tag == "Through"))
                continue;
            // Later rays only need to reach this hit.
            length = hit.distance;
            amount = (hit.distance - skinWidth) * direction;
            if (horizontal)
            {
                collisions.left = direction < 0;
                collisions.right = direction > 0;
            }
            else
            {
                collisions.below = direction < 0;
                collisions.above = direction > 0;
            }
        }
        return amount;
    }
}
