/*
 * Fades a full-screen menu texture in or out over 0.25 seconds. The static Show and Hide act on
 * the instance stored in Awake and do nothing without one. iTween calls OnUpdating each step with
 * the alpha, and Hide's completion calls OnHidden to deactivate the texture.
 */
using UnityEngine;

public class MenuBackground : MonoBehaviour {
	public static MenuBackground me;
	public UITexture texture;

	// Use this for initialization
	void Awake () {
		me = this;
	}
	
	public static void Show () {
		if(me==null) return;
		// Show only starts a fade when the texture is inactive, so repeated calls do not restart
		// it.
		if(!me.texture.gameObject.activeSelf) {
			me.texture.alpha = 0;
			me.texture.gameObject.SetActive(true);
			iTween.ValueTo(me.gameObject, iTween.Hash("from", 0, "to", 1, "duration", 0.25f,
                                        "onupdate", "OnUpdating", "oncomplete", "OnVisible"));
		}
	}

	public static void Hide () {
		if(me==null) return;
		if(me.texture.gameObject.activeSelf) {
			me.texture.alpha = 1.0f;
			iTween.ValueTo(me.gameObject, iTween.Hash("from", 1, "to", 0, "duration", 0.25f,
			                                          "onupdate", "OnUpdating", "oncomplete", "OnHidden"));
		}
	}

	public void OnHidden () {
		me.texture.gameObject.SetActive(false);
	}

	public void OnUpdating(float value) {
		this.texture.alpha = value;
	}
}
