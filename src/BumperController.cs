/*
 * A bumper gimmick. When the ball hits it, it plays a sound and raises a slow ball to a minimum
 * speed along its current direction. It also plays a squash-and-stretch animation on its first
 * child model. A new hit stops any running animation and restarts it from the original scale.
 */
using UnityEngine;
using System.Collections;

public class BumperController : GimmickControllerBase
{
    /// <summary>
    /// Static, so every bumper shares this one value.
    /// </summary>
    public static float BumperMinMagnitude = 20.0f;

    private Vector3 startScale;
    private GameObject bumpermodel;
    private Coroutine bounceCoroutine;

    protected override void Start()
    {
        base.Start();

        // The first child is treated as the visual model; the animation scales it rather than this
        // collider object.
        this.bumpermodel = this.transform.GetChild(0).gameObject;
        // The rest scale the animation starts from and returns to.
        this.startScale = bumpermodel.transform.localScale;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Ball")
        {
            GameSound.SeBumper();
            BounceBall(other.gameObject);
            BounceAction();
        }
    }

    void BounceBall(GameObject ball)
    {
        var rb = ball.GetComponent<Rigidbody>();
        // Faster balls keep their speed; only slow ones are raised to the minimum. A ball at speed
        // zero has no direction to be pushed along and is left as it is.
        if (rb.velocity.magnitude > 0f && rb.velocity.magnitude < BumperMinMagnitude)
        {
            // Ratio of target to current speed, used to scale spin to match. A ball at 5 gets a
            // factor of 4.
            float speedRatio = BumperMinMagnitude / rb.velocity.magnitude;
            rb.velocity = rb.velocity.normalized * BumperMinMagnitude;
            rb.angularVelocity *= speedRatio;
        }
    }

    void BounceAction()
    {
        // Stopping the old coroutine keeps two scale sequences from fighting over the model.
        if (bounceCoroutine != null)
        {
            StopCoroutine(bounceCoroutine);
        }
        bounceCoroutine = StartCoroutine(BounceActionCoroutine());
    }

    IEnumerator BounceActionCoroutine()
    {
        // The scale is reset before tweening, so an interrupted sequence starts from rest instead
        // of a mid-animation size.
        this.bumpermodel.transform.localScale = this.startScale;
        float sx = startScale.x;
        float sy = startScale.y;
        var time = 0.07f;
        // The steps are 115% over 0.07 s, 85% over 0.14 s, then 110% and 90% over 0.125 s each,
        // then back to 100% in 0.05 s. That is about 0.51 s in total, and only x and y are scaled.
        iTween.ScaleTo(this.bumpermodel, iTween.Hash("x", sx * 1.15f, "y", sy * 1.15f, "time", time, "easeType", iTween.EaseType.easeInSine));
        yield return new WaitForSeconds(time);

        time = 0.14f;
        iTween.ScaleTo(this.bumpermodel, iTween.Hash("x", sx * 0.85f, "y", sy * 0.85f, "time", time, "easeType", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(time);

        time = 0.125f;
        iTween.ScaleTo(this.bumpermodel, iTween.Hash("x", sx * 1.1f, "y", sy * 1.1f, "time", time, "easeType", iTween.EaseType.easeInSine));
        yield return new WaitForSeconds(time);

        time = 0.125f;
        iTween.ScaleTo(this.bumpermodel, iTween.Hash("x", sx * 0.9f, "y", sy * 0.9f, "time", time, "easeType", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(time);

        time = 0.05f;
        iTween.ScaleTo(this.bumpermodel, iTween.Hash("x", sx, "y", sy, "time", time, "easeType", iTween.EaseType.easeInSine));
        yield return new WaitForSeconds(time);

        yield return null;
    }
}
