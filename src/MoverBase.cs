/*
 * A base for objects that carry gimmicks along with them. Awake finds the child named Models and
 * registers every active gimmick under it, marking it as moved, pointing it back here and
 * switching off its gravity. Gimmicks remove themselves when released or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoverBase : StatableMonoBehaviour
{
	protected GameObject models;
	protected List<GimmickControllerBase> gimmickList = new List<GimmickControllerBase>();

    public virtual void RemoveFromList(GimmickControllerBase ctrl)
    {
        gimmickList.Remove(ctrl);
    }

    protected virtual void Awake()
	{
		models = this.transform.FindChild("Models").gameObject;
        InitInParent(models.transform);
    }

    /// <summary>
    /// Searches depth first, skipping inactive subtrees. The search stops at a gimmick, so a
    /// GroupController's children are set up through SetupChildsForMover instead.
    /// </summary>
    protected virtual void InitInParent(Transform parentTransform)
    {
        foreach (Transform child in parentTransform)
        {
            var go = child.gameObject;
            if (!go.activeSelf)
            {
                continue;
            }
            var ctrl = go.GetComponent<GimmickControllerBase>();
            if (ctrl)
            {
                ctrl.useMover = true;
                ctrl.moverBase = this;
                if (ctrl.rb)
                {
                    ctrl.rb.useGravity = false;
                }
                gimmickList.Add(ctrl);

                var groupCtrl = go.GetComponent<GroupController>();
                if (groupCtrl)
                {
                    groupCtrl.SetupChildsForMover();
                }
            }
            else if (child.transform.childCount > 0)
            {
                InitInParent(child);
            }
        }
    }

	protected virtual void Start()
	{

	}
}
