/*
 * A short-lived trigger spawned by a bomb. For 0.05 s it pushes pins, gift boxes and dynamic
 * blocks away with explosion force. It also sets off any bomb whose chain child it touches.
 */
using UnityEngine;

public class ExplodeCollider : MonoBehaviour
{
    public const float force = 500.0f;
    public const float radius = 10.0f;

    void Start()
    {
        Destroy(this.gameObject, 0.05f);
    }

    void OnTriggerEnter(Collider other)
    {
        var tag = other.gameObject.tag;
        if (tag == "Pin" || tag == "GiftBox" || tag == "BlockDynamic")
        {
            GameObject targetGameObject = other.gameObject;
            // Pins are marked hit first, so they can be judged down and leave any mover or group.
            if (other.gameObject.tag == "Pin")
            {
                targetGameObject.GetComponent<BowlingPinControllerBase>().Exploded();
            }
            var ctrl = other.gameObject.GetComponent<GimmickControllerBase>();
            if (ctrl)
            {
                ctrl.BlowByExplosion(this.transform.position);
            }

            var rb = targetGameObject.GetComponent<Rigidbody>();
            if (rb)
            {
                rb.AddExplosionForce(force, this.transform.position, radius);
            }
        }
        else if (other.gameObject.tag == "ExplodeChain")
        {
            // The chain collider sits on a child object, so the bomb controller is looked up on
            // its parent.
            GameObject targetGameObject = other.gameObject.transform.parent.gameObject;
            BombController bc = targetGameObject.GetComponent<BombController>();
            bc.Explode();
        }
    }
}
