/*
 * A gift box holding a collectible figure chosen for the current stage. Awake loads that figure's
 * prefab from Resources and parents it under the box at a tenth of its size. Update runs a small
 * state machine. While the game is moving or showing results, it polls CheckDown. Once the box is
 * down, it reports to the game controller and waits ActionDuration. It then hides the box model,
 * shows the figure at full size, and lifts it in two iTween steps chained through oncomplete
 * before destroying itself. A particle effect follows the box while it rises.
 */
using UnityEngine;

public class GiftBoxController : GimmickControllerBase
{
    /// <summary>
    /// Degrees of x tilt tolerated before the box counts as down.
    /// </summary>
    private const float Threshold = 0.5f;

    // 入手演出用の変数
    private static readonly float Action1Duration = 0.5f;
    private static readonly float Action2Duration = 1.5f;
    /// <summary>
    /// This totals 2 s: 0.5 s for the first rise and 1.5 s for the second. It is also the wait
    /// between being knocked down and starting the lift.
    /// </summary>
    public static readonly float ActionDuration = Action1Duration + Action2Duration;

    /// <summary>
    /// Integer codes for the inherited State value. The box moves from Ready to Down to Effect.
    /// </summary>
    private class States
    {
        public const int Ready = 0;
        public const int Down = 1;
        public const int Effect = 2;
        public const int Finish = 3;
    }

    // 演出用
    [System.NonSerialized]
    public GameObject nameText;
    public GameObject effectPrefab;
    private GameObject particle;
    private GameObject giftboxmodel;
    private GameObject figure;
    private Consts.FigureTypes figureType;
    private GameController gameController;
    private Vector3 effectRotation;
    /// <summary>
    /// World angles taken at Awake. CheckDown measures tilt from these, and the first rise rotates
    /// the box back to them.
    /// </summary>
    private Vector3 firstEulerAngles;

    public string GetFigureName()
    {
        return Consts.FigureName(figureType);
    }

    protected override void Awake()
    {
        base.Awake();
        figureType = Consts.StageFigureType(GameController.currentStage);
        rb = GetComponent<Rigidbody>();
        firstEulerAngles = transform.eulerAngles;

        giftboxmodel = this.transform.Find("giftboxmodel").gameObject;

        // 図鑑アイテム読み込み
        string FigurePath = "Figures/" + Consts.FigurePrefabName(figureType);
        var FigurePrefab = Resources.Load(FigurePath) as GameObject;
        figure = Instantiate(FigurePrefab);
        // With worldPositionStays false, the figure's own position values become offsets from the
        // box.
        figure.transform.SetParent(this.transform, false);
        figure.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    }

    protected override void Start()
    {
        base.Start();

        var gameControllerObj = GameObject.Find("GameController");
        gameController = gameControllerObj.GetComponent<GameController>();
        effectRotation = new Vector3(-90, 0, 0);
    }

    void Update()
    {
        switch (State)
        {
            case States.Ready:
                // Down is only checked while the game controller reports the moving or result
                // state.
                if (gameController.isCurrentStateMoving()
                || gameController.isCurrentStateResult())
                {
                    if (CheckDown())
                    {
                        GameSound.SeHitFigure();
                        // 場に入った数を表示
                        gameController.FigureDown(figureType, this);
                        // nameText has to be assigned from outside before this point.
                        nameText.SetActive(false);
                        State = States.Down;
                    }
                }
                break;
            case States.Down:
                // Time spent in Down is accumulated here, and the lift starts once it passes
                // ActionDuration.
                StateTime += Time.deltaTime;
                if (StateTime > ActionDuration)
                {
                    GettingAction();
                    State = States.Effect;
                }
                break;

            case States.Effect:
                UpdateEffectState();
                break;

            case States.Finish:
                break;
        }
    }

    /// <summary>
    /// Keeps the particle one unit above the box while it rises.
    /// </summary>
    void UpdateEffectState()
    {
        if (particle)
        {
            Vector3 pos = this.transform.position;
            pos.y += 1;
            particle.transform.position = pos;
        }
    }

