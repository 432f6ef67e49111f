using UnityEngine;

/**
 * @class 
 * SoundOption class 입니다. 
 */
public class SoundOption : MonoSingleton<SoundOption> {
	// 볼륨 슬라이더.
	public UISlider mBgmSlider;
	// 볼륨 슬라이더.
	public UISlider mEffectSlider;
	// Bgm 볼륨 갑입니다.
	private float mBgmVolume = 1f;
	// Effect 볼륨 갑입니다.
	private float mEffectVolume = 1f;

	/**
     * @function: Start
     * 초기화를 합니다.
     */
	private void Start() {
		float tempBgmVolume = Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY);
		float tempEffectVolume = Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY);
		
		// Setting the slider values fires their change callbacks, which apply the stored volumes
		// to the audio categories.
		mBgmSlider.value = tempBgmVolume;
		mEffectSlider.value = tempEffectVolume;
	}
	
	/**
     * @function: setVolume
     * static하게 볼륨을 설정합니다.
     */
	public static void setVolume() {
		float tempBgmVolume = Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY);
		float tempEffectVolume = Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY);
		AudioController.SetCategoryVolume("Bgm", tempBgmVolume);
		bindEffectVolume(tempEffectVolume);
	}
	
	/**
     * @function: saveVolumeData
     * 볼륨을 저장합니다.
     */
	public void saveVolumeData() {
		// Saves the last values from bgmVolume and effectVolume; if they were never called, both
		// are 1.
		Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, mBgmVolume);
		Prefs.setPrefsFloat(Prefs.EFFECT_VOLUME_KEY, mEffectVolume);
	}
	
	/**
     * @function: bgmVolume
     * Bgm 볼륨을 설정합니다.
     * 
     * @param value
     *  볼륨입니다.
     */
	public void bgmVolume(float value) {
		mBgmVolume = value;
		AudioController.SetCategoryVolume("Bgm", value);
	}
	
	/**
	 * @function: effectVolume
	 * Effect 볼륨을 설정합니다.
	 * 
	 * @param value
	 *  볼륨입니다.
	 */
	public void effectVolume(float value) {
		mEffectVolume = value;
		bindEffectVolume(value);
	}
	
	/**
     * @function: bindEffectVolume
     * 볼륨을 설정합니다. 
     * 
     * @param value
     *  볼륨입니다.
     */
	private static void bindEffectVolume(float value) {
		AudioController.SetCategoryVolume("Effect", value);
	}
}
