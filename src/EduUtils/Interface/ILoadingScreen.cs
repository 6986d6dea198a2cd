/*
 * Contract for a loading screen that fades in, fades out around an async operation, and raises
 * FadeDone.
 */
using UnityEngine.Events;
using UnityEngine;

namespace EduUtils.Interface
{
	public interface ILoadingScreen
	{
		event UnityAction<ILoadingScreen,int> FadeDone;
		void startFadeIn();
		void startFadeOut(AsyncOperation op);
		float getDuration();

		void forceVisible(bool visible);
	}
}
