/*
 * Owns five child cameras found by name in Awake and keeps currentCamera pointed at the one in
 * use, which other code uses for screen-to-world rays. Four of them are exclusive: ChangeCamera
 * turns all four off and then turns on only the one requested. The front-object camera is outside
 * that group; it is switched on and off on its own and copies the main camera's pose. The Start
 * and IsEnd pairs let callers begin a camera move and then poll for its end.
 */
using UnityEngine;

/// <summary>
/// ステージ内のカメラを切り替える
/// </summary>
public class CameraManager : MonoBehaviour {
    public enum CameraType {
        IntroductionStage,
        IntroductionFigure,
        Main,
        High
    }

    [System.NonSerialized]
    public Camera currentCamera;
    [System.NonSerialized]
    public IntroductionFigureCameraController figureCamCtrl;
    [System.NonSerialized]
    public IntroductionStageCameraController stageCamCtrl;
    [System.NonSerialized]
    public MainCameraController mainCamCtrl;
    [System.NonSerialized]
    public HighCameraController highCamCtrl;

    GameObject figureCamera;
    GameObject stageCamera;
    GameObject mainCamera;
    GameObject frontObjCamera;
    GameObject highCamera;

    /// <summary>
    /// The high camera is reset first, which stops its coroutine and tween; then the main camera is
    /// shown, and then its controller is reset.
    /// </summary>
    public void ResetupCameras() {
        highCamCtrl.Reset();
        ChangeCamera(CameraType.Main);
        mainCamCtrl.Reset();
    }

    /// <summary>
    /// currentCamera changes only when a camera was chosen; an unlisted type leaves all four hidden
    /// and currentCamera unchanged.
    /// </summary>
    public void ChangeCamera(CameraType type) {
        HideAllCamera();
        GameObject next = null;
        switch (type) {
            case CameraType.IntroductionStage:
                next = stageCamera;
                break;
            case CameraType.IntroductionFigure:
                next = figureCamera;
                break;
            case CameraType.Main:
                next = mainCamera;
                break;
            case CameraType.High:
                next = highCamera;
                break;
            default:
                break;
        }
        if (next) {
            next.SetActive(true);
            currentCamera = next.GetComponent<Camera>();
        }
    }

    public void StartIntroductionStage() {
        ChangeCamera(CameraType.IntroductionStage);
        stageCamCtrl.StartMoving();
    }

    /// <summary>
    /// Polled by callers; it reflects the flag kept by the stage camera controller.
    /// </summary>
    public bool IsEndIntroductionStage() {
        return stageCamCtrl.isEndMoving;
    }

    public void StartIntroductionFigures() {
        ChangeCamera(CameraType.IntroductionFigure);
    }

    public void StartMainCameraMovingToStartPosition(GameObject ball) {
        ChangeCamera(CameraType.Main);
        mainCamCtrl.target = ball;
        mainCamCtrl.StartMovingToStartPosition();
    }

    public bool IsEndMainCameraMovingToStartPosition() {
        return mainCamCtrl.isEndMovingToStartPosition;
    }

    public void SetMainCameraTarget(GameObject ball) {
        mainCamCtrl.target = ball;
    }

    public void StartMainCameraFollowingBall() {
        mainCamCtrl.StartFollowingBall();
    }

    public void StartHighCameraMoving() {
        ChangeCamera(CameraType.High);
        highCamCtrl.StartMoving();
    }

    /// <summary>
    /// Reads the object's own active flag, which is true from ChangeCamera(High) until the next
    /// ChangeCamera call.
    /// </summary>
    public bool IsActiveHighCamera() {
        return highCamera.activeSelf;
    }

    /// <summary>
    /// The main camera's pose is copied once at start; the front-object camera does not follow it
    /// afterwards.
    /// </summary>
    public void InitAndStartFrontObjCamera() {
        frontObjCamera.SetActive(true);
        //メインカメラと同じ位置・向きにする
        frontObjCamera.transform.position = mainCamCtrl.GetCamera().transform.position;
        frontObjCamera.transform.rotation = mainCamCtrl.GetCamera().transform.rotation;
    }

    public void FinishFrontObjCamera() {
        frontObjCamera.SetActive(false);
    }

    void Awake() {
        // Children are looked up by exact name, so each named camera must exist under this object.
        figureCamera = transform.FindChild("Introduction Figure Camera").gameObject;
        stageCamera = transform.FindChild("Introduction Stage Camera").gameObject;
        mainCamera = transform.FindChild("Main Camera").gameObject;
        frontObjCamera = transform.FindChild("FrontObj Camera").gameObject;
        highCamera = transform.FindChild("High Camera").gameObject;

        figureCamCtrl = figureCamera.GetComponent<IntroductionFigureCameraController>();
        stageCamCtrl = stageCamera.GetComponent<IntroductionStageCameraController>();
        mainCamCtrl = mainCamera.GetComponent<MainCameraController>();
        highCamCtrl = highCamera.GetComponent<HighCameraController>();
    }

    /// <summary>
    /// The front-object camera is left out, so switching cameras does not affect it.
    /// </summary>
    void HideAllCamera() {
        stageCamera.SetActive(false);
        figureCamera.SetActive(false);
        mainCamera.SetActive(false);
        highCamera.SetActive(false);
    }
}
