using UnityEngine;

/// <summary>
/// Marker for the pre-match panel. GameManager only holds a reference to it.
/// </summary>
public class PrepareUI : MonoBehaviour
{
}
