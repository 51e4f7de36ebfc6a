using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A ScrollRect that still treats a short drag as a tap, so buttons inside the list respond.
/// </summary>
public class ScrollButtonList : ScrollRect
{
    //ドラッグしたとみなす最大距離
    private const float MAX_DISTANCE = 80f;

    private Vector2 startPos;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        //ドラッグ開始位置を保存
        startPos = eventData.position;

        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        // Drags shorter than MAX_DISTANCE, 80 screen pixels, are sent as a click to the button hit
        // at press time, or to the button that holds the hit object, such as its label.
        base.OnEndDrag(eventData);

        //ドラッグ開始位置からの距離を算出
        var distance = Vector2.Distance(startPos, eventData.position);

        //一定距離以下ならボタン入力と判定
        if (distance < MAX_DISTANCE)
        {
            //Raycastされたゲームオブジェクトを取得
            var buttonObj = eventData.pointerPressRaycast.gameObject;

            //タップしたのがボタンならPressを実行
            var button = buttonObj.GetComponentInParent<Button>();
            // Only an interactable Button is clicked; other objects are ignored.
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
        }
    }
}
