/*
 * Shows the loading scene for two seconds, then loads the menu scene; ShowEffect plays the
 * assigned audio source.
 */
using DG.Tweening;
using UnityEngine;

public class LoadingManager : MonoBase 
{
	public AudioSource audio;

	void Start () 
	{
		DOTween.Sequence()
			.AppendInterval(2.0f)
			.AppendCallback(() => {
					Application.LoadLevel("MenuScene");
				});	
	}

	public void ShowEffect()
	{
		audio.Play();
	}
}
