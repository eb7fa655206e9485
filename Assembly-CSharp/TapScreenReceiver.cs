/*
 * Passes a click on this object to OpeningMenu.InitIntro.
 */
using UnityEngine;

public class TapScreenReceiver : MonoBehaviour
{
	void OnClick() {
		OpeningMenu.instance.InitIntro();
	}
}
