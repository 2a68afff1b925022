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
        // instantly. The rotation blends without the offset, each angle the short way round.
        transform.position = Vector3.Lerp(transform.position, g.transform.position, speed);
        Vector3 from = transform.eulerAngles - angl, to = toCopy.transform.eulerAngles;
        Vector3 final = new Vector3(Mathf.LerpAngle(from.x, to.x, speed), Mathf.LerpAngle(from.y, to.y, speed), Mathf.LerpAngle(from.z, to.z, speed));

        transform.eulerAngles = final + angl;
    }
}
