/*
 * Moves a weapon object through a fighter's special move. After Init, obj is pinned each frame to
 * a hand target chosen by the fighter's facing, and Finished returns it to a resting pose. UFE
 * move events mark a listed move as started. CheckIfSpecialMoveFinished then waits for the clip
 * named after that move to begin, and calls Finished once a different clip plays. A hit by another
 * character also ends the move. The trail comes on 0.2 s after Init and goes off in Finished.
 */
using UnityEngine;
using System.Collections;
using Xft;

public class FixWeapons : MonoBehaviour {

    public Transform targetRight;
    public Transform targetLeft;
    public GameObject obj;
    public Transform initialPos;
    public Transform endPosTrans;
    public bool mirror;
    public bool leftHanded;
    public bool vanishIt;
    public XWeaponTrail SimpleTrail;
    public Animator anim;
    /// <summary>
    /// This flag is static, so all FixWeapons share it, and each instance's Start sets it to false.
    /// </summary>
    public static bool hitted;

    public MoveInfo[] moveList;
    /// <summary>
    /// Local pose of obj saved in Start. Finished restores it when endPosTrans is not set.
    /// </summary>
    private Vector3 finishPos;
    private Quaternion finishRot;
    /// <summary>
    /// True from Init until Finished. While it is set, Update keeps obj on a hand target.
    /// </summary>
    private bool trigger;
    /// <summary>
    /// OnMove sets specialMoveActivated. animationTriggered becomes true only after the playing
    /// clip matches the move, so the end of the move is detected only after its clip has started.
    /// </summary>
    private bool specialMoveActivated = false;
    private bool animationTriggered = false;
    private CharacterInfo myCharacter;
    private MoveInfo currentMove;
    private MecanimControl mecControl;
    private GameObject copy;

	// Use this for initialization
	void Start () {
        if (SimpleTrail){
            SimpleTrail.Deactivate();
        }
        // The Animator is read from obj only when none is assigned in the Inspector.
        if (!anim) {
            anim = obj.GetComponent<Animator>();
        }
        // These are saved before any Init swaps obj, so Finished applies the original object's
        // local pose to whatever obj is at that time.
        finishPos = obj.transform.localPosition;
        finishRot = obj.transform.localRotation;
        // These subscriptions come before the early return below, so both handlers are registered
        // even without a ControlsScript. OnDestroy removes them.
        UFE.OnMove += OnMove;
        UFE.OnHit += OnHit;
        hitted = false;
        // With no ControlsScript among the parents, myCharacter and mecControl are left unset.
        if (gameObject.GetComponentInParent<ControlsScript>() == null)
            return;
        myCharacter = gameObject.GetComponentInParent<ControlsScript>().myInfo;
        mecControl = gameObject.GetComponentInParent<MecanimControl>();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (trigger)
        {
            // A yaw of 91 degrees or less is one facing. In it, obj follows the left target when
            // leftHanded is set and the right target otherwise.
            if (transform.eulerAngles.y <= 91)
            {
                if (leftHanded)
                {
                    obj.transform.position = targetLeft.position;
                    obj.transform.rotation = targetLeft.rotation;
                }
                else
                {
                    obj.transform.position = targetRight.position;
                    obj.transform.rotation = targetRight.rotation;
                }
            }                         
        }

        if (!trigger)
        {
            // When idle with a yaw between 91 and 270 (exclusive), obj is parked at initialPos if
            // one is set.
            if (transform.eulerAngles.y > 91)
            {
                if (transform.eulerAngles.y < 270 && initialPos)
                {
                    obj.transform.position = initialPos.position;
                    obj.transform.rotation = initialPos.rotation;
                }
            }
        }

        if (trigger)
        {
            // A yaw of 270 or more is the opposite facing, so the left and right targets swap.
            if (transform.eulerAngles.y >= 270)
            {
                if (leftHanded)
                {
                    obj.transform.position = targetRight.position;
                    obj.transform.rotation = targetRight.rotation;
                }
                else
                {
                    obj.transform.position = targetLeft.position;
                    obj.transform.rotation = targetLeft.rotation;
                }
            }                        
        }

        // Mirror mode runs after the blocks above and overrides their placement. It uses the left
        // target at yaw 91 or less and the right target at 270 or more, whatever leftHanded says,
        // and sets the scale to 3.5.
        if (mirror)
        {
            if (trigger)
            {
                if (transform.eulerAngles.y <= 91)
                {
                    transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
                    obj.transform.position = targetLeft.position;
                    obj.transform.rotation = targetLeft.rotation;
                }
            }

            if (trigger)
            {
                if (transform.eulerAngles.y >= 270)
                {
                    transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
                    obj.transform.position = targetRight.position;
                    obj.transform.rotation = targetRight.rotation;
                }
            }
        }
        // This is called every frame so the end of the move is noticed as soon as the clip
        // changes.
        CheckIfSpecialMoveFinished();
	}

