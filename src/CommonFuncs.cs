/*
 * Static helpers shared across scenes: logging that also writes to the CommonScene debug text,
 * child cleanup, number formatting, sprite lookup by name, rigidbody reset and respawn, turning on
 * one axis, dropping an object onto the ground with a sphere cast, and solving a line for x.
 */
using UnityEngine;

/// <summary>
/// 色んなとこで使いそうな便利関数
/// </summary>
public class CommonFuncs : MonoBehaviour
{
    // 汎用ログ　CommonSceneのCanvasに表示される
    public static void Log(string str)
    {
        Debug.Log(str);
        SingletonMonoBehaviour<CommonSceneManager>.Instance.AddLog(str);
    }
    public static void LogClear()
    {
        SingletonMonoBehaviour<CommonSceneManager>.Instance.ClearLog();
    }
    public static void DestroyAllChilds(GameObject parent)
    {
        // Destroy is deferred to the end of the frame, so the children stay in the hierarchy, and
        // the enumeration keeps working, until the frame ends.
        foreach(Transform child in parent.transform)
        {
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// カンマ付き数値文字列を小数点以下任意の桁で返します
    /// </summary>
    /// <param name="value">数値</param>
    /// <param name="digit">小数点以下どれくらい表示するか</param>
    public static string FloatToString(float value, int digit)
    {
        string prt = string.Empty;
        switch (digit)
        {
            case 1:
                prt = value.ToString("#,0.#");                //小数点以下は埋め合わせを行いません。
                break;
            case 2:
                prt = value.ToString("#,0.##");
                break;
            case 3:
                prt = value.ToString("#,0.###");
                break;
            case 4:
                prt = value.ToString("#,0.####");
                break;
        }
        // A digit outside 1 to 4 returns an empty string. For example, 12345.67 with digit 1 gives
        // 12,345.7 with the current culture's separators, and trailing zeros are dropped.
        return prt;
    }
    /// <summary>
    /// スプライト配列から名前で一個スプライトを返します
    /// </summary>
    /// <param name="sprites">スプライト配列</param>
    /// <param name="name">スプライトの名前</param>
    public static Sprite LoadSpriteFromArray(Sprite[] sprites, string name)
    {
        return System.Array.Find(sprites, (sprite) => sprite.name.Equals(name));
    }
    public static void ResetRigidbody(GameObject obj)
    {
        var rb = obj.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }
    public static void Respawn(GameObject obj, Vector3 pos, Vector3 angle)
    {
        ResetRigidbody(obj);
        obj.transform.position = pos;
        obj.transform.rotation = Quaternion.Euler(angle);
    }
    /// <summary>
    /// 指定の座標のX方向を向く。向きが斜めになるのを防ぐ
    /// 頼むからRigidbodyとかつけたもの使わないで
    /// </summary>
    public static void LookAtXOnly(GameObject obj, Vector3 targetPos)
    {
        var v = Quaternion.LookRotation(targetPos - obj.transform.position).eulerAngles;
        // Only the x angle (pitch) is kept, so the object tilts up or down toward the target
        // without turning sideways.
        v.y *= 0;
        v.z = 0;
        obj.transform.rotation = Quaternion.Euler(v);
    }
    /// <summary>
    /// 指定の座標のY方向を向く。向きが斜めになるのを防ぐ
    /// 頼むからRigidbodyとかつけたもの使わないで
    /// </summary>
    public static void LookAtYOnly(GameObject obj, Vector3 targetPos)
    {
        var v = Quaternion.LookRotation(targetPos - obj.transform.position).eulerAngles;
        v.x = 0;
        v.z = 0;
        obj.transform.rotation = Quaternion.Euler(v);
    }
    /// <summary>
    /// Rayを使って下に落とす　エラーが出たらfalseを返す
    /// </summary>
    /// <param name="obj"></param>
    public static bool FitGround(GameObject obj, bool useAssert = true)
    {
        Vector3 pos = obj.transform.position;
        // Starting 100 units up lets the 200-unit cast find ground lying anywhere from 100 above
        // to 100 below the object.
        pos.y += 100;
        obj.transform.position = pos;

        RaycastHit hit;
        float sphereRadius = 0.01f;
        float maxDistance = 200;
        Vector3 rayDir = Vector3.down;
        float hitDistance = 0;
        if (Physics.SphereCast(pos, sphereRadius, rayDir, out hit, maxDistance) == true)
        {
            hitDistance = hit.distance;
        }
        else
        {
            if (useAssert)
                Debug.Log("Error Fit Ground 接地に失敗したオブジェクトあります。おそらく床がなかった");

            // On a miss the object goes back where it was.
            pos.y -= 100;
            obj.transform.position = pos;
            return false;
        }

        Vector3 pos2 = pos;
        pos2.y -= hitDistance;
        // Worked case: an object at y 2 is lifted to 102 over ground at 0. The sphere touches
        // after about 101.99, and subtracting the 0.01 radius puts the object at 0.
        pos2.y -= sphereRadius;  // SphereCheck特有の下がりすぎる問題を回避
        obj.transform.position = pos2;


        return true;
    }
    /// <summary>
    /// 2点から一次関数をつくり、そこにyを代入した時のxを返す
    /// </summary>
    public static float GetXFromTwoPointAndY(Vector2 pos1, Vector2 pos2, float y)
    {
        // Solves the line through both points for x. With (0,0) and (2,4), y 2 gives (2*2 - 0 + 0)
        // / 4 = 1. The two points must have different y values, because their difference is the
        // divisor.
        float x = ((pos2.x - pos1.x) * y - pos1.y * (pos2.x - pos1.x) + pos1.x * (pos2.y - pos1.y)) / (pos2.y - pos1.y);

        return x;
    }
}
