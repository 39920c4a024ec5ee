/*
 * Spawns this object high above the scene, flies it toward the left-hand bone of the active
 * player, and destroys it 3.5 seconds after Start. Start finds the player and hand, Update moves
 * the object while stop is zero, and AfterDelay can pin it into the hand at a fixed offset. Share
 * points to the most recently awakened instance.
 */
using UnityEngine;

public class CatchAndStabObject : MonoBehaviour
{

    GameObject player;
    Transform LeftHand;
    public Transform target;
    public float speed = 15f;
    public int stop;
    public static CatchAndStabObject Share;

    // Use this for initialization
    void Awake()
    {
        Share = this;


    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find (GameConstants.PlayerInAction);

        LeftHand = SearchHierarchyForBone(player.transform, "mixamorig:LeftHand");
target=LeftHand;

        gameObject.transform.position = new Vector3(0, 15f, 0);
        if (GameConstants.PlayerInAction == "Player2") {
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, -80f, 0f));
        }

        Invoke("DestroyAtMoveEnd", 3.5f);
  
    }



    void Update()
    {
        if (stop == 0 && transform != null)
        {
            float step = speed * Time.deltaTime; // calculate distance to move
            // At speed 15 and a 60 fps frame (deltaTime about 0.0167), step is 0.25 units;
            // MoveTowards never moves past the hand.
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);

        }

    }

    /// <summary>
    /// Depth-first with the parent checked before its children; returns the first transform whose
    /// name matches exactly, or null when no descendant matches.
    /// </summary>
    public Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
            return current;

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }


    void AfterDelay()
    {
        stop = 1;
        gameObject.transform.parent = LeftHand;
        gameObject.transform.localPosition =new Vector3(0.145f, -0.09f, 0.067f);

        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, -113));

    }

    void DestroyAtMoveEnd()
    {
        Destroy(gameObject);
        UFE.SetCPU(2, true);
    }
}
