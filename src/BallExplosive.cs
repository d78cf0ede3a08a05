/*
 * Gives a ball a three-second fuse, shown as a red countdown label above it. When time runs out,
 * it plays a sound, spawns effect and collider prefabs at the ball, tells GameController, and
 * deactivates the ball. Reset followed by StartCountDown restarts the fuse, and Awake needs
 * GameController.Instance to be set already.
 */
using UnityEngine;

public class BallExplosive : MonoBehaviour {
    static readonly float LimitTime = 3f;

    public GameObject effectPrefab;
    public GameObject explodeColliderPrefab;

    Vector3 effectRotation;
    float time;
    bool started;
    bool exploded;

    GameController gameController;
    UnityEngine.UI.Text text;
    TargetNameText targetNameText;
    
    public void StartCountDown() {
        text.gameObject.SetActive(true);
        started = true;
    }

    public void Reset() {
        gameObject.SetActive(true);
        time = 0f;
        started = false;
        exploded = false;
        ResetText();
    }

    void Awake() {
        effectRotation = new Vector3(-90f, 0f, 0f);

        gameController = GameController.Instance;

        GameObject nameTextObject = gameController.uiManager.CreateNameText(transform);
        targetNameText = nameTextObject.GetComponent<TargetNameText>();
        targetNameText.target = transform;
        targetNameText.Height = 0.2f;
        text = targetNameText.GetComponent<UnityEngine.UI.Text>();
        ResetText();
    }

    /// <summary>
    /// The label holds the full time while it stays hidden until StartCountDown.
    /// </summary>
    void ResetText() {
        text.fontSize = 50;
        text.text = "" + LimitTime;
        text.color = Color.red;
        text.gameObject.SetActive(false);
    }

    void OnDestroy() {
        if (text) {
            Destroy(text.gameObject);
        }
    }

    /// <summary>
    /// Time only advances between StartCountDown and Explode; deactivating the object in Explode
    /// also stops Update.
    /// </summary>
    void Update() {
        if (!started) {
            return;
        }
        if (exploded) {
            return;
        }
        time += Time.deltaTime;
        UpdateText();
        // The check is strictly greater, so the explosion happens on the first frame after three
        // seconds.
        if (time > LimitTime) {
            Explode();
        }
    }

    void UpdateText() {
        float timeLeft = LimitTime - time;
        if (timeLeft < 0f) {
            timeLeft = 0f;
        }
        // Remaining time is clamped at zero and shown with two decimals, so 1.234 seconds left
        // reads "1.23".
        text.text = timeLeft.ToString("N2");
    }

    void Explode() {
        GameSound.SeBomb();
        exploded = true;
        // Both prefabs share the ball's position and the -90° x rotation set in Awake.
        Instantiate(effectPrefab, transform.position, Quaternion.Euler(effectRotation));
        Instantiate(explodeColliderPrefab, transform.position, Quaternion.Euler(effectRotation));
        gameObject.GetComponent<BallController>().HideNameText();
        gameController.BallExploded();
        // The ball is deactivated, not destroyed; Reset reactivates it, so the label is only hidden
        // here and goes with the ball in OnDestroy.
        gameObject.SetActive(false);
        text.gameObject.SetActive(false);
    }
}
