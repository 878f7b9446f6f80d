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
	// The saved preference of each toggle, in the order of btnname.
	static readonly string[] keys = { "Sound", "Music", "Blood" };
	void OnEnable()
	{
		// No stored value counts as 0, so the toggle starts off.
		if (PlayerPrefs.GetInt (keys [(int)currrentname], 0) == 1) {
			gameObject.GetComponent<Toggle> ().isOn = true;

		} else if (PlayerPrefs.GetInt (keys [(int)currrentname], 0) == 0) {
			gameObject.GetComponent<Toggle> ().isOn = false;

		}
	}
	void Update()
	{
		// Writes the toggle state every frame, so the stored value always follows it.
		if (gameObject.GetComponent<Toggle> ().isOn) {
			PlayerPrefs.SetInt (keys [(int)currrentname], 1);
		} else if (!gameObject.GetComponent<Toggle> ().isOn) {
			PlayerPrefs.SetInt (keys [(int)currrentname], 0);
		}
	}
	void OnDisable()
	{
	}
		
}