    public void CheckIfSpecialMoveFinished() {
        // First stage: when the playing clip's name equals the move's name, the animation has
        // begun. Stopping coroutines here also cancels Wait if its 0.2 s has not passed, so the
        // trail is not switched on then.
        if (specialMoveActivated && !animationTriggered && currentMove.name == mecControl.GetCurrentClipName())
        {
            animationTriggered = true;
            StopAllCoroutines();
        }
        // Second stage: a different clip name after the move's clip has played means the move is
        // over.
        if (specialMoveActivated && animationTriggered && currentMove.name != mecControl.GetCurrentClipName())
        {
            Finished();
        }
    }
    /// <summary>
    /// Starts a special move: optionally plays the dance clip, replaces obj with a new copy of
    /// tempObj (destroying the copy an earlier Init made), and starts following the hand targets.
    /// </summary>
    public void Init(GameObject tempObj)
    {
        print("Init");
        if (anim)
        {
            // A normalized time of 0 restarts the clip from its beginning.
            anim.Play("silly_dancing", -1, 0);
        }
        // A null tempObj keeps the current obj and copy.
        if (tempObj)
        {
            Destroy(copy);
            obj = copy = Instantiate(tempObj);
        }
        trigger = true;
        // Wait switches the trail on after 0.2 s.
        StartCoroutine(Wait());
    }

    public void Finished()
    {
        // Stops Wait and any running vanish timer before the move flags are reset.
        StopAllCoroutines();
        specialMoveActivated = false;
        animationTriggered = false;
        // endPosTrans supplies a world pose; without it, the local pose saved in Start is used.
        if (endPosTrans)
        {
            obj.transform.position = endPosTrans.position;
            obj.transform.rotation = endPosTrans.rotation;
        }
        else
        {
            obj.transform.localPosition = finishPos;
            obj.transform.localRotation = finishRot;
        }
        trigger = false;
        if (SimpleTrail)
        {
            SimpleTrail.Deactivate();
        }
        if (vanishIt)
        {
            // The coroutine is started by name with 1 second, so obj is kept inactive for about
            // that long.
            StartCoroutine("VanishDuringTimer", 1f);
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.2f);
        if (SimpleTrail)
        {
            SimpleTrail.Activate();
        }
    }

    IEnumerator VanishDuringTimer(float counter)
    {
        while (counter > 0f)
        {
            counter -= Time.deltaTime;
            // obj is deactivated again every frame until the counter runs out, and it stays
            // inactive afterwards unless other code activates it.
            obj.SetActive(false);
            yield return null;
        }
    }

    void OnHit(HitBox strokeHitBox, MoveInfo move, CharacterInfo hitter)
    {
        // Any hit made by someone other than this fighter ends a running move immediately.
        if (myCharacter != hitter && trigger)
        {
            Finished();
        }
    }

    void OnMove(MoveInfo move, CharacterInfo player)
    {
        // Only moves made by this weapon's own fighter count.
        if (myCharacter == player)
        {   
            for (int i = 0; i < moveList.Length; i++)
            {
                // Moves are matched by name. The event's move is kept because the clip-name checks
                // use it.
                if (moveList[i].moveName == move.moveName)
                {
                    specialMoveActivated = true;
                    currentMove = move;
                }
            }
        }
    }

    void OnDestroy()
    {
        // Unsubscribing stops the static UFE events from calling into a destroyed component.
        UFE.OnMove -= OnMove;
        UFE.OnHit -= OnHit;
    }
}
