/*
 * Turns the first touch into a swipe direction stored in a static field for other code to read.
 * The press position is saved when the touch begins and compared with where it ends, and moves
 * shorter than minSwipeLength pixels count as None. The normalized movement becomes one of four
 * directions only when it lies within 30 degrees of an axis, and diagonals leave the previous
 * value. With no touch the direction resets to None, so a recognized swipe is normally visible for
 * the frame its touch ends.
 */
using UnityEngine;

public enum Swipe
{
    None, Up, Down, Left, Right
}

public class Inputcontroller : MonoBehaviour
{
     Vector2 firstPressPos;
     Vector2 secondPressPos;
     Vector2 currentSwipe;

    /// <summary>
    /// Static, so one value is shared by all instances and read without a reference.
    /// </summary>
    public static Swipe swipeDirection;
     /// <summary>
     /// A move from (100,100) to (250,200) has length about 180, under 200, and counts as a tap.
     /// </summary>
     public float minSwipeLength = 200f;
  
    void Update()
    {
        DetectSwipe();
    }

    public void DetectSwipe()
    {

        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Make sure it was a legit swipe, not a tap
                if (currentSwipe.magnitude < minSwipeLength)
                {
                    swipeDirection = Swipe.None;
                    return;
                }

                currentSwipe.Normalize();

                // Swipe up
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    swipeDirection = Swipe.Up;
                    print("Swipe Up");
                }
                // Swipe down
                else if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    swipeDirection = Swipe.Down;
                    print("Swipe Down");
                }
                // Swipe left
                else if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    swipeDirection = Swipe.Left;
                    print("Swipe Left");
                }
                // Swipe right
                else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    swipeDirection = Swipe.Right;
                    print("Swipe right");
                }

            }
        }
        else
        {
            swipeDirection = Swipe.None;
        }



    }
}
