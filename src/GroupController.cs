/*
 * Groups the gimmicks among its direct children. Awake adds each child gimmick to groupList and
 * points it back here, and a released member then calls RemoveFromGroupList. In OneFlesh mode, the
 * first release frees every remaining member at once and nudges each one after the gimmick that
 * was hit. In Indivisual mode, members leave one by one, and the group ends when its list is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupController : GimmickControllerBase
{
    public enum GroupTypes
    {
        OneFlesh,
        Indivisual,
    }

    public GroupTypes groupType;
    [System.NonSerialized]
    public List<GimmickControllerBase> groupList = new List<GimmickControllerBase>();

    private bool groupFinished = false;

    /// <summary>
    /// Called by MoverBase when the group itself rides a mover. Direct child gimmicks are flagged
    /// as group members and float with gravity off.
    /// </summary>
    public void SetupChildsForMover()
    {
        foreach (Transform child in this.transform)
        {
            var gimCtrl = child.GetComponent<GimmickControllerBase>();
            if (gimCtrl)
            {
                gimCtrl.useGroup = true;
                if (gimCtrl.rb)
                {
                    gimCtrl.rb.useGravity = false;
                }
            }
        }
    }

    public void RemoveFromGroupList(GimmickControllerBase ctrl)
    {
        // groupFinished latches, so a OneFlesh group breaks up only once.
        if (groupFinished)
        {
            return;
        }

        switch (groupType)
        {
            case GroupTypes.OneFlesh:
                // With an empty list, the group is left unfinished.
                if (groupList.Count > 0)
                {
                    foreach (GimmickControllerBase gim in groupList)
                    {
                        if (gim == null)
                        {
                            continue;
                        }
                        if (gim.finished)
                        {
                            continue;
                        }
                        gim.ChangeParentToDoneModels();
                        gim.AddForceOneFlesh(ctrl);
                    }
                    groupList.Clear();
                    groupFinished = true;
                }
                break;

            case GroupTypes.Indivisual:
                groupList.Remove(ctrl);
                if (groupList.Count == 0)
                {
                    groupFinished = true;
                }
                break;

            default:
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        foreach (Transform child in this.transform)
        {
            var gimCtrl = child.GetComponent<GimmickControllerBase>();
            if(gimCtrl)
            {
                gimCtrl.groupCtrl = this;
                groupList.Add(gimCtrl);
            }
        }
    }

}
