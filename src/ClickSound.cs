/*
 * Plays the click sound when this UI object is pressed, and does nothing when no SoundManager
 * exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickSound : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
        if(SoundManager.Instance)
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Click);
    }
}
