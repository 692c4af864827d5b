/*
 * Shows progress through the current zone by reading the last completed level saved in PlayerPrefs
 * under a per-zone key, tinting the bar by zone and filling it out of 30. The bar is hidden when
 * no record exists or forceDisable is true.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WorldProgressBar : MonoBehaviour {
	public Transform Offset;
	public Text Number;
	public Image Fill;
	public Image BarBg;

	public Color[] FillColors;
	public Color[] BgColors;

	public void UpdateBar (bool forceDisable = false){
		var prefKey = "LAST_LEVEL_COMPLETE_" + UsageManager.Instance.CurrentZone.ToString();
		if(!forceDisable && PlayerPrefs.HasKey(prefKey)){
			var lastCompleteLevel = PlayerPrefs.GetInt(prefKey);
			Fill.color = FillColors[LevelZone.GetZoneIndex(UsageManager.Instance.CurrentZone) - 1];
			BarBg.color = BgColors[LevelZone.GetZoneIndex(UsageManager.Instance.CurrentZone) - 1];
			Number.text = lastCompleteLevel.ToString() + "/30";
			// 0.033333335 is about 1/30, matching the "/30" label, so 15 completed levels fill
			// half the bar.
			Fill.fillAmount = 0.033333335f*lastCompleteLevel;
			Offset.gameObject.SetActive(true);
		}else{
			Offset.gameObject.SetActive(false);
		}


	}
}
