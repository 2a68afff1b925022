/*
 * Hides the mesh until the object first moves horizontally, then locks its yaw to one of two set
 * angles chosen by that move's direction.
 */
using UnityEngine;

public class FixProjectileRotation : MonoBehaviour
{
    public float rotationToRight;
    public float rotationToLeft;

    /// <summary>
    /// -1 means no direction has been chosen yet. Moving toward smaller x picks rotationToRight;
    /// moving toward larger x picks rotationToLeft.
    /// </summary>
    private float y_rotate = -1;
    private float x_initial_position;

    MeshRenderer _renderer;

    void Awake()
    {
        _renderer = gameObject.GetComponent<MeshRenderer>();
        _renderer.enabled = false;
        x_initial_position = transform.position.x;

    }
    void Start() { }

    void Update()
    {
        if (y_rotate != -1)
        {
            transform.eulerAngles = new Vector3(0, y_rotate, 0);
        }
        else if (x_initial_position != transform.position.x)
        {
            if (x_initial_position > transform.position.x)
            {
                y_rotate = rotationToRight;
            }
            else
                y_rotate = rotationToLeft;

            _renderer.enabled = true;
        }
    }
}
