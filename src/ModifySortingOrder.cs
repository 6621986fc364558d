/*
 * Copies the inspector's sorting layer name and order onto the attached renderer at start, in edit
 * mode too, and does nothing when there is no renderer.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class ModifySortingOrder : MonoBehaviour 
{
	public int sortingOrder;
	public string sortingLayerName = "Default";

	// Use this for initialization
	void Start () 
	{
		Renderer m_renderer = GetComponent<Renderer>();
		if(m_renderer != null)
		{
			m_renderer.sortingLayerName = sortingLayerName;
			m_renderer.sortingOrder = sortingOrder;
		}
	}
}
