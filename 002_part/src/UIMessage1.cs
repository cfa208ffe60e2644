using UnityEngine;

public class UIMessage1 : MonoBehaviour
{
}
