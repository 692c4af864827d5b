/*
 * Turns a press held on this UI element past durationThreshold seconds into one call to
 * KuroGame.Instance.UndoAll. Pointer down starts the clock, Update polls it each frame, and
 * releasing or leaving the element cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UndoLongPress : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float durationThreshold = 1.0f;

    private bool isPointerDown = false;
    private bool longPressTriggered = false;
    private float timePressStarted;

    private void Update()
    {
        if (isPointerDown && !longPressTriggered)
        {
            if (Time.time - timePressStarted > durationThreshold)
            {
                // This is set before the call so a continued hold fires only once. Only a new
                // pointer down clears it.
                longPressTriggered = true;
                KuroGame.Instance.UndoAll();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
    }
}
