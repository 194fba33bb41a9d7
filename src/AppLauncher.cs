using UnityEngine;

// Starts AppManager: Unity's Start, Update and OnGUI call its InitManager, UpdateManager and Draw.
public class AppLauncher : MonoBehaviour {
	
	public AppManager m_AppManager;
	
	void Start() {
		m_AppManager.InitManager();
	}
	
	void Update() {
		InputController.UpdateInput();
		m_AppManager.UpdateManager();
	}
	
	void OnGUI() {
		m_AppManager.Draw();
	}
}
