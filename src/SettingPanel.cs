using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{
	public enum btnname
	{
		Toggleaudio,
		ToggleMusic,
		Toggleblood,
	}

	public btnname currrentname;
	void OnEnable()
	{
		// No stored value counts as 0, so sound starts off.
		if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			gameObject.GetComponent<Toggle> ().isOn = true;

		} else if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			gameObject.GetComponent<Toggle> ().isOn = false;

		}
	}
	void Update()
	{
		// Writes the toggle state every frame, so the stored value always follows it.
		if (gameObject.GetComponent<Toggle> ().isOn) {
			PlayerPrefs.SetInt ("Sound", 1);
		} else if (!gameObject.GetComponent<Toggle> ().isOn) {
			PlayerPrefs.SetInt ("Sound", 0);
		}
	}
	void OnDisable()
	{
	}
		
}
