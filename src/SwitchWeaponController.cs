/*
 * A swipe area that cycles weapons in the fight UI. A press records the start point, and releasing
 * or leaving the area compares the horizontal movement to pick the previous or the next weapon.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwitchWeaponController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
    public FightUIController FightUi;

    Vector2 _beginPoint;
    bool _beginDrag;

    public void Next() {
        FightUi.SwitchWeapon();
    }

    public void Prev() {
        FightUi.SwitchWeapon(true);
    }

    public void OnPointerDown(PointerEventData eventData) {
        _beginPoint = eventData.position;
        _beginDrag = true;
    }

    public void OnPointerUp(PointerEventData eventData) {
        CheckDrag(eventData.position);
    }

    public void OnPointerExit(PointerEventData eventData) {
        CheckDrag(eventData.position);
    }

    void CheckDrag(Vector2 position) {
        if (!_beginDrag)
            return;

        // A leftward move of more than 5 pixels picks the previous weapon; a tap or a rightward
        // swipe picks the next. Clearing _beginDrag afterwards keeps exit and release from both
        // switching.
        if (_beginPoint.x - position.x > 5) {
            Prev();
        } else {
            Next();
        }

        _beginDrag = false;
    }
}
