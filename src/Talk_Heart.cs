/*
 * Receives tween completion callbacks for the talk scene. Heart tweens are rewound or hidden. The
 * black fade before the bonus script ends by restarting Talk_Event.StartLoad. The illustration
 * fade either hides the chat or restores it and resumes the script.
 */
using UnityEngine;

public class Talk_Heart : MonoBehaviour {
    public Talk_Event talkEvent;
    public GameObject heart;
    public GameObject talkBase;
    public GameObject talkBtnGroup;
    public GameObject illustTitleBtn;

    public bool BG_ani = true;

    public void resetTweenPosition() {
        heart.GetComponent<TweenPosition> ().ResetToBeginning ();
    }

    public void resetTweenAlpha() {
        heart.GetComponent<TweenAlpha> ().ResetToBeginning ();
    }

    public void heartTweenEnd() {
        heart.SetActive(false);
    }

    public void animationEnd(GameObject _gameObject) {
        if("black".Equals(_gameObject.name)) {
            // Talk_Event sets BG_ani before the fade-in, so the first call starts another tween
            // and the next call hides the background and resumes the chat.
            if(BG_ani) {
                BG_ani = false;
                TweenAlpha tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(_gameObject, 0.1f, 1f, 1, 0);
            }
            else {
                _gameObject.SetActive (false);

                StartCoroutine (talkEvent.StartLoad ());
            }
        }
        else if("self_illust".Equals(_gameObject.name)) {
            // illust_ani true means the opening fade ended, so the chat is hidden and the title
            // buttons shown; otherwise the closing fade ended.
            if(Talk_Event.illust_ani) {
                Talk_Event.illust_ani = false;

                talkBase.SetActive (false);
                talkBtnGroup.SetActive (false);
                illustTitleBtn.SetActive (true);
            }
            else {
                talkBase.SetActive (true);
                talkBtnGroup.SetActive (true);
                illustTitleBtn.SetActive (false);

                StartCoroutine (talkEvent.StartLoad ());
            }
        }
    }
}
