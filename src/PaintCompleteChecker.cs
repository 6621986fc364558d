using UnityEngine;

/// <summary>
/// Component type of progresstowel's paint check field; nothing calls into it.
/// </summary>
public class PaintCompleteChecker : MonoBehaviour
{
}
