/*
 * Plays the intro movie only while the "moviePlayer" flag is unset and marks it as played. In
 * every case it then loads LoginScene.
 */
using UnityEngine;

public class MHMoviePlayer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		int moviePlayed = PlayerPrefs.GetInt ("moviePlayer", -1);
		if (moviePlayed == -1) {
			PlayerPrefs.SetInt ("moviePlayer", 1);
			iPhoneUtils.PlayMovie ("3Dbalala_320x480.mp4", Color.black, iPhoneMovieControlMode.CancelOnInput,
			                       iPhoneMovieScalingMode.Fill);
		} 
		Application.LoadLevel ("LoginScene");
	}
}
