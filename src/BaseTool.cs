using UnityEngine;

/// <summary>
/// Base of the level tools (Tool2controller); the tools use only what MonoBehaviour gives them.
/// </summary>
public class BaseTool : MonoBehaviour
{
}
