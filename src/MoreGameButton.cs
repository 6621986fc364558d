using UnityEngine;

/// <summary>
/// Marks the "more games" button; GameKeyScript only looks it up, so it holds no behaviour.
/// </summary>
public class MoreGameButton : MonoBehaviour
{
}
