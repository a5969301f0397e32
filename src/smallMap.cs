using UnityEngine;

public class smallMap : MonoBehaviour {
		public RenderTexture t;
		
		// Update is called once per frame
		void Update () {
				// The texture is reassigned every frame.
				GetComponent<UITexture>().material.mainTexture=t;
		}

		void OnGUI(){
				// Also drawn at the top-left corner at 100 by 100 pixels.
				GUI.DrawTexture(new Rect(0,0,100,100),t);
		}
}
