/*
 * Runs the collection screen. In Awake it has the page panel build its item slots. A state machine
 * in LateUpdate waits for the scene fade to finish and then enters Idle. After a navigation button
 * starts a fade-out, it waits again and stays in Exit. Page buttons play the OK sound and forward
 * to the panel, which ignores them while it is moving.
 */
using UnityEngine;

public class CollectionController : StatableMonoBehaviour
{
    public GameObject backGroundImage;
    public GameObject pagePanel;

    CollectionPagePanel panel;

    class States
    {
        public const int FadeIn = 0;
        public const int Ready = 1;
        public const int Idle = 2;
        public const int FadeOut = 3;
        public const int Exit = 4;
    }

    void Awake()
    {
        OpenItems();
        panel = pagePanel.GetComponent<CollectionPagePanel>();
        panel.CreateCollectedItems();
    }

    void Start()
    {
    }

    void OpenItems()
    {
    }

    void Update()
    {
        if (State == States.Idle)
        {
            UpdateIdle();
        }
    }

    void LateUpdate()
    {
        switch (State)
        {
            case States.FadeIn:
                if (SceneFade.IsFadeEnd())
                {
                    State = States.Ready;
                }
                break;
            case States.Ready:
                // Ready lasts exactly one LateUpdate, so Update first sees Idle two frames after
                // the fade ends.
                State = States.Idle;
                break;
            case States.Idle:
                LateUpdateIdle();
                break;
            case States.FadeOut:
                if (SceneFade.IsFadeEnd())
                {
                    State = States.Exit;
                }
                break;
            case States.Exit:
                break;
            default:
                Debug.LogError(this + "LateUpdate switch default Error");
                break;
        }
    }

    void UpdateIdle()
    {
    }

    void LateUpdateIdle()
    {
    }

    public void OnGoToTitleButtonClicked()
    {
        // Sound and state change only when SceneFade.LoadLevel returns true; otherwise the click
        // has no effect. Going to the title also stops the BGM, while going to stage select does
        // not.
        if (SceneFade.LoadLevel("Title", 0.5f))
        {
            GameSound.StopBgm();
            GameSound.SeOk();
            State = States.FadeOut;
        }
    }

    public void OnGoToStageSelectButtonClicked()
    {
        if (SceneFade.LoadLevel("StageSelect", 0.5f))
        {
            GameSound.SeOk();
            State = States.FadeOut;
        }
    }

    public void OnPageBackButtonClicked()
    {
        GameSound.SeOk();
        panel.BackPage();
    }

    public void OnPageNextButtonButtonClicked()
    {
        GameSound.SeOk();
        panel.NextPage();
    }

    public void OnItemButtonClicked(int index)
    {
    }
}
