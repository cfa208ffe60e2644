using UnityEngine;

public class InviteManager1 : MonoBehaviour
{
}
