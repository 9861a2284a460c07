/*
 * Persists across scenes, requests a 400x640 window, and each frame fits the tagged main camera's
 * viewport to a 640:400 height-to-width ratio, centred between bars.
 */
using UnityEngine;

public class AspectManager : MonoBehaviour {

	Camera cam;

	public void Init(){
		GameObject camObj = GameObject.FindWithTag ("MainCamera");
		cam = camObj.GetComponent<Camera> ();
	}
	void Start(){

		DontDestroyOnLoad (this.gameObject);
		Screen.SetResolution(400, 640, false);

		Init ();

	}
	
	// Update is called once per frame
	void Update () {
		if(cam != null){
			
			float targetAspectRatio = 640f / 400f;
			float currentAspectRatio = (float)Screen.height / (float)Screen.width;
			
			// For example, an 800x640 screen gives 0.8 < 1.6, so the viewport is half as wide and
			// spans x 0.25 to 0.75, leaving bars on the sides.
			if(targetAspectRatio >currentAspectRatio){
				
				float targetRatio = currentAspectRatio/ targetAspectRatio;
				
				cam.rect = new Rect((1.0f - targetRatio) /2.0f , 0 , targetRatio , 1.0f);
				
			}else{
				
				float targetRatio = targetAspectRatio / currentAspectRatio;
				
				cam.rect = new Rect(0, (1.0f - targetRatio) /2.0f , 1.0f, targetRatio);
			}
		}
	}
}
