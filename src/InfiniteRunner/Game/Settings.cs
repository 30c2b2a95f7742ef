/*
 * Runs the settings panel. On each enable it loads the music toggle from DataManager and shows the
 * logout button only while CustomManager reports Facebook ready. Each handler plays a tap sound,
 * then logs out, closes the panel or saves the toggle.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
public class Settings : MonoBehaviour {
    public UIButton btnFacebookLogout;
    public UIButton btnClose;
	public UIToggle chkMusic;
    public static Settings me;
	void Awake () {
        me = this;
	}
	
    void OnEnable() {
        chkMusic.value = DataManager.GetMusic();
        btnFacebookLogout.gameObject.SetActive(CustomManager.isFacebookReady);
    }

    public void btnFacebookLogoutClicked() {
        AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
        CustomManager.FacebookLogout();
        // Re-reads the flag after logging out, so the button hides once the logout clears it.
        btnFacebookLogout.gameObject.SetActive(CustomManager.isFacebookReady);
    }

    public void btnCloseClicked() {
        AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
        CustomManager.me.pnlSettings.SetActive(false);
    }

    public void chkMusic_Clicked() {
        AudioManager.instance.PlaySoundEffect(SoundEffects.GUITapSoundEffect);
		DataManager.SetMusic(chkMusic.value);
    }
}
}
