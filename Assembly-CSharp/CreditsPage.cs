/*
 * Public handlers that open external pages: a social profile, a mail draft, the studio website and
 * the app's store listing for rating.
 */
using UnityEngine;

public class CreditsPage : MonoBehaviour {
	

	public  void CallTwiter(){
		Application.OpenURL("https://twitter.com/ExampleDev");
	}
	public void CallMail(){
		Application.OpenURL("mailto:contact@studio.example?subject=Sumatra");
	}
	public void CallWeb(){
		Application.OpenURL("http://www.studio.example/");
	}
	public  void RateApp(){
		Application.OpenURL("market://details?id=com.example.Sumatra");
	}
}
