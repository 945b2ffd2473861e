/*
 * Loads the scene at build index level, first forcing fullscreen 960x640 on Android unless the
 * screen matches one of four listed sizes.
 */
using UnityEngine;

[System.Serializable]
public class LevelLoader : MonoBehaviour {
		public int level;
		public virtual void Start ()
		{
			if (Application.platform == RuntimePlatform.Android) {
				if (Screen.width == 1136 && Screen.height == 640) { LoadLevel (); return; }
				if (Screen.width == 1024 && Screen.height == 768) { LoadLevel (); return; }
				if (Screen.width == 480 && Screen.height == 320) { LoadLevel (); return; }
				if (Screen.width == 960 && Screen.height == 640) { LoadLevel (); return; }
				// Any other Android size, for example 800x480, falls through to this before
				// loading.
				Screen.SetResolution (960, 640, true);
			}
			LoadLevel ();
		}
		public virtual void LoadLevel ()
		{
			Application.targetFrameRate = 60;
			Application.LoadLevel (level);
		}
}
