/*
 * Drives the title screen. It starts the menu track, and on InitIntro it toggles the opening GUI
 * and one second later plays the tree and ape animations. PlayGame switches mode.
 */
using UnityEngine;

public class OpeningMenu : MonoBehaviour {
	public static OpeningMenu instance;
	public AnimatedTree animatedTree;
	public AnimatedApe animatedApe;
	void Awake() {
		instance = this;
	}
	void Start () {
		MusicObject.instance.SetTrack(1);
	}
	public void InitIntro() {
		Invoke("OnGuiHasGone", 1.0f);
		Global.instance.ToggleOpeningGUI();
	}
	public void OnGuiHasGone() {
		animatedTree.PlayAnimation();
		animatedApe.StartTimer();
	}
	public void PlayGame() {
		Global.PreloadChartboost();
		Global.instance.SwitchMode();
	}
}
