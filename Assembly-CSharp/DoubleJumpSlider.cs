/*
 * Shows double-jump readiness as one minus the player's normalized cooldown and copies it to a
 * shadow slider; without a player, the last value stays.
 */
using UnityEngine;

public class DoubleJumpSlider : MonoBehaviour {

	public UISlider shadow;
	
	UISlider thisSlider;
	
	void Start()
	{
		thisSlider = gameObject.GetComponent<UISlider>();
	}
	
	void Update()
	{
		if(SumatraPlayer.instance != null)
		{
			thisSlider.sliderValue = 1f - SumatraPlayer.instance.GetDoubleJumpCooldownNormalized();
			
		}
		shadow.sliderValue = thisSlider.sliderValue;
	}


}
