/*
 * The common base for stage gimmicks that can ride on a mover or belong to a group. MoverBase and
 * GroupController set useMover, useGroup and the back references in their Awake. Start then turns
 * gravity off for those gimmicks and records the start pose. A collision from a pin, ball,
 * explosion or dynamic block marks the gimmick hit. Unless the other object is an unfinished
 * member of the same group, the gimmick is then released: gravity comes back on, it leaves the
 * mover's list, and it is reparented to the stage's done-models object. The group is then told, so
 * it can release the rest. finished latches, so each release happens only once.
 */
using UnityEngine;

public abstract class GimmickControllerBase : StatableMonoBehaviour
{
    [System.NonSerialized]
    public Rigidbody rb;
    [System.NonSerialized]
    public bool useMover = false;
    [System.NonSerialized]
    public MoverBase moverBase;
    [System.NonSerialized]
    public bool useGroup = false;
    /// <summary>
    /// Set in Start; Collided ignores any collision that arrives before then.
    /// </summary>
    [System.NonSerialized]
    public bool started = false;
    /// <summary>
    /// Set by a qualifying collision or an explosion. Pins use it to begin their down checks.
    /// </summary>
    [System.NonSerialized]
    public bool firstCollided = false;
    /// <summary>
    /// Latches true when the gimmick leaves its mover or group, after which most methods here
    /// return early.
    /// </summary>
    [System.NonSerialized]
    public bool finished = false;
    [System.NonSerialized]
    public GroupController groupCtrl;

    /// <summary>
    /// The pose saved by SaveStartData, used to reset rotation and to respawn.
    /// </summary>
    protected Vector3 startWorldEulerAngles;
    protected Vector3 startWorldPosition;
    protected Vector3 startLocalEulerAngles;
    protected Vector3 startLocalPosition;

    public void ResetWorldEulerAngles()
    {
        this.transform.eulerAngles = this.startWorldEulerAngles;
    }

    public void ResetLocalEulerAngles()
    {
        this.transform.localEulerAngles = this.startLocalEulerAngles;
    }

    /// <summary>
    /// The order matters here. The gimmick is finished and reparented before the group is told, so
    /// the group's OneFlesh loop skips it as already finished.
    /// </summary>
    public void TryFinishMoverOrGroup()
    {
        if(finished)
        {
            return;
        }

        ChangeParentToDoneModels();
        if (useGroup)
        {
            groupCtrl.RemoveFromGroupList(this);
        }
    }

    public void ChangeParentToDoneModels()
    {
        if(finished)
        {
            return;
        }

        finished = true;

        if (rb)
        {
            rb.useGravity = true;
        }
        if (useMover)
        {
            moverBase.RemoveFromList(this);
        }

        // worldPositionStays is true, so the gimmick drops from exactly where it was when
        // released.
        this.transform.SetParent(StageManager.GetDoneModels().transform, true);
    }

    /// <summary>
    /// Adds a tenth of gim's velocity plus a speed of 4 toward gim. Example: if gim moves at
    /// (10,0,0) and lies straight along +z, this adds (1,0,4). It skips the push if either body has
    /// no Rigidbody.
    /// </summary>
    public void AddForceOneFlesh(GimmickControllerBase gim)
    {
        if (!rb)
        {
            return;
        }
        if (!gim.rb)
        {
            return;
        }

        var v = gim.transform.position - this.transform.position;
        this.rb.velocity += gim.rb.velocity * 0.1f + v.normalized * 4;
    }

    /// <summary>
    /// Only releases a mover or group gimmick; the push itself comes from the caller's explosion
    /// force.
    /// </summary>
    public void BlowByExplosion(Vector3 bombPos)
    {
        if (useMover || useGroup)
        {
            TryFinishMoverOrGroup();
        }
    }

    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    protected virtual void Start()
    {
        started = true;
        SaveStartData();

        if (useMover || useGroup)
        {
            if (this.rb)
            {
                this.rb.useGravity = false;
            }
        }
    }

    /// <summary>
    /// Keeps the mover's list from holding destroyed entries.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (moverBase)
        {
            moverBase.RemoveFromList(this);
        }
    }

    /// <summary>
    /// Returns true only if other is an unfinished gimmick in this gimmick's group, so hits between
    /// group mates release nothing.
    /// </summary>
    protected bool IsGroupMember(GameObject other)
    {
        if (!groupCtrl)
        {
            return false;
        }

        GimmickControllerBase otherGimmick = other.GetComponent<GimmickControllerBase>();
        if (!otherGimmick)
        {
            return false;
        }

        if (otherGimmick.finished)
        {
            return false;
        }

        if (groupCtrl.groupList.Contains(otherGimmick))
        {
            return true;
        }

        return false;
    }

    protected void Collided(GameObject other)
    {
        if (finished)
        {
            return;
        }

        if(!started)
        {
            return;
        }

        // Only these tags count as hits; anything else leaves all state unchanged.
        if (other.tag == "Pin" || other.tag == "Ball" || other.tag == "Explode" || other.tag == "BlockDynamic")
        {
            firstCollided = true;
        }
        else
        {
            return;
        }

        if (IsGroupMember(other.gameObject))
        {
            return;
        }

        // A free-standing gimmick only records the hit.
        if (!useMover && !useGroup)
        {
            return;
        }

        TryFinishMoverOrGroup();
    }

    protected void SaveStartData()
    {
        startWorldEulerAngles = this.transform.eulerAngles;
        startWorldPosition = this.transform.position;
        startLocalEulerAngles = this.transform.localEulerAngles;
        startLocalPosition = this.transform.localPosition;
    }
}
