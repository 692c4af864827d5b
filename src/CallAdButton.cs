/*
 * Each time the object is enabled, the button becomes clickable when a rewarded video is ready;
 * otherwise it is disabled and its images are grayed out with GrayScaleUIMaterial.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallAdButton : MonoBehaviour {

    public Material GrayScaleUIMaterial;
	
    private void OnEnable () {
		
        if(AdsManager.Instance.IsRewardedVideoReady()) {
            transform.GetComponent<Button>().interactable = true;
            foreach (Image i in transform.GetComponentsInChildren<Image>()) {
                // Setting the material to null restores the default UI material.
                i.material = null;
            }
        }
        else {
            transform.GetComponent<Button>().interactable = false;
            foreach (Image i in transform.GetComponentsInChildren<Image>()) {
                i.material = GrayScaleUIMaterial;
            }
        }
	}

}
