/*
 * Sends a press on the spacebar straight to main.buttonClick with the spacebar key -1, with no
 * release handling.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class spacebar_button : MonoBehaviour, IPointerDownHandler {
    public main m;
    public int n;

    public void OnPointerDown(PointerEventData eventData) {
        m.buttonClick(-1); //-1 is the key for the spacebar
    }
}
