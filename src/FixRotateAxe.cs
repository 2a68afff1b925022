/*
 * Keeps the mesh hidden until the object first moves along x. Then it shows the mesh and, every
 * frame, locks the world rotation to one of two fixed orientations chosen by the direction of that
 * first move.
 */
using UnityEngine;

public class FixRotateAxe : MonoBehaviour {

    private MeshRenderer _renderer;
    private float x_initial_position;
    private Vector3 rotation;
    /// <summary>
    /// -1 means no direction has been chosen yet. Once set, only its being different from -1 is
    /// checked.
    /// </summary>
    private float y_rotate = -1;

    void Awake() {
        _renderer = GetComponent<MeshRenderer>();
        _renderer.enabled = false;
        x_initial_position = transform.position.x;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (y_rotate != -1) {
            transform.eulerAngles = rotation;
        }
        else if (x_initial_position != transform.position.x)
        {
            if (x_initial_position > transform.position.x)
            {
                y_rotate = 0;
                rotation = new Vector3(0, 270, 90);
            }
            else {
                y_rotate = 180;
                rotation = new Vector3(0, 90, 270);
            }            
            _renderer.enabled = true;
        }
	}
}
