/*
 * Empty state-machine behaviour that adds no members of its own.
 */
using UnityEngine;

public class VerticalCollectionController : StatableMonoBehaviour
{
}
