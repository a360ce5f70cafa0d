using UnityEngine;

public class GameStartMenu_LoginLabel : MonoBehaviour
{
	private void Start()
	{
		UILabel component = base.GetComponent<UILabel>();
		// Text is taken from the language table by id 146.
		component.text = GlobalManager.instance.languageController.GetLanguageByID(146, null);
	}

	private void Update()
	{
	}
}
