/*
 * When no camera renders this object anymore, it destroys the parent if there is one, otherwise
 * itself.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnBecameInvisible()
    {
        print("disable" + gameObject.name);

        if (transform.parent != null)
        {
            Destroy(transform.parent.gameObject, 0f);

        }
        else
        {
            Destroy(gameObject);
        }
    }
}
