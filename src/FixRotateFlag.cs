/*
 * Hides the mesh until the object first moves along x. Then it shows the mesh and, every frame,
 * sets the rotation to (270, y, 0), where y is 90 after a move toward smaller x and 270 otherwise.
 */
using UnityEngine;

public class FixRotateFlag : MonoBehaviour {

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
            transform.eulerAngles = new Vector3(270, y_rotate, 0);
        }
        else if (x_initial_position != transform.position.x)
        {
            if (x_initial_position > transform.position.x)
                y_rotate = 90;
            else {
                y_rotate = 270;
            }            
            _renderer.enabled = true;
        }
	}
}
