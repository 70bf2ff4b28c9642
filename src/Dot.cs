/*
 * Eases the dot's scale toward desiredAnimationScale on each physics step and sets its material
 * alpha. With fadeSwitch on, alpha falls from 1 to 0 over FADE_TIME after StartFade, and then the
 * object is destroyed. With fadeSwitch off, alpha stays 0 until StartFade, then rises over one
 * second.
 */
using UnityEngine;

public class Dot : MonoBehaviour
{
	const float FADE_TIME = 0.06f;

	public float animationScale = 1f;
	public float desiredAnimationScale = 1f;

	/// <summary>
	/// -1 means StartFade has not been called yet.
	/// </summary>
	private float startFadeTime = -1f;
	public bool fadeSwitch = true;

	public Color color
	{
		get
		{
			return this.gameObject.GetComponent<Renderer>().material.GetColor("_Color");
		}

		set
		{
			this.gameObject.GetComponent<Renderer>().material.SetColor("_Color", value);
		}
	}

  void Start()
  {

  }

  public void StartFade()
  {
    startFadeTime = Time.timeSinceLevelLoad;
  }

  void FixedUpdate()
  {
    transform.localScale = Vector3.one * animationScale;
    animationScale = Mathf.Lerp(animationScale, desiredAnimationScale, 10f * Time.fixedDeltaTime);

		if (fadeSwitch)
		{
			float a = 1f;
			if (startFadeTime != -1f)
	    {
	      // fadeout
	      a = 1f - Mathf.Clamp01((Time.timeSinceLevelLoad - startFadeTime) / FADE_TIME);
	    }
	    if (a == 0f) {
	      Destroy(this.gameObject);
	    }
	    Color c = color;
	    c.a = a;
	    color = c;
		}
		else if (!fadeSwitch)
		{
			float a = 0f;
			if (startFadeTime != -1f)
			{
				a = Mathf.Clamp01((Time.timeSinceLevelLoad - startFadeTime));
			}

			Color c = color;
			c.a = a;
			color = c;
		}
  }
}
