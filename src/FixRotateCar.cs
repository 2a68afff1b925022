/*
 * Hides the mesh until the object first moves along x. Then it shows the mesh and, every frame,
 * sets the rotation to (-90, y, 0), where y is 0 after a move toward smaller x and 180 otherwise.
 */
using UnityEngine;

public class FixRotateCar : MonoBehaviour {

    private MeshRenderer _renderer;
    private float x_initial_position;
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
            transform.eulerAngles = new Vector3(-90, y_rotate, 0);
        }
        else if (x_initial_position != transform.position.x)
        {
            if (x_initial_position > transform.position.x)
                y_rotate = 0;
            else {
                y_rotate = 180;
            }
            _renderer.enabled = true;
        }
	}
}
