/*
 * Posts a message and an image to Twitter through SPTwitter. Start initialises the plugin, and
 * OnEnable subscribes to its init, auth and post events. OnCompose is the entry point:
 * mIsPostingFlag blocks a second post until a result handler clears it. TwitterScreenShotSend
 * either posts, or marks a pending post and starts authentication. OnTwitterAuth then calls
 * OnCompose again with the saved message and image. The image is the given texture or a screen
 * capture, and OnTwitterPost reports the outcome through OnTwitterPostSuccess.
 */
using System;
using System.Collections;
using UnityEngine;
using TwitterKit.Unity;
using SA.Common.Pattern;

public class TwitterManager : MonoSingleton<TwitterManager> {

    /// <summary>
    /// OnTwitterPost invokes this with the post result; OnComposeSuccess invokes it with true.
    /// </summary>
    public Action<bool> OnTwitterPostSuccess;

    string mMessage = string.Empty;
    /// <summary>
    /// Set when auth or login succeeds; TwitterScreenShotSend posts only when it is true.
    /// </summary>
    bool mIsTwitterAuntifivated = false;
    /// <summary>
    /// True while a post waits for authentication to finish before it can be sent.
    /// </summary>
    bool mIsPosting = false;
    /// <summary>
    /// True from OnCompose until an init, auth, login, compose or post handler clears it; extra
    /// OnCompose calls return early meanwhile.
    /// </summary>
    bool mIsPostingFlag = false;
    Texture2D mIllustTex = null;

    TwitterSession mSession = null;

    void Awake () {
    }
	
    void OnEnable() {
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnTwitterInitedAction      += OnTwitterInit;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthCompleteAction       += OnTwitterAuth;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostingCompleteAction    += OnTwitterPost;
    }

    void OnDisable() {    	
        // Skips unsubscribing if the plugin singleton is already gone.
        if (System.Object.Equals(SA.Common.Pattern.Singleton<SPTwitter>.Instance, null)) { return; }
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnTwitterInitedAction      -= OnTwitterInit;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnAuthCompleteAction       -= OnTwitterAuth;
        SA.Common.Pattern.Singleton<SPTwitter>.Instance.OnPostingCompleteAction    -= OnTwitterPost;
    }
    
    void OnTwitterInit(TWResult obj) {
        mIsPostingFlag = false;
        if (obj.IsSucceeded) {
        	Debug.Log("Twitter Init");
        } else {
        	Debug.Log("Twitter Init Fail");
        }
    }

	// Use this for initialization
	void Start () {
		SA.Common.Pattern.Singleton<SPTwitter>.Instance.Init();
    }
    
    void OnLoginSuccess (TwitterSession _session) {
        mSession = _session;
        mIsPostingFlag = false;
        Debug.Log(mSession.id);
        mIsTwitterAuntifivated = true;
        
        if (mIsPosting) {
            mIsPosting = false;
            OnCompose(mMessage, mIllustTex);
        }
    }

    void OnLoginFail (ApiError _error) {
        mIsPostingFlag = false;
        Debug.Log("Twitter Login Fail : " + _error);
    }

    //트윗하기 버튼 눌렀을때
    public void OnCompose(string _text, Texture2D _img) {
        if (mIsPostingFlag) { return; }
        mIsPostingFlag = true;
        string txt = string.Empty;
        // Empty text falls back to the last stored message; otherwise the text is kept for a retry
        // after authentication.
        if (string.IsNullOrEmpty(_text)) {
            txt = mMessage;
        } else {
            txt = _text;
            mMessage = _text;
        }
        mIllustTex = _img;
        StartCoroutine(TwitterScreenShotSend(txt, _img));
    }

    void OnComposeSuccess(string _detail) {
        mIsPostingFlag = false;
        Debug.Log(_detail);
        if (OnTwitterPostSuccess != null) {
            OnTwitterPostSuccess(true);
        }
    }

    void OnComposeFail(ApiError _error) {
        Debug.Log("에러코드 : " + _error.code + " 트위터 공유 에러 : " + _error.message);
        mIsPostingFlag = false;
    }

    void OnComposeCancle() {
        Debug.Log("공유 취소");
        mIsPostingFlag = false;
    }





    void OnTwitterAuth(TWResult res) {
        UnityEngine.Debug.Log("OnTwitterAuth : " + res.IsSucceeded);
        // Cleared before the retry below, because OnCompose would otherwise return at its guard
        // and drop the pending post.
        mIsPostingFlag = false;
        

        if (res.IsSucceeded) {
            mIsTwitterAuntifivated = true;
            if (mIsPosting) {
                mIsPosting = false;
                OnCompose(mMessage, mIllustTex);
            }
        }
    }

    /// <summary> Handle twitter post event </summary>
    void OnTwitterPost(TWResult res) {
        Debug.Log("OnTwitterPost : " + res.IsSucceeded);
        bool result = false;
        if (res.IsSucceeded) {
            result = true;
        }
        // The callback is optional; the posting flag is cleared whether or not one is set.
        if (!System.Object.Equals(OnTwitterPostSuccess, null)) {
            OnTwitterPostSuccess(result);
        }
        mIsPostingFlag = false;
    }






    //트위터로 이미지 전송
    IEnumerator TwitterScreenShotSend(string _message, Texture2D _tex) {

        UnityEngine.Debug.Log("IsTwitterAuntifivated : " + mIsTwitterAuntifivated);
        // The coroutine ends here without posting; OnTwitterAuth re-enters OnCompose once
        // authentication succeeds.
        if (!mIsTwitterAuntifivated) {
            mIsPosting = true;
            SA.Common.Pattern.Singleton<SPTwitter>.Instance.AuthenticateUser();
            yield break;
        }

        // ReadPixels reads the current render target, so waiting for end of frame captures the
        // fully drawn screen.
        yield return new WaitForEndOfFrame();
        if (System.Object.Equals(_tex, null)) {
            int width = Screen.width;             // 현재 스크린 가로 사이즈
            int height = Screen.height;           // 현재 스크린 세로 사이즈

            // Leaves out a band 8% of screen height: at 1080×1920, topSize is 153 and the capture
            // is 1080×1767.
            int topSize = (int)(height * 0.08f);
            Texture2D texture = new Texture2D(width, height - topSize, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, topSize, width, (height - topSize)), 0, 0);    // 텍스쳐 저장
            texture.Apply();
            SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(_message, texture);
            // The capture is destroyed as soon as Post returns.
            Destroy(texture);
        } else {
            SA.Common.Pattern.Singleton<SPTwitter>.Instance.Post(_message, _tex);
        }
        // Reached only on the authenticated path; the stored image is needed only to resume a post
        // after authentication.
        mIllustTex = null;
    }
}
