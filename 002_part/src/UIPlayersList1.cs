using UnityEngine;

public class UIPlayersList1 : MonoBehaviour
{
}