    bool CheckDown()
    {
        // Boxes on a mover or group count as down only once they have been released (finished).
        // Motion and tilt are not tested for them.
        if (useMover || useGroup)
        {
            if(finished)
            {
                return true;
            }
        }
        else
        {
            // 現在の速度に値があれば戻ってから倒れていると判断
            if (rb.velocity.magnitude > 0.1f)
            {
                return true;
            }

            // Pinの角度が一定値以上なら倒れていると判断
            float firstAngleX = firstEulerAngles.x;
            float currentAngleX = this.transform.eulerAngles.x;
            // Taken to the nearest turn of the first angle, so 359.9 reads as -0.1 next to 0.
            currentAngleX = firstAngleX + Mathf.DeltaAngle(firstAngleX, currentAngleX);
            // Example: with a start angle of 10, readings of 9.6 or 10.4 stay up, while 9.5 or
            // 10.5 and beyond count as down.
            if (currentAngleX == firstAngleX)
            {
                return false;
            }
            else if (currentAngleX < firstAngleX
             && currentAngleX > firstAngleX - Threshold)
            {
                // しきい値以内の角度なら倒れていないと判断
                return false;
            }
            else if (currentAngleX > firstAngleX
            && currentAngleX < firstAngleX + Threshold)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    void GettingAction()
    {
        // 図鑑アイテム当たり判定削除
        Collider col = GetComponent<CapsuleCollider>();
        if (!col)
        {
            col = GetComponent<SphereCollider>();
        }
        if (!col)
        {
            col = GetComponent<BoxCollider>();
        }
        if (col)
        {
            col.enabled = false;
        }
        CommonFuncs.ResetRigidbody(this.gameObject);
        // Gravity is turned off so the box does not fall against the upward tween.
        rb.useGravity = false;
        rb.isKinematic = false;
        // Rises 0.2 over Action1Duration. iTween then calls GettingAction2 on this object by name
        // through oncomplete.
        iTween.MoveTo(
           gameObject,
           iTween.Hash(
               "y", transform.position.y + 0.2f,
               "time", Action1Duration,
               "oncomplete", "GettingAction2",
               "oncompletetarget", this.gameObject
           )
        );
        // While rising, the box turns back to its Awake angles, undoing the tilt from being
        // knocked over.
        iTween.RotateTo(
            gameObject,
            iTween.Hash(
                "x", firstEulerAngles.x,
                "y", firstEulerAngles.y,
                "z", firstEulerAngles.z,
                "time", Action1Duration
            )
        );

        particle = Instantiate(effectPrefab, this.transform.position, Quaternion.Euler(effectRotation)) as GameObject;
        this.giftboxmodel.SetActive(false);
        figure.SetActive(true);
        figure.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// The second step, reached only through the first rise's oncomplete. It lifts 2 more units
    /// over 1.5 s while spinning four full turns about y, since iTween RotateBy counts in turns,
    /// and notifies the game controller.
    /// </summary>
    void GettingAction2()
    {
        // 図鑑アイテムをさらに上昇
        Vector3 target = transform.position;
        target.y += 2.0f;

        iTween.MoveTo(
            this.gameObject,
            iTween.Hash(
                "position", target,
                "time", Action2Duration,
                "oncomplete", "EndEffect",
                "oncompletetarget", this.gameObject
                )
            );

        iTween.RotateBy(
            gameObject,
            iTween.Hash(
                "y", 4.0,
                "time", Action2Duration
            )
        );

        gameController.FigureDownEffect(figureType);
    }

    /// <summary>
    /// Reached through the second rise's oncomplete. It stops particle emission and destroys the
    /// box together with its figure child.
    /// </summary>
    void EndEffect()
    {
        particle.GetComponent<ParticleSystem>().Stop();
        GameObject.Destroy(this.gameObject);
    }

    protected void OnCollisionEnter(Collision other)
    {
        Collided(other.gameObject);
    }
}
