/*
 * Creates a TargetNameText label under this panel and binds it to a world transform that the label
 * then follows.
 */
using UnityEngine;

public class NameTextsPanelController : MonoBehaviour {

	public GameObject CreateNameText(Transform target) {
		GameObject prefab = Resources.Load("UI/TargetNameText") as GameObject;
		GameObject go = Instantiate<GameObject>(prefab);
		// Passing false keeps the prefab's local layout instead of its world position.
		go.transform.SetParent(transform, false);

		TargetNameText targetNameText = go.GetComponent<TargetNameText>();
		targetNameText.target = target;

		return go;
	}

}
