/*
 * Sets this object's UILabel text once at start to language entry 146 from the global language
 * controller.
 */
using UnityEngine;

public class GameStartMenu_LoginLabel : MonoBehaviour
{
	private void Start()
	{
		UILabel label = base.GetComponent<UILabel>();
		label.text = GlobalManager.instance.languageController.GetLanguageByID(146, null);
	}

	private void Update()
	{
	}
}
