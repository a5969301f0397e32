/*
 * Bridges to Android ad calls. Each public method lazily fetches the current activity through
 * UnityPlayer.currentActivity and calls a named Java method on it. A static instance serves as a
 * singleton. showYouMiADFirst calls the banner method only on its first call, tracked by the
 * static isShowedFirst flag. Every later call falls through to showYouMiADAgain, which calls
 * showSpot instead.
 */
using UnityEngine;

public class YoumiAD : MonoBehaviour
{
		public static YoumiAD instance;

		public static bool isShowedFirst = false;

		AndroidJavaClass mJc;
		AndroidJavaObject mJo;

		int mPoints;
		
		/// <summary>
		/// Only the first object constructed becomes the instance; later ones leave it unchanged.
		/// </summary>
		public YoumiAD ()
		{
				if (instance == null) {
						instance = this;
				}
		}

		public static YoumiAD getInstance ()
		{
				if (instance == null) {
					
						instance = new YoumiAD ();
			
				}
				return instance;
		}

		void UpdatePoints (string points)
		{
				// int.Parse throws on text that is not an integer.
				mPoints = int.Parse (points);
		}

		void OnGUI ()
		{
		}

		/// <summary>
		/// 首次显示  只显示一次
		/// </summary>
		public void showYouMiADFirst ()
		{
				// Any exception from the Java calls is caught and ignored, so nothing shows and no
				// error surfaces.
				try {

						if (isShowedFirst) {
								//如果已经显示过则直接显示
								showYouMiADAgain ();
								return;
						}
						
						if (mJo == null) {
								mJc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
								mJo = mJc.GetStatic<AndroidJavaObject> ("currentActivity");
						}
						// The flag is set before the Java call, so a failed first call still
						// counts as shown.
						isShowedFirst = true;
						mJo.Call ("showBannerFirst");

				} catch {

				}
		}

		/// <summary>
		/// 显示插屏广告
		/// </summary>
		public void showYouMiADSpot ()
		{
				try {
						if (mJo == null) {
								mJc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
								mJo = mJc.GetStatic<AndroidJavaObject> ("currentActivity");
						}
						mJo.Call ("showSpot");
				} catch {

				}

		}

		/// <summary>
		/// 再次显示  
		/// </summary>
		public  void showYouMiADAgain ()
		{
		
				// Unlike the two methods above, this method and hideYouMiAD have no try/catch, so
				// exceptions from the Java calls reach the caller.
				if (mJo == null) {
						mJc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						mJo = mJc.GetStatic<AndroidJavaObject> ("currentActivity");
			
				}
				mJo.Call ("showSpot");
	
	
		}
	
		public  void hideYouMiAD ()
		{
				if (mJo == null) {
						mJc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						mJo = mJc.GetStatic<AndroidJavaObject> ("currentActivity");
			
				}
				mJo.Call ("hideBanner");
		}


		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		
		}
}
