/*
 * Reports presses on a tile to main by key, and ends the click after a long drag or when an unused
 * tile (-2) is released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class tile_button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
    public main m;
    public int n; //tile key
    Vector2 tch_start;
    public void OnPointerDown(PointerEventData eventData) {
        m.buttonClick(n);
        this.tch_start = eventData.position;
    }
    public void OnDrag(PointerEventData data) {
        // Manhattan distance: 100 right plus 60 up gives 160, above 150.
        if (Mathf.Abs(data.position.x - this.tch_start.x) + Mathf.Abs(data.position.y - this.tch_start.y) > 150) {
            m.buttonClickEnd();
        }
    }
    public void OnPointerUp(PointerEventData eventData) {
        if (n == -2) {
            m.buttonClickEnd();
        }
    }
}
