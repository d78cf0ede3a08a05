/*
 * A bomb gimmick. When a ball enters its trigger, it plays a sound and spawns an effect and an
 * explosion collider at its position, then destroys itself.
 */
using UnityEngine;

public class BombController : GimmickControllerBase
{
#pragma warning disable 0108
    public GameObject effectPrefab;
    public GameObject explodeColliderPrefab;
#pragma warning restore 0108

    private Vector3 effectRotation;

    public void Explode()
    {
        GameSound.SeBomb();
        Instantiate(effectPrefab, this.transform.position, Quaternion.Euler(effectRotation));
        Instantiate(explodeColliderPrefab, this.transform.position, Quaternion.Euler(effectRotation));
        Destroy(this.gameObject);
    }

    protected override void Start()
    {
        base.Start();
        // Both spawned objects use this -90 degree tilt on x.
        effectRotation = new Vector3(-90, 0, 0);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            Explode();
        }
    }
}
