/*
 * Drags an object with the touch point through the main game camera. DragStart records the screen
 * offset between the touch and the object. Each Update variant converts the touch minus that
 * offset back to world space at the object's screen depth, then restores the axes it must not
 * change.
 */
using UnityEngine;

public class DragMove : MonoBehaviour
{
    Vector3 diffInScreen;  // オブジェクトとタッチした点とのズレの情報
    Vector3 objectPointInScreen;          // ゲームオブジェクトの座標（スクリーン座標系）
    Vector3 touchedPointInScreen;     // タッチした点の座標（スクリーン座標系）
    Vector3 touchedPointInWorld;

    public void DragStart()
    {
        var cam = GameController.Instance.cameraManager.mainCamCtrl.GetCamera();
        objectPointInScreen = cam.WorldToScreenPoint(transform.position);
        // Using the object's own screen z keeps the converted point at the object's depth, so the
        // grab offset stays the same during the drag.
        touchedPointInScreen = new Vector3(GameInput.TouchedPosition.x, GameInput.TouchedPosition.y, objectPointInScreen.z);
        diffInScreen = touchedPointInScreen - objectPointInScreen;
    }
    public void UpdateXYZ()
    {
        // UpdatePoints uses diffInScreen from DragStart; if DragStart has not run, the offset is
        // zero and the object centers on the touch.
        UpdatePoints();
        transform.position = touchedPointInWorld;
    }
    public void UpdateXY()
    {
        UpdatePoints();
        touchedPointInWorld.z = transform.position.z;
        transform.position = touchedPointInWorld;
    }
    public void UpdateX()
    {
        UpdatePoints();
        touchedPointInWorld.y = transform.position.y;
        touchedPointInWorld.z = transform.position.z;
        transform.position = touchedPointInWorld;
    }
    public void UpdateY()
    {
        UpdatePoints();
        touchedPointInWorld.x = transform.position.x;
        touchedPointInWorld.z = transform.position.z;
        transform.position = touchedPointInWorld;
    }
    public void UpdateZ()
    {
        UpdatePoints();
        touchedPointInWorld.x = transform.position.x;
        touchedPointInWorld.y = transform.position.y;
        transform.position = touchedPointInWorld;
    }
    
    void Start()
    {

    }

    void UpdatePoints()
    {
        var cam = GameController.Instance.cameraManager.mainCamCtrl.GetCamera();
        objectPointInScreen = cam.WorldToScreenPoint(transform.position);
        touchedPointInScreen = new Vector3(GameInput.TouchedPosition.x, GameInput.TouchedPosition.y, objectPointInScreen.z);
        touchedPointInWorld = cam.ScreenToWorldPoint(touchedPointInScreen - diffInScreen);
    }
}
