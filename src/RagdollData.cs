/*
 * Asset holding per-joint ragdoll settings with bones named by path strings, plus match-bone
 * entries and a total mass; it holds data only.
 */
using UnityEngine;

public class RagdollData : ScriptableObject
{
    //accessible data for each joint
    [System.Serializable]
    public class Entry
    {
        public string name;
        [TransformPath]
        public string bone, connected;
        public Vector3 size, offset;
        public byte axis;
    }

    [System.Serializable]
    public class MatchBone
    {
        public string name;
        [TransformPath]
        public string bone;
    }

    /// <summary>
    /// New instances of the asset start with a total mass of 20.
    /// </summary>
    public float totalMass = 20;

    //array of saved joint properties
    public Entry[] entries;
    public MatchBone[] matchBones;
}
