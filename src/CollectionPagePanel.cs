/*
 * Lays out the collection grid on one wide panel, with three pages of 4 by 4 slots side by side,
 * and pages it by sliding the panel's anchored x. Awake picks the starting page from the last
 * selected stage. In Idle, each input end works out the page from how far the panel was dragged,
 * and Moving eases the panel to that page's snap x. The back and next buttons go through
 * ChangePageByButton, and UpdatePageButtons hides the arrow that has no page beyond it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionPagePanel : StatableMonoBehaviour
{
    const int NumColumns = 4;
    const int NumRows = 4;
    const int NumPages = 3;
    const float PagePanelWidth = 1920f;

    public GameObject collectedItemPrefab;
    public GameObject collectionController;
    public GameObject pageBackButton;
    public GameObject pageNextButton;

    Vector2 targetPosition;
    bool dragging;
    RectTransform rt;
    int currentPage;

    [Range(1, 50)]
    [SerializeField]
    public float smooth = 10f;

    class States
    {
        public const int Idle = 0;
        public const int Moving = 1;
    }

    void Awake()
    {
        rt = GetComponent<RectTransform>();
        // 1920 is three pages of 640 UI units, the width each page offset uses.
        rt.sizeDelta = new Vector2(PagePanelWidth, AppConfig.UIHeight);

        // There are 16 slots per page, so a last stage select of 20 gives page 1, and the clamp
        // keeps larger values within pages 0 to 2.
        currentPage = StageSelectController.lastStageSelect / (NumColumns * NumRows);
        currentPage = Mathf.Clamp(currentPage, 0, NumPages - 1);
        targetPosition = GetSnapPosition();
        UpdatePageButtons();

        // A non-zero start page begins in Moving, so the panel slides from its current x to that
        // page.
        if (currentPage != 0)
        {
            State = States.Moving;
        }
        else
        {
            State = States.Idle;
        }
    }

    public void CreateCollectedItems()
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Collection/jp/CollectionSprites");

        for (int page = 0; page < NumPages; page++)
        {
            for (int row = 0; row < NumRows; row++)
            {
                for (int col = 0; col < NumColumns; col++)
                {
                    // Indices run row by row across pages: page 1, row 2, column 3 gives 16 + 8 +
                    // 3 = 27.
                    int index = page * NumRows * NumColumns + row * NumColumns + col;
                    if (index >= Consts.MaxFigure())
                    {
                        // Return, not break, leaves all three loops at once, so slots exist only
                        // for indices below Consts.MaxFigure().
                        return;
                    }

                    var item = Instantiate(collectedItemPrefab);
                    item.transform.SetParent(transform, false);

                    // Columns step 160 to the right and rows step 184 down from 888, and each page
                    // is shifted by 640; index 27 lands at x 1136, y 520.
                    float x = 16f + col * 160f + page * AppConfig.UIWidth;
                    float y = 888f - row * 184f;
                    item.transform.localPosition = new Vector2(x, y);

                    bool got = SaveDataManager.IsGotFigure((Consts.FigureTypes)index);
                    if (got)
                    {
                        var image = item.GetComponent<Image>();
                        string number = (index + 1).ToString();
                        // Index 4 becomes number 5, padded to 05, giving collection_icon_05;
                        // LoadSpriteFromArray returns null when no sprite has that name.
                        string spriteName = "collection_icon_" + number.PadLeft(2, '0');
                        image.sprite = CommonFuncs.LoadSpriteFromArray(sprites, spriteName);
                        image.SetNativeSize();
                    }

                    var text = item.transform.FindChild("Text").GetComponent<Text>();
                    if (got)
                    {
                        text.text = Consts.FigureName((Consts.FigureTypes)index);
                    }
                    else if (Application.systemLanguage == SystemLanguage.Japanese)
                    {
                        text.text = "？？？";
                    }
                    else
                    {
                        text.text = "???";
                    }
                }
            }
        }
    }

    public void NextPage()
    {
        if (State != States.Idle)
            return;
        if (currentPage + 1 > NumPages)
            return;
        ChangePageByButton(currentPage + 1);
    }

    public void BackPage()
    {
        if (State != States.Idle)
            return;
        if (currentPage - 1 < 0)
            return;
        ChangePageByButton(currentPage - 1);
    }

    void Update()
    {
        switch (State)
        {
            case States.Idle:
                if (GameInput.IsEnded())
                {
                    UpdatePageIndex();
                    targetPosition = GetSnapPosition();
                    UpdatePageButtons();
                    State = States.Moving;
                }
                break;
            case States.Moving:
                // Each frame covers a fraction smooth * deltaTime of the remaining gap, about a
                // third at smooth 10 and 30 fps, and snaps once within 1 unit.
                rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, targetPosition, smooth * Time.deltaTime);
                if (Vector3.Distance(rt.anchoredPosition, targetPosition) < 1f)
                {
                    rt.anchoredPosition = targetPosition;
                    State = States.Idle;
                }
                break;
            default:
                Debug.LogError(this + "Update switch default Error");
                break;
        }
    }

    void UpdatePageIndex()
    {
        float currentX = -(currentPage * AppConfig.UIWidth);
        float x = rt.anchoredPosition.x;
        float offset = 300f;
        if (x < currentX)
        {
            offset *= -1;
        }
        // The 300 offset, signed in the drag direction, means about 20 units of drag changes the
        // page: from page 0 at x -100, offset -300 gives 400 / 640 = 0.625, which rounds to page
        // 1.
        int page = Mathf.RoundToInt(-(rt.anchoredPosition.x + offset) / AppConfig.UIWidth);
        currentPage = Mathf.Clamp(page, 0, NumPages - 1);
    }

    Vector2 GetSnapPosition()
    {
        return new Vector2(-(currentPage * AppConfig.UIWidth), rt.anchoredPosition.y);
    }

    void UpdatePageButtons()
    {
        if (currentPage == 0)
        {
            pageBackButton.SetActive(false);
            pageNextButton.SetActive(true);
        }
        else if (currentPage == NumPages - 1)
        {
            pageBackButton.SetActive(true);
            pageNextButton.SetActive(false);
        }
        else
        {
            pageBackButton.SetActive(true);
            pageNextButton.SetActive(true);
        }
    }

    void ChangePageByButton(int page)
    {
        currentPage = page;
        targetPosition = GetSnapPosition();
        UpdatePageButtons();
        State = States.Moving;
    }
}
