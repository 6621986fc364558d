/*
 * Drives a filled image from a progress value between 0 and 1, switching the image to filled mode
 * at start and updating the fill only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ProgressBar : MonoBehaviour 
{
	public Image bar;
	[Range(0f, 1f)]
	[SerializeField]
	private float m_progress;

	public float progress
	{
		get
		{
			return m_progress;
		}
		set
		{
			if(m_progress != value)
			{
				m_progress = value;
				UpdateProgress();
			}
		}
	}

	void Start () 
	{
		if(bar)
		{
			bar.type = Image.Type.Filled;
		}
	}
	
	void UpdateProgress () 
	{
		if(bar)
		{
			bar.fillAmount = progress;
		}
	}
}
