using UnityEngine;

public class UIPlayer1 : MonoBehaviour
{
}
