using UnityEngine;

public class CameraAdjustments : MonoBehaviour 
{
    public Transform iphoneXCamera;
    public Transform defaultCamera;

	// Use this for initialization
	void Awake () 
    {
        float aspectRatio = (float)Screen.height / Screen.width;
        // Same threshold as AdjustOffsetForIphoneX.IsIphoneX, kept separate, so changing one does
        // not change the other.
        if (aspectRatio > 1.9f)
        {
            defaultCamera.gameObject.SetActive(false);
            iphoneXCamera.gameObject.SetActive(true);

            //Set All the canvases world camera to the iphone X camera
            Canvas[] canvases = GameObject.FindObjectsOfType<Canvas>();
            // Only canvases active when this Awake runs are found; canvases loaded later keep
            // their own world camera.
            foreach (Canvas c in canvases)
            {                
                c.worldCamera = iphoneXCamera.GetComponent<Camera>();                
            }
        }
	}	
}
