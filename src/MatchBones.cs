/*
 * Component storing an inspector-editable list of key-to-bone Transform pairs.
 */
using UnityEngine;

public class MatchBones : MonoBehaviour
{
    [System.Serializable]
    public class Entry {
        public string key;
        public Transform bone;
    }

    public Entry[] entries;
}
