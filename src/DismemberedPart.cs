/*
 * Component with no behaviour that only stores one Transform reference.
 */
using UnityEngine;

public class DismemberedPart : MonoBehaviour
{
    public Transform BaseTransform;
}
