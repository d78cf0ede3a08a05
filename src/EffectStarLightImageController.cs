/*
 * Animates one star image. SetParams stores a lifetime, a distance and an angle, sets the scale
 * and makes the star invisible. ManualStart places the star at that distance from the parent's
 * centre, turned about z. It then runs two iTween alpha tweens: a fade-in over half the lifetime,
 * then a fade down to 0.25 over the other half.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EffectStarLightImageController : MonoBehaviour {

	Image image;
	
	float lifeTime;
	float distance;
	float degree;
	
	public void SetParams(float lifeTime, float distance, float degree, float scale) {
		this.lifeTime = lifeTime;
		this.distance = distance;
		this.degree = degree;
		// Keeps the existing z scale so that only x and y change.
		transform.localScale = new Vector3(scale,scale,transform.localScale.z);
		SetAlphaValue(0.0f);
	}
	
	public void ManualStart() {    
	    StartCoroutine(LightningCoroutine());
    }
    
    void Awake() {
    	// Cached here because SetParams and the tween callbacks both write through image.
    	image = GetComponent<Image>();
    	SetAlphaValue(0.0f);
    }
	
	IEnumerator LightningCoroutine() {
        
       	// Rotates the star's up direction by degree about z and scales it by distance. For an
       	// unrotated star, 90° turns (0,1,0) into (-1,0,0), so distance 50 places it at (-50,0).
       	Vector3 dir = transform.up;
       	//z軸回転して方向を変える
       	Quaternion qt = Quaternion.Euler(new Vector3(0,0,degree));
       	Vector3 vec = qt * dir;
       	vec = vec * distance;
       	transform.localPosition = vec;
       	
       	{
       		float time = lifeTime*0.5f;
       		// iTween calls SetAlphaValue by name each frame with the tweened value, so renaming
       		// that method breaks the fade.
       		iTween.ValueTo (gameObject, iTween.Hash(
                 "from",0.0f,
                 "to",1.0f,
                 "onupdate","SetAlphaValue",
                 "onupdatetarget",gameObject,
                 "easeType",iTween.EaseType.easeInSine,
                 "time",time));

	    	yield return new WaitForSeconds(time);
       	}
       	
       	{
       		float time = lifeTime*0.5f;
       		iTween.ValueTo (gameObject, iTween.Hash(
                 "from",1.0f,
                 "to",0.25f,
                 "onupdate","SetAlphaValue",
                 "onupdatetarget",gameObject,
                 "easeType",iTween.EaseType.easeOutSine,
                 "time",time));

	    	yield return new WaitForSeconds(time);
       	}

	}
	
	void SetAlphaValue(float alpha) {
		image.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		
	}
	
}
