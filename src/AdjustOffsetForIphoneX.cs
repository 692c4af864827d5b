/*
 * On tall screens, Awake shifts this object by Offset and replaces its local scale with Scale;
 * either vector left at zero is skipped.
 */
using UnityEngine;

public class AdjustOffsetForIphoneX : MonoBehaviour {

    public Vector3 Offset = Vector3.zero;
    public Vector3 Scale = Vector3.zero;

	private void Awake () {
        if (IsIphoneX()) {

            if (Offset != Vector3.zero) {
                this.transform.position += Offset;
            }

            if (Scale != Vector3.zero) {
                this.transform.localScale = Scale;
            }
        }
    }

    public static bool IsIphoneX()
    {
        // For example, 2436/1125 ≈ 2.17 counts as tall, while 1920/1080 ≈ 1.78 does not.
        if ((float)Screen.height / Screen.width > 1.9f)
        {
            return true;
        }
        return false;
    }
}
