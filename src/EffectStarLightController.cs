/*
 * Spawns star images around its own object and replays them with fresh random settings.
 * ManualInitAndStart creates the stars and starts a coroutine. On each pass the coroutine gives
 * every star new timing, distance, angle and scale, starts them all, then waits a random time.
 * With loop false it runs one pass, waits for the fade-out, then destroys the effect object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectStarLightController : MonoBehaviour {

	public GameObject starLightImagePrefab;
	
	List<EffectStarLightImageController> stars = new List<EffectStarLightImageController>();
	
	int starNum;
	float radius;
	float lifeTime;
	bool loop;
	
	/// <summary>
	/// Call once after the prefab is set; each call adds another set of stars and another
	/// coroutine.
	/// </summary>
	public void ManualInitAndStart(int starNum, float radius, float lifeTime, bool loop = true) {
		this.starNum = starNum;
		this.radius = radius;
		this.lifeTime = lifeTime;
		this.loop = loop;
		
		for(int i = 0; i < starNum; i++){
			GameObject obj = GameObject.Instantiate(starLightImagePrefab);
			obj.transform.SetParent(gameObject.transform, false);
			
			EffectStarLightImageController e = obj.AddComponent<EffectStarLightImageController>();
			stars.Add (e);
		}
		
		StartCoroutine(ManualUpdateCoroutine());
		
	}
	
	void SetStarsParams(){
		foreach (EffectStarLightImageController star in stars) {
	
			// Lifetime is 60–100% of lifeTime and distance is 80–100% of radius; with radius 56,
			// that gives 44.8 to 56.
			double time = lifeTime*0.6f + lifeTime*0.4*Random.value;
			double dist = radius*0.8f + radius*0.2*Random.value;
			float degree = Random.value*360;
			double scl = 0.6f + 0.5f*Random.value;
			
			star.SetParams((float)time, (float)dist, degree, (float)scl);
		}
		
	}
	
	IEnumerator ManualUpdateCoroutine() {
        while (true) {
        	SetStarsParams();
			foreach (EffectStarLightImageController star in stars) {
				star.ManualStart();
			}

			// The wait is 70–130% of lifeTime, so 0.35–0.65 s for 0.5.
			double waitTime = lifeTime*0.7f + lifeTime*0.6f*Random.value;
			yield return new WaitForSeconds((float)waitTime);
			
       		if(!loop) {
       			//イメージが消え終わるまでまつ。
       			yield return new WaitForSeconds(1.5f);
				Destroy(gameObject);
				break;
			}
			
        }
    }

}
