/*
 * Spawns a burst of stars that fly outward, spin and fade. ManualInitAndStart must be called after
 * instantiation, because nothing starts on its own. StarsCoroutine creates starNum star images in
 * a single frame. It gives each star a nested Star component with its own randomized lifetime,
 * distance and angle. Each star tweens outward from its spawn point, turns and fades to alpha
 * 0.25, then destroys itself. The controller destroys the whole burst object lifeTime + 2 s after
 * spawning.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectStarsController : MonoBehaviour
{
	public 	GameObject starImagePrefab;

	int starNum;
	float radius;
	float lifeTime;
	
	
	public void ManualInitAndStart (int starNum, float radius, float lifeTime)
	{
		this.starNum = starNum;
		this.radius = radius;
		this.lifeTime = lifeTime;
		
		StartCoroutine(StarsCoroutine());
	}
	
	
	IEnumerator StarsCoroutine ()
	{
		for (int i = 0; i < starNum; ++i)
		{
			GameObject go = Instantiate(starImagePrefab);
			go.transform.SetParent(gameObject.transform, false);
			Star star = go.AddComponent<Star>();
			
			// Each lifetime is 80–100% of lifeTime. With lifeTime 1 and Random.value 0.5, it is
			// 0.8 + 0.1 = 0.9 s.
			float time = lifeTime * 0.8f + lifeTime * 0.2f * Random.value;
			// Each distance is 70–100% of radius. With radius 450, it ranges from 315 to 450.
			float distance = radius * 0.7f + radius * 0.3f * Random.value;
			float degree = 360f * Random.value;
			
			star.ManualInitAndStart(time, distance, degree);
		}
		
		// Each star lasts at most lifeTime, so the extra 2 s leaves every star finished before the
		// burst object and its children are destroyed.
		yield return new WaitForSeconds(lifeTime + 2f);
	
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Added at runtime to each spawned star. Its fade needs an Image component on the same object.
	/// </summary>
	class Star : MonoBehaviour
	{
		Image image;
		float lifeTime;
		float distance;
		float degree;
		
		
		public void ManualInitAndStart (float lifeTime, float distance, float degree)
		{
			image = GetComponent<Image>();
			
			this.lifeTime = lifeTime;
			this.distance = distance;
			this.degree = degree;
		
			StartCoroutine(StarCoroutine());
		}
		
		
		IEnumerator StarCoroutine ()
		{
			Vector3[] paths = new Vector3[3];
			Vector3 pos = transform.position;
			paths[0] = new Vector3(0,0,pos.z);

			Vector3 dir = transform.up;
			// The object's up vector is rotated by degree about z and scaled by distance. With up
			// (0,1,0), degree 90 and distance 450, the target is (-450, 0, 0).
			Quaternion qt = Quaternion.Euler(new Vector3(0, 0, degree));
			Vector3 vec = qt*dir;
			vec *= distance;

			iTween.MoveTo(gameObject, iTween.Hash(
				"position", vec,
				"isLocal", true,
				"time", lifeTime
			));
			
			// iTween's RotateBy counts whole turns, so each star spins two turns over its life,
			// clockwise or counter-clockwise by a coin flip.
			float random = Random.Range(-1f, 1f);
			float rotateZ = 2f;
			if (random < 0f)
			{
				rotateZ *= -1f;
			}
			iTween.RotateBy(gameObject, iTween.Hash(
				"z", rotateZ,
				"easeType", iTween.EaseType.easeOutSine,
				"time", lifeTime
			));

			// SetAlphaValue is called by name on this object each update, fading the star from 1
			// to 0.25 over its lifetime.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1f,
				"to", 0.25f,
				"onupdate", "SetAlphaValue",
				"onupdatetarget", gameObject,
				"easeType", iTween.EaseType.easeOutSine,
				"time", lifeTime
			));
			
			yield return new WaitForSeconds(lifeTime);
			
			Destroy(gameObject);
		}
		
		void SetAlphaValue (float alpha)
		{
			image.color = new Color(1f, 1f, 1f, alpha);
		}
	}
}
