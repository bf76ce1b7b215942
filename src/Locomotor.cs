/*
 * Moves a unit by applying forces to its Rigidbody2D. Forward, Reverse and MoveTo push only while
 * below a speed cap, and Jump spends a jump count that is refilled only while grounded once the
 * cooldown has passed. GroundPhase briefly turns the ground collider into a trigger so the unit
 * can fall through platforms. Every movement call resets stopTimer, so Update's braking starts
 * only after input stops.
 */
using UnityEngine;

public class Locomotor : MonoBehaviour
{
    [Header("Locomotion Target")]
    public BasicUnit user;
    public Rigidbody2D body;
    public GroundChecker grndChk;
    public Collider2D groundCollider;
    public float phaseTime;
    public Vector2 phaseForce;

    [Header("Movement Attributes")]
    public Vector2 moveDir;
    public float moveSpd;
    public float fwdSpdAmp;
    public float backSpdAmp;

    [Space]
    public Vector2 jumpDir;
    public float jumpPwr;
    public int jumpMaxCount;
    int jumpCount;
    public bool zeroVerticalOnJump;

    [Space]
    public float maxSpd;
    public bool hasJumped;

    [Header("Braking")]
    public bool autoStop;
    float stopTimer;
    public float stopTime;
    public float stoppingPower;
    public bool maxSpeedClamp;

    [Header("Cooldowns")]
    public float jumpCd = 1;
    float jumpCdCtr;
    public float phaseCd = 1;
    float phaseCdCtr;

    [Header("Other")]
    public bool flipped;

    public SimpleEvent OnJump;

    // Start is called before the first frame update
    void Start()
    {
        // body is always replaced by the parent Rigidbody2D, and user must be assigned before
        // Start.
        body = GetComponentInParent<Rigidbody2D>();
        user.OnDeath += Stop;
    }

    // Update is called once per frame
    void Update()
    {
        if (autoStop)
        {
            if (stopTimer > 0)
            {
                stopTimer -= Time.deltaTime;
            }
            if(stopTimer <= 0)
            {
                // The braking force is proportional to horizontal velocity and opposes it, for
                // example velocity 4 with stoppingPower 2 gives a force of -8. Vertical motion is
                // not affected.
                body.AddForce(new Vector2(-body.velocity.x * stoppingPower, 0), ForceMode2D.Force);
            }
        }
        if(jumpCdCtr < jumpCd) { jumpCdCtr += Time.deltaTime; }
        else { if (grndChk.onGround) { jumpCount = jumpMaxCount; } }

        if (phaseCdCtr < phaseCd) { phaseCdCtr += Time.deltaTime; }


        // Only rightward speed above maxSpd is eased back, at a rate of 15 per second.
        if(body.velocity.x > maxSpd && maxSpeedClamp) { body.velocity = new Vector2(SpecialLerp(body.velocity.x, maxSpd, 15f), body.velocity.y); }
    }

    /// <summary>
    /// Moves initialValue toward targetValue by lerpValue*deltaTime of the gap. For example, from
    /// 10 toward 6 with rate 15 and deltaTime 0.02, the gap of -4 becomes -1.2, which gives 8.8.
    /// </summary>
    public float SpecialLerp(float initialValue, float targetValue, float lerpValue)
    {
        float diff = targetValue - initialValue;
        diff *= lerpValue;
        diff *= Time.deltaTime;
        return initialValue + diff;
    }
    
    public void Forward()
    {
        // When flipped, pushing along moveDir counts as going backwards, so backSpdAmp scales both
        // the force and the cap. Reverse mirrors this with fwdSpdAmp.
        if (flipped)
        {
            if (body.velocity.x < maxSpd * backSpdAmp)
            {
                body.AddForce(moveDir * moveSpd * backSpdAmp, ForceMode2D.Force);
            }
        }
        else
        {
            if (body.velocity.x < maxSpd * fwdSpdAmp)
            {
                body.AddForce(moveDir * moveSpd * fwdSpdAmp, ForceMode2D.Force);
            }
        }
        stopTimer = stopTime;
    }

    public void Reverse()
    {
        if (flipped)
        {
            if (body.velocity.x > -maxSpd * fwdSpdAmp)
            {
                body.AddForce(-moveDir * moveSpd * fwdSpdAmp, ForceMode2D.Force);
            }
        }
        else
        {
            if (body.velocity.x > -maxSpd * backSpdAmp)
            {
                body.AddForce(-moveDir * moveSpd * backSpdAmp, ForceMode2D.Force);
            }
        }
        stopTimer = stopTime;
    }

    public void Stop() { body.velocity = Vector2.zero; }

    public void Jump()
    {
        if(jumpCdCtr < jumpCd) { return; }
        if (jumpCount > 0) {
            jumpCdCtr = 0;
            if (zeroVerticalOnJump) { body.velocity = new Vector2(body.velocity.x, 0); }
            body.AddForce(jumpDir * jumpPwr, ForceMode2D.Impulse);
            stopTimer = stopTime*10; //add time to allow jumping while moving light without slowing down
            OnJump?.Invoke();
            jumpCount--;
        }
    }

    public void MoveTo(Vector2 targetPosition)
    {
        // The cap applies to total speed, and the push points straight at the target, so it acts
        // vertically too.
        if(body.velocity.magnitude < maxSpd)
        {
            Vector2 dirToTarget = (targetPosition - (Vector2)transform.position).normalized;
            body.AddForce(dirToTarget*moveSpd, ForceMode2D.Force);
        }
        stopTimer = stopTime;
    }

    public void GroundPhase()
    {
        if(phaseCdCtr < phaseCd) { return; }
        // The cooldown restarts before the platform check, so pressing while off a platform still
        // uses up the cooldown.
        phaseCdCtr = 0;

        if (!grndChk.onPlatform) { return; }
        body.AddForce(phaseForce, ForceMode2D.Impulse);
        groundCollider.isTrigger = true;
        // GroundUnphase makes the collider solid again after phaseTime seconds.
        Invoke("GroundUnphase", phaseTime);
    }

    void GroundUnphase() { groundCollider.isTrigger = false; }
}
