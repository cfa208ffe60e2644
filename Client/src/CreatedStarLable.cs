/*
 * Pairs a GameObject with a Vector3, both stored as public, mutable fields.
 */
using UnityEngine;

public class CreatedStarLable
{
    public GameObject Key;
    public Vector3 Value;

    public CreatedStarLable(GameObject key, Vector3 value)
    {
        Key = key;
        Value = value;
    }
}
