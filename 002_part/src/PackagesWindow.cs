using UnityEngine;

public class PackagesWindow : MonoBehaviour
{
}
