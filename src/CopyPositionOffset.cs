using UnityEngine;

public class CopyPositionOffset : MonoBehaviour
{

    public Transform toCopy;
    private Vector3 dist;
    private Vector3 angl;

    private GameObject g;
    public float speed;
    // Use this for initialization
    void Start()
    {

        // The starting rotation is kept as a fixed offset added after each blend.
        angl = transform.eulerAngles;
        g = new GameObject("CamPos");
        g.transform.position = transform.position;
        // A child anchor under the target keeps the original relative offset and moves with it.
        g.transform.parent = toCopy.transform;

    }

    // Update is called once per frame
    void Update()
    {
        // speed is a per-frame blend factor, so the follow rate depends on frame rate; 1 snaps
        // instantly.
        transform.position = Vector3.Lerp(transform.position, g.transform.position, speed);
        Vector3 final = Vector3.Lerp(transform.eulerAngles, toCopy.transform.eulerAngles, speed);

        transform.eulerAngles = final + angl;
    }
}
