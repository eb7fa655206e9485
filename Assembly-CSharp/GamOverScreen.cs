/*
 * Counts up the game-over scores in steps. InitCounting submits the score, zeroes the counters and
 * labels, and after half a second starts IncrementDistance. That method reschedules itself with
 * Invoke until the full distance shows, then hands over to IncrementBananas. Each step updates the
 * labels and retriggers a blip sound.
 */
using UnityEngine;

public class GamOverScreen : MonoBehaviour
{
	
	public UILabel DistanceScoreLabel;
	public UILabel BananaScoreLabel;
	public UILabel TotalScoreLabel;
	
	public float DistanceIncrementInterval = 0.02f;
	public float BananaIncrementInterval = 0.04f;
	
	public float SoundPlayInterval = 0.2f;
	
	private int distanceCounter = 0;
	private int bananaCounter = 0;
	private int totalScoreCounter = 0;
	
	private bool playCounterSound = false;
	
	public void OnEnable()
	{
		gameObject.audio.volume = MusicObject.instance.FXVolume;
				
		
		DistanceScoreLabel.text = "0";
		BananaScoreLabel.text = "0";
		TotalScoreLabel.text = "0";
		
	}
	
	public void InitCounting()
	{
		Highscores.SubmitScoreAndroid(Highscores.CalculateFinalScore());
		
		gameObject.audio.volume = MusicObject.instance.FXVolume;
		
		
		
		distanceCounter = 0;
		bananaCounter = 0;
		totalScoreCounter = 0;
		
		DistanceScoreLabel.text = "0";
		BananaScoreLabel.text = "0";
		TotalScoreLabel.text = "0";
		
		Invoke("IncrementDistance", 0.5f);
	}
	
	public void IncrementDistance()
	{
		
		if(Highscores.progressScoreI > 0 && distanceCounter == 0)
			gameObject.audio.Play();
		
		if(distanceCounter < Highscores.progressScoreI)
		{
			// Distance rises 23 per step and is clamped; a score of 50 shows 23, 46, 50, and the
			// next call moves on to bananas.
			distanceCounter += 23;
			
			if(distanceCounter > Highscores.progressScoreI)
				distanceCounter = Highscores.progressScoreI;
				
			// The total tracks distance only, and bananas add to it afterwards.
			totalScoreCounter = distanceCounter;
			
			DistanceScoreLabel.text = distanceCounter.ToString();
			TotalScoreLabel.text = totalScoreCounter.ToString();
			
			// The clip restarts only once it has played past SoundPlayInterval or has stopped, so
			// rapid steps don't cut it off every time.
			if(gameObject.audio.time > SoundPlayInterval || !gameObject.audio.isPlaying)
			{
				gameObject.audio.Play();
			}
			
			Invoke("IncrementDistance", DistanceIncrementInterval);
		}
		else
		{
			Invoke("IncrementBananas", 0.5f);	
		}

	}
	
	public void IncrementBananas()
	{
		if(Highscores.bananaScore > 0 && bananaCounter == 0)
			gameObject.audio.Play();
		
		if(bananaCounter < Highscores.bananaScore)
		{
			bananaCounter += 1;
			
			// Each banana adds 10, the same weight Highscores.CalculateFinalScore uses.
			totalScoreCounter += 10;
			
			BananaScoreLabel.text = bananaCounter.ToString();
			TotalScoreLabel.text = totalScoreCounter.ToString();
			
			if(gameObject.audio.time > SoundPlayInterval || !gameObject.audio.isPlaying)
			{
				gameObject.audio.Play();
			}
			
			Invoke("IncrementBananas", BananaIncrementInterval);
		}
	}

}
