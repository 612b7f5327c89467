/*
 * Plays a sound effect from an AnimationEvent: the event's string names a SOUND_TYPE member and
 * its object parameter gives the clip. The SoundManager is looked up each frame until it is found.
 */
using UnityEngine;
using System;

namespace ARPG.AnimationSupport.Function
{
	public class AnimPlaySound : MonoBehaviour
	{
		private SoundManager soundManager;
		
		private void Update()
		{
			if (soundManager == null) {
				soundManager = Finder.GetManager<SoundManager>();
			}
		}
		
		//AnimationEvent から呼び出し用（関数名はAnimでの文字指定あり）
		public void AnimPlaySound_Play(AnimationEvent data)
		{
			// Enum.Parse matches case-sensitively and throws if the string names no member.
			SOUND_TYPE type = (SOUND_TYPE)Enum.Parse(typeof(SOUND_TYPE), data.stringParameter);
			AudioClip clip = data.objectReferenceParameter as AudioClip;
			soundManager.PlaySE(type, clip, null, 0, null);
		}
	}
}
