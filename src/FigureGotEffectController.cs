/*
 * Plays the reward shown when a figure is got. ManualInitAndStart fixes the camera on the front
 * object, places a rotating light near the ball and shows the UI effect. It then loads the figure
 * prefab from Resources and spawns it near the ball, where it rises and spins for 1.8 s. When the
 * rise completes, iTween calls EndEffect, which the caller polls through IsEndEffect. The caller
 * then calls DestroyCurrent and either ContinueNextEffect for another figure or Finish. The light
 * keeps rotating across figures until Finish stops it.
 */
using System.Collections;
using UnityEngine;

public class FigureGotEffectController : StatableMonoBehaviour
{
	/// <summary>
	/// Plain int constants, because the base class's State is an int.
	/// </summary>
	private class States
	{
		public const int Ready = 0;
		public const int Effect = 1;
		public const int EndEffect = 2;
		public const int Finish = 3;
	}

	const float ActionDuration = 1.8f;
	readonly float figureAngleX;
	/// <summary>
	/// World-space offsets from the ball: the figure sits 1 unit along z, and the light sits 1 up
	/// and 14 along z.
	/// </summary>
	readonly Vector3 figureDiffFromBallPos = new Vector3(0, 0, 1);
	readonly float figureFloatHeight = 0.625f;
	readonly Vector3 lightDiffFromBallPos = new Vector3(0, 1f, 14f);
	
	GameObject	effectGetLightImage;
	GameObject	figureParent;
	Coroutine	rotateLightCoroutine;
	
	
	void Awake ()
	{
		// The light child is found once and reused for every figure. It is shown in
		// ManualInitAndStart and hidden again in Finish.
		effectGetLightImage = transform.FindChild("effect_get_light").gameObject;
		
		State = States.Ready;
	}
	void Update ()
	{
		switch (State)
		{
		case States.Ready:
			break;
			
		case States.Effect:
			UpdateEffectState();
			break;
			
		case States.EndEffect:
			break;
			
		case States.Finish:
			break;
		}
	}
	
	
	public void ManualInitAndStart (Consts.FigureTypes type)
	{
		GameSound.SeGet();
		
		// get目標をカメラ固定
		GameController.Instance.cameraManager.InitAndStartFrontObjCamera();

		// ライトをボール位置に移動・回転開始
		Vector3 pos = GameController.Instance.ballManager.transform.position;
		pos += lightDiffFromBallPos;
		effectGetLightImage.transform.position = pos;
		effectGetLightImage.SetActive(true);
		// The handle is kept so Finish can stop the spin. ContinueNextEffect leaves it running.
		rotateLightCoroutine = StartCoroutine(RotateEffectGetLight());
		
		// 初回処理を実行
		ShowEffectImage();
		ShowFigure(type);

		State = States.Effect;
	}
	
	public bool IsEndEffect ()
	{
		return State == States.EndEffect;
	}
	
	public void DestroyCurrent ()
	{
		// Only the most recent figure is destroyed, because ShowFigure replaces figureParent on
		// every call.
		Destroy(figureParent);
	}
	
	public void ContinueNextEffect (Consts.FigureTypes type)
	{
		ShowEffectImage();
		ShowFigure(type);

		State = States.Effect;
	}
	
	public void Finish ()
	{
		// get目標を解除
		GameController.Instance.cameraManager.FinishFrontObjCamera();
		// ライトの回転終了
		if (rotateLightCoroutine != null)
		{
			StopCoroutine(rotateLightCoroutine);
			rotateLightCoroutine = null;
		}
		effectGetLightImage.SetActive(false);
		
		State = States.Finish;
		// Disabling the component stops Update from running.
		enabled = false;
	}
	
	
	void UpdateEffectState ()
	{
	}
	
	void ShowEffectImage ()
	{
		GameController.Instance.uiManager.EffectGet();
	}
	
	void ShowFigure (Consts.FigureTypes type)
	{
		// Each figure gets a fresh parent that carries the rise and the spin, while the prefab
		// instance keeps its own rotation underneath.
		figureParent = new GameObject();
		figureParent.transform.SetParent(transform, false);
		
		// 10は宝箱のレイヤー
		figureParent.layer = (int)Consts.Layer.FrontObj;
		
		// The prefab is loaded by name from a Figures folder under Resources.
		string effectPath = "Figures/" + Consts.FigurePrefabName(type);
		GameObject effectPrefab = (GameObject)Resources.Load(effectPath);
		GameObject effectGo = Instantiate(effectPrefab);
		effectGo.layer = (int)Consts.Layer.FrontObj;
		effectGo.transform.SetParent(figureParent.transform, false);
		
		// ボールの位置から少し上げて画面下方向に配置
		Vector3 pos = GameController.Instance.ballManager.transform.position;
		pos += figureDiffFromBallPos;
		figureParent.transform.position = pos;
		
		Vector3 angle = effectGo.transform.rotation.eulerAngles;
		angle.x += figureAngleX;
		effectGo.transform.rotation = Quaternion.Euler(angle);
		
		GettingAction();
	}
	
	void GettingAction ()
	{
		//  上に移動
		Vector3 pos = figureParent.transform.position;
		pos.y += figureFloatHeight;
		// When the 1.8 s rise completes, EndEffect is called by name on this object. That state
		// change is what IsEndEffect reports to the caller.
		iTween.MoveTo(figureParent, iTween.Hash(
			"position", pos,
			"time", ActionDuration,
			"oncomplete", "EndEffect",
			"oncompletetarget", gameObject
		));
		
		// 回転
		iTween.RotateBy(figureParent, iTween.Hash(
			"y", 1.6,
			"time", ActionDuration
		));
	}
	
	void EndEffect ()
	{
		State = States.EndEffect;
	}
	
	IEnumerator RotateEffectGetLight ()
	{
		while (true)
		{
			Vector3 angle = effectGetLightImage.transform.rotation.eulerAngles;
			// The light turns 0.25 degrees per frame, so its speed depends on frame rate: at 60
			// frames per second it turns 15 degrees a second.
			angle.z += 0.25f;
			effectGetLightImage.transform.rotation = Quaternion.Euler(angle);
			
			yield return null;
		}
	}
}
