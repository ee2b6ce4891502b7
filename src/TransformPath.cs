using UnityEngine;

/// <summary>
/// Marks a string field as the path of a transform below the object.
/// </summary>
public class TransformPath : PropertyAttribute
{
}
