/*
 * On Android, or in the macOS editor, Escape opens an exit confirmation, and m_Showing blocks
 * further popups until it closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameKeyScript : MonoBehaviour
{
	bool m_Showing;

	/// <summary>
	/// Searches the whole scene on every read, and returns null if no MoreGameButton exists.
	/// </summary>
	public MoreGameButton hideOne
	{
		get {
			return GameObject.FindObjectOfType<MoreGameButton>();
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (!m_Showing) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) {
				if (Input.GetKeyDown(KeyCode.Escape)) {
					ConfirmPopUpController alert = ConfirmPopUpController.CreateAlert();
					alert.Show("You will exit this app, are you sure?", (confirmed => {
						if (confirmed) {
							Application.Quit();
						}
						m_Showing = false;
					}));
					// The flag is set after Show returns. The callback only runs after the close
					// animation, so the flag goes back to false later.
					m_Showing = true;
				}

			}
		}
	}
}
