using UnityEngine;

public class UIChatPanel1 : MonoBehaviour
{
}
