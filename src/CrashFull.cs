/*
 * Handles a breakable object and the player object named Listener. CrashToShards runs once per
 * object: it grants time for a pyramid, fires the attached Explosion, hides and freezes the whole
 * mesh, and swaps in one of its shard sets. It picks the set after the one the caller used last
 * and writes the choice back. AdditionalPart then fades any StudyOfPlayer arrow and destroys the
 * object. A ShotPyramide trigger plays a short sound with the lose-pyramid UI clip and, on the
 * Listener, hides the pyramid it touched.
 */
using UnityEngine;
using System.Collections;

public class CrashFull : MonoBehaviour
{
    [Header("Base Settings")]
    public bool Is_pyramide;

    public GameObject FullObject;
    public MeshRenderer ReflectionObject;
    public GameObject Explosion;
    public GameObject[] ShardsPrefabs;
    [HideInInspector]
    public PlatformControl If_on_platform;

    Transform CloneCentre;
    [HideInInspector]
    public BaseSystem BaseComponent;

    public Transform ArrowT;

    void Start()
    {
        CloneCentre = GameObject.Find("Pyramides").transform;

        BaseComponent = GameObject.Find("Main Camera").GetComponent<BaseSystem>();
    }

    bool _i = true;
    public void CrashToShards(int shards_index,ShotCentre info_back)
    {
		// _i makes later calls do nothing, so one object breaks once even if hit again.
		if (_i) 
		{
		    _i = false;

		    if (Is_pyramide)
		    {
			    info_back.GetComponent<BaseSystem> ().AddPyramide ();
		    }

            if (If_on_platform != null)
            {
                If_on_platform.StopAllCoroutines();
            }

            // Takes the set after the caller's last one. With 3 sets, a last index of 2 gives 3,
            // which wraps to 0.
            shards_index += 1;
            if (shards_index >= (ShardsPrefabs.Length))
            {
                shards_index = 0;
            }

            Explosion.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);

            // Explosion picks its effects from this object's tag, so Touched must be set before
            // inStart.
            Explosion.GetComponent<Explosion>().Touched = gameObject;
            Explosion.transform.localPosition = new Vector3(0, 0, Random.Range (-1f,0f));
            Explosion.SetActive(true);
            Explosion.GetComponent<Explosion>().inStart(1);

            FullObject.GetComponent<MeshRenderer>().enabled = false;
            ReflectionObject.enabled = false;
            FullObject.GetComponent<MeshCollider>().enabled = false;
            FullObject.GetComponent<Rigidbody>().isKinematic = true;

			// Parenting the shards to FullObject at the local origin gives them its pose.
			// Reparenting to CloneCentre afterward keeps that world pose while detaching them from
			// the object about to be destroyed.
			ShardsPrefabs[shards_index].transform.SetParent(FullObject.transform);

            ShardsPrefabs[shards_index].transform.localPosition = new Vector3(0, 0, 0);

            // Random.Range with ints returns 0 or 1, so the shards are either unflipped or turned
            // 180 degrees about z.
            ShardsPrefabs[shards_index].transform.localEulerAngles = new Vector3(0, 0, Random.Range (0,2) * 180);

            ShardsPrefabs[shards_index].transform.SetParent(CloneCentre);

            ShardsPrefabs[shards_index].SetActive(true);

            ShardsPrefabs[shards_index].GetComponent<ResetPyramide>().ResetPositions();

            // Returning the index lets the next break through the same ShotCentre use the
            // following shard set.
            info_back.pyramide_index = shards_index;

            StartCoroutine(AdditionalPart());
        }
    }

    IEnumerator AdditionalPart()
    {
        yield return new WaitForFixedUpdate();

        if (gameObject.GetComponent<StudyOfPlayer>())
        {
            gameObject.GetComponent<StudyOfPlayer>().Arrow.GetComponent<Animation>().Stop();

            SpriteRenderer spr = gameObject.GetComponent<StudyOfPlayer>().Arrow.GetComponent<SpriteRenderer>();

            // The arrow's alpha drops by 0.05 per fixed step, so from 1 it takes 20 steps before
            // the arrow's parent is destroyed.
            while (spr.color.a > 0)
            {
                spr.color -= new Color(0, 0, 0,0.05f);

                yield return new WaitForFixedUpdate();
            }

            Destroy(spr.transform.parent.gameObject);
        }

        Destroy(gameObject);
    }

    void Update()
    {
        if (ArrowT != null)
        {
            // Holds the arrow's y angle at 0 each frame, leaving x and z free.
            ArrowT.eulerAngles = new Vector3(ArrowT.eulerAngles.x, 0, ArrowT.eulerAngles.z);
        }
    }

    bool _s = true;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ShotPyramide")
        {
            if (If_on_platform != null) { If_on_platform.StopAllCoroutines(); }

            StartCoroutine(SoundPlay());

			if (gameObject.name == "Listener") 
			{
				other.gameObject.transform.parent.gameObject.SetActive(false);
			}
        }
    }

    /// <summary>
    /// _s blocks replays for two fixed steps, so several triggers at nearly the same moment give
    /// one sound and one UI clip.
    /// </summary>
    IEnumerator SoundPlay()
    {
        if (_s)
        {
			BaseComponent.LosePyramide.GetComponent<Animation>().Play("UI Lose Pyramide");

            _s = false;
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);

            yield return new WaitForFixedUpdate();
            yield return new WaitForFixedUpdate();

            _s = true;
        }
    }
}
