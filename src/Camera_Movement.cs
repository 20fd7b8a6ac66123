/*
 * Moves the camera toward the target plus an offset in FixedUpdate. During a boss fight it moves
 * toward the boss trigger's CameraPos instead. Update adds random jitter while a shake is running.
 * Shake only records its settings, and only when no shake is active.
 */
using UnityEngine;

public class Camera_Movement : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    private float shakeDurasi = 0.2f;
    private float shakeMagnitude = 0.1f;
    private float dampingSpeed = 1f;
    float DeltaTime_Alternative;
    bool Lagi_shake = false;

    GameManager gm;
    Boss_Bulat_Trigger blt;
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        blt = FindObjectOfType<Boss_Bulat_Trigger>();
    }

    void Update()
    {
        // deltaTime is zero while paused, so the last value above 0.001 is kept and the shake
        // still counts down and ends.
        if (Time.deltaTime > 0.001)
        {
            DeltaTime_Alternative = Time.deltaTime;
        }

        if(Lagi_shake)
        {
            if (shakeDurasi > 0)
            {
                transform.localPosition += Random.insideUnitSphere * shakeMagnitude;
                // The z position is pinned at -20, so the jitter never moves the camera along the
                // view axis.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -20);

                // With the defaults of 0.2 and 1 at 60 fps, the shake lasts about 12 frames.
                shakeDurasi -= dampingSpeed * DeltaTime_Alternative;
            }
            else
            {
                shakeDurasi = 0.2f;
                Lagi_shake = false;
            }
        }
    }

    void FixedUpdate()
    {
        if(!gm.ApakahLagiLawanBoss)
        {
            Vector3 desPos = target.position + offset;
            // At a 0.02 fixed step, 20 × 0.02 = 0.4, so the camera covers 40% of the remaining
            // distance each step.
            transform.position = Vector3.Lerp(transform.position, desPos, 20f * Time.fixedDeltaTime);
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so 3.5 × 0.02 gives 7%
            // per step.
            transform.position = Vector3.Lerp(gm.cam.transform.position, blt.CameraPos.transform.position, 3.5f * Time.deltaTime);
        }
    }

    public void Shake(float shakeDur = 0.2f, float shakeMag = 0.1f, float dampSpeed = 1f)
    {
        // A call during an active shake is ignored rather than queued.
        if(!Lagi_shake)
        {
            shakeDurasi = shakeDur;
            shakeMagnitude = shakeMag;
            dampingSpeed = dampSpeed;
            Lagi_shake = true;
        }
    }
}
