using UnityEngine;

/// <summary>
/// A full-screen input blocker; only the most recent instance is tracked.
/// </summary>
public class BlockLayer : MonoBehaviour {

	static BlockLayer m_instance;
	void Awake () {
		// Registers in Awake, which runs inside Instantiate, so Remove right after Show finds it.
		m_instance = this;
	}
	public static void Show(string name= "BlockLayer")
	{
		Instantiate (( Resources.Load<BlockLayer>(name)) );
	}
	public static void Remove(float delay= 0)
	{
		if (m_instance) {
			if (delay > 0) {
				// Invoke calls by method name, so renaming Dispose breaks delayed removal
				// silently.
				m_instance.Invoke ("Dispose", delay);
			} else {
				m_instance.Dispose ();
			}
		}
	}

	public void Dispose()
	{
		Destroy (gameObject);
		if (m_instance == this) m_instance = null;
	}
}
