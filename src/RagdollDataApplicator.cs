using UnityEngine;

/// <summary>
/// Holds a ragdoll data asset and the bones it is matched against.
/// </summary>
public class RagdollDataApplicator : MonoBehaviour
{
    //access our data object
    public RagdollData data;
    public Transform[] matchBones;
}
