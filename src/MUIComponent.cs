/*
 * Base for UI parts: x and y move the object in world space and keep its other coordinates, while
 * width and height come from the bounds of a Renderer on the object.
 */
using UnityEngine;

public class MUIComponent : MonoBehaviour
{
    public float x
    {
        get { return transform.position.x; }
        set { transform.position = new Vector3(value, transform.position.y, transform.position.z); }
    }

    public float y
    {
        get { return transform.position.y; }
        set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
    }

    public float width { get { return renderer.bounds.size.x; } }

    public float height { get { return renderer.bounds.size.y; } }
}
