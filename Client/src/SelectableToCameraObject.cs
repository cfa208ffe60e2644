/*
 * Empty component with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectableToCameraObject : MonoBehaviour
{

}
