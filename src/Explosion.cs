/*
 * Plays the burst effects and physics kick when a breakable object is crushed. CrashFull sets
 * Touched and calls inStart, which picks particles, sound and a mode from Touched's tag.
 * StartExplosion then waits a frame and pushes every rigidbody within a radius set by the mode.
 * Mode 1, for pyramids, spins and blasts bodies over three times Multi_radius. Mode 2, for other
 * obstacles and pendulums, damps, spins, blasts and throws bodies forward along z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Explosion : MonoBehaviour
{
    [Header("Settings")]
    public float ExplosionForce;

    public float Multi_radius;

    public AudioCentre AudioManager;

    public bool ExplosionOfPyramide;

    [Header("Using Objects")]
    public ParticleSystem Sparks_full;
    public ParticleSystem Sparks_small;
    public ParticleSystem Smoke_in;
    public ParticleSystem Smoke_out;
    public ParticleSystem Trails_black;

    [HideInInspector]
    public GameObject Touched;

    int mode;

    void Start()
    {
        // Pyramid explosions get clip 1 and all others clip 2. Both are fetched after
        // BaseSystem.Awake has set the AudioCentre mode.
        if (!ExplosionOfPyramide)
        {
			GetComponent<AudioSource> ().clip = AudioManager.ReturnAudioClip (2);
        }
        else
        {
            GetComponent<AudioSource>().clip = AudioManager.ReturnAudioClip(1);
        }
    }

    public void inStart(float force)
    {
        GetComponent<AudioSource>().pitch = Random.Range (0.7f, 1.1f);

        if (Touched.tag == "ShotPyramide")
        {
            mode = 1;
            Sparks_small.Play();
            Smoke_in.Play();
            Trails_black.Play(true);
            GetComponent<AudioSource>().Play();
        }

        if (Touched.tag == "ShotOther" || Touched.tag == "ShotPendulumn" || Touched.tag == "ShotPendulumnZ")
        {
            mode = 2;
            Sparks_full.Play();
            Smoke_out.Play();
            GetComponent<AudioSource>().Play();
        }

        // A pod plays its own sound and starts MovePods, but sets no mode. StartExplosion
        // therefore uses the mode left from an earlier call, or 0, which gives radius 0 and no
        // push.
        if (Touched.tag == "ShotPod")
        {
            Smoke_out.Play();

			Touched.GetComponent<AudioSource> ().Play ();

            Touched.GetComponent<SoundCollision>().ForPods.using_transform = false;
            Touched.GetComponent<SoundCollision>().ForPods.using_rotation = false;

            Touched.GetComponent<SoundCollision>().ForPods.StartCoroutine("MovePods");
        }

        StartCoroutine(StartExplosion(force));
    }

    IEnumerator StartExplosion(float force_index)
    {
        // The one-frame wait lets the shards placed by CrashFull in the same call become active
        // before the overlap test.
        yield return null;

        // force_index scales ExplosionForce; CrashFull passes 1.
        float force = ExplosionForce * force_index;

        float r = 0;

        if (mode == 1)
        {
            r = Multi_radius * 3;
        }

        if (mode == 2)
        {
            r = 0.1f;
        }

        if (mode == 3)
        {
            r = 0.1f;
        }

        // Применяем силу на объекты
        Collider[] cols = Physics.OverlapSphere(transform.position, r);
        // Several colliders can share one rigidbody, so each body is kept once and pushed once.
        List<Rigidbody> rigidbodies = new List<Rigidbody>();
        foreach (Collider col in cols)
        {
            if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
            {
                rigidbodies.Add(col.attachedRigidbody);
            }
        }

        if (mode == 1)
        {
            foreach (Rigidbody rb in rigidbodies)
            {
                Vector3 RandomRot = new Vector3(Random.Range(-1.1f, 1.1f), Random.Range(-1.1f, 1.1f), Random.Range(-1.1f, 1.1f));

                rb.angularVelocity = new Vector3(RandomRot.x * Multi_radius, RandomRot.y* Multi_radius, RandomRot.z* Multi_radius);

                rb.AddExplosionForce(force * Multi_radius, transform.position, r, 0, ForceMode.Impulse);
            }
        }

        if (mode == 2)
        {
            foreach (Rigidbody rb in rigidbodies)
            {
                // The body keeps 17% of its old velocity before the new spin and push. A speed of
                // 10 drops to 1.7, then gains 5.7 to 10.7 forward along z.
                rb.velocity = rb.velocity * 0.17f;

                Vector3 RandomRot = new Vector3(Random.Range(-1.1f, 1.1f), Random.Range(-1.1f, 1.1f), Random.Range(-1.1f, 1.1f));

                rb.angularVelocity = new Vector3(RandomRot.x * Multi_radius, RandomRot.y* Multi_radius, RandomRot.z* Multi_radius);

                rb.AddExplosionForce(force, transform.position, 0, 1f, ForceMode.Impulse);

                rb.velocity = rb.velocity + new Vector3(0, 0, Random.Range(5.7f, 10.7f));
            }
        }
    }
}
