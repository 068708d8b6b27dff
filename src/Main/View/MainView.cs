/*
 * Drives the main menu screen. Once its prefab is loaded, it wires click handlers on the start and
 * recommend buttons, starts the background music and launches two coroutines on Client.Instance.
 * MainLoop runs every frame while the view's transform exists. It sweeps the logo and background
 * icon in opposite directions and pulses the buttons' scale. DownLoadText fetches a JSON list, and
 * when a matching entry is found it shows the recommend button and turns on its pulse through
 * shared flags. Clicking start stops the start pulse, grows the button to a target scale, then
 * starts a shrink coroutine and asks the scene controller to switch to the map view.
 */
using UnityEngine;
using Game.Core;
using Game.Main.Model;
using Game.XH;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;
using UnityEngine.EventSystems;
using System.Collections;
using Game.Main.Controller;
using Game.Manager;

namespace Game.Main.View
{
    public class MainView : BaseView
    {
        /// <summary>
        /// Logo local x sweeps between these bounds, while the background icon sweeps the wider
        /// range below in the opposite direction, so the two drift against each other.
        /// </summary>
        const float MIN_LOGO_X = -20F;
        const float MAX_LOGO_X = 20F;
        const float MIN_BG_ICON_X = -30F;
        const float MAX_BG_ICON_X = 30F;
        /// <summary>
        /// The start button pulses between MIN and MAX. The recommend button reuses MAX as its
        /// peak, and TARGET is the size the start button grows to after a click.
        /// </summary>
        const float BTN_START_MIN_VAL = 0.9F;
        const float BTN_START_MAX_VAL = 1.1F;
        const float BTN_START_TARGET_VAL = 1.3F;

        SceneController clr;
        Transform mask;
        Transform logo;
        Transform bgIcon;
        GameObject btnStart;
        Transform btnRecommend;
        Image recomendImage;

        /// <summary>
        /// Starting at 0.5 puts the first sweep halfway. With isLogoMoveLeft false, Lerp(20, -20,
        /// 0.5) = 0, so the logo begins centred; startAnimTimer likewise gives Lerp(0.9, 1.1, 0.5)
        /// = 1.0 for the start button.
        /// </summary>
        float logoAnimTimer = 0.5F;
        float startAnimTimer = 0.5F;
        float btnRecomendAnimTimer = 0F;
        bool isLogoMoveLeft;
        bool isStartAnimZoomOut;
        /// <summary>
        /// OnBtnStartDown clears this so MainLoop stops writing the start button's scale while the
        /// zoom coroutines control it.
        /// </summary>
        bool isStartAnimPlaying = true;
        /// <summary>
        /// Only DownLoadText sets this, once the remote image is applied; until then MainLoop
        /// leaves the recommend button alone.
        /// </summary>
        bool isBtnRecommendShow = false;
        bool isBtnRecommendAppear;
        /// <summary>
        /// Filled from the matched JSON entry, and opened by the recommend click.
        /// </summary>
        string recommendUrl;

        public MainView(SceneController clr) : base("prefabs/ui/scene/mainview", UIManager.Instance.uiLayer)
        {
            viewName = "MainView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            mask = GetChild("Mask");
            logo = GetChild("Logo");
            bgIcon = GetChild("BGIcon");
            btnStart = GetChild("BtnStart").gameObject;
            UIEventSystem.Get(btnStart).AddEventListener(EventTriggerType.PointerClick, OnBtnStartDown);
            btnRecommend = GetChild("BtnRecommend");
            UIEventSystem.Get(btnRecommend.gameObject).AddEventListener(EventTriggerType.PointerClick, OnBtnRecommendClick);
            // Both coroutines run on Client.Instance rather than on this view, so each one checks
            // this.transform itself to stop after the view is gone.
            Client.Instance.StartCoroutine(MainLoop());
            Client.Instance.StartCoroutine(DownLoadText());
            AudioManager.Instance.PlayMusic("music_main_view");
        }

        IEnumerator DownLoadText()
        {
            WWW www = new WWW("https://www.studio.example/links/main_google_play.txt");
            yield return www;

            // The transform check matters because the view may have been closed while the request
            // was pending.
            if (www.isDone && www.error == null && this.transform != null)
            {
                // Expects a top-level array. Only the first entry whose name matches is used, and
                // both its image and url must be non-empty to continue.
                JSONArray jsonArr = JSONNode.Parse(www.text).AsArray;
                string imageUrl = string.Empty;
                recommendUrl = string.Empty;
                for (int i = 0; i < jsonArr.Count; i ++) {
                    string name = (string)jsonArr[i]["name"];
                    if (name.Equals("hospital")) {
                        imageUrl = (string)jsonArr[i]["image"];
                        recommendUrl = (string)jsonArr[i]["url"];
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(imageUrl) && !string.IsNullOrEmpty(recommendUrl)) {
                    WWW imageLoader = new WWW(imageUrl);
                    yield return imageLoader;
                    // Checks the transform again after the second yield, since the view could be
                    // destroyed while the image loads.
                    if (imageLoader.isDone && imageLoader.error == null && this.transform != null)
                    {
                        Texture2D tex = imageLoader.texture;
                        recomendImage = btnRecommend.GetComponent<Image>();
                        // The sprite covers the whole texture, with its pivot at the bottom-left
                        // corner.
                        recomendImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                        recomendImage.gameObject.SetActive(true);
                        isBtnRecommendShow = true;
                        // Resetting the timer and direction makes the pulse start at scale 1.1 and
                        // shrink toward 1.
                        btnRecomendAnimTimer = 0f;
                        isBtnRecommendAppear = false;
                    }
                    imageLoader.Dispose();
                }
            }
            www.Dispose();
        }

        void OnBtnRecommendClick(BaseEventData evt)
        {
            Application.OpenURL(recommendUrl);
        }

        IEnumerator MainLoop()
        {
            while (this.transform != null)
            {
                // Dividing by 3 makes each sweep take about three seconds. Mathf.Lerp clamps t, so
                // a timer just past 1 still gives the end value before the direction flips.
                logoAnimTimer += Time.deltaTime / 3;
                if (isLogoMoveLeft)
                {
                    XHTransform.SetLocalX(logo, Mathf.Lerp(MIN_LOGO_X, MAX_LOGO_X, logoAnimTimer));
                    XHTransform.SetLocalX(bgIcon, Mathf.Lerp(MAX_BG_ICON_X, MIN_BG_ICON_X, logoAnimTimer));
                }
                else
                {
                    XHTransform.SetLocalX(logo, Mathf.Lerp(MAX_LOGO_X, MIN_LOGO_X, logoAnimTimer));
                    XHTransform.SetLocalX(bgIcon, Mathf.Lerp(MIN_BG_ICON_X, MAX_BG_ICON_X, logoAnimTimer));
                }
                if (logoAnimTimer >= 1F)
                {
                    logoAnimTimer = 0F;
                    isLogoMoveLeft = !isLogoMoveLeft;
                }

                if (isBtnRecommendShow) {
                    // At 1.5 per second, each half of the pulse takes about 0.67 seconds.
                    btnRecomendAnimTimer += Time.deltaTime * 1.5f;
                    if (isBtnRecommendAppear)
                    {
                        SetGameObjectScale(btnRecommend.gameObject, Mathf.Lerp(1F, BTN_START_MAX_VAL, btnRecomendAnimTimer));
                    }
                    else
                    {
                        SetGameObjectScale(btnRecommend.gameObject, Mathf.Lerp(BTN_START_MAX_VAL, 1F, btnRecomendAnimTimer));
                    }
                    if (btnRecomendAnimTimer >= 1F)
                    {
                        btnRecomendAnimTimer = 0F;
                        isBtnRecommendAppear = !isBtnRecommendAppear;
                    }
                }

                if (isStartAnimPlaying)
                {
                    startAnimTimer += Time.deltaTime * 1.5F;
                    if (isStartAnimZoomOut)
                    {
                        SetGameObjectScale(btnStart, Mathf.Lerp(BTN_START_MAX_VAL, BTN_START_MIN_VAL, startAnimTimer));
                    }
                    else
                    {
                        SetGameObjectScale(btnStart, Mathf.Lerp(BTN_START_MIN_VAL, BTN_START_MAX_VAL, startAnimTimer));
                    }
                    if (startAnimTimer >= 1F)
                    {
                        startAnimTimer = 0F;
                        isStartAnimZoomOut = !isStartAnimZoomOut;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }

        void OnBtnStartDown(BaseEventData evt)
        {
            AudioManager.Instance.PlaySound("sound_btn_1", 0);
            isStartAnimPlaying = false;
            Client.Instance.StartCoroutine(BtnStartZoomIn());
            mask.gameObject.SetActive(true);
        }

        IEnumerator BtnStartZoomIn()
        {
            // Grows from whatever scale the pulse left, at one unit per second; starting from 1.0
            // it reaches 1.3 after about 0.3 seconds.
            float curScale = btnStart.transform.localScale.x;
            while (this.transform != null)
            {
                curScale += Time.deltaTime;
                if (curScale >= BTN_START_TARGET_VAL)
                {
                    SetGameObjectScale(btnStart, BTN_START_TARGET_VAL);
                    Client.Instance.StartCoroutine(BtnStartZoomOut());
                    // The scene change is requested only once the target scale is reached, and the
                    // shrink coroutine is started first so it runs alongside the change.
                    clr.ChangeScene(SceneType.MAP_VIEW);
                    yield break;
                }
                else
                {
                    SetGameObjectScale(btnStart, curScale);
                }
                yield return new WaitForEndOfFrame();
            }
        }

        IEnumerator BtnStartZoomOut()
        {
            // Shrinks at one unit per second, so going from 1.3 to 0 takes about 1.3 seconds, and
            // it ends early if the view's transform disappears.
            float curScale = btnStart.transform.localScale.x;
            while (this.transform != null)
            {
                curScale -= Time.deltaTime;
                if (curScale <= 0F)
                {
                    SetGameObjectScale(btnStart, 0F);
                    yield break;
                }
                else
                {
                    SetGameObjectScale(btnStart, curScale);
                }
                yield return new WaitForEndOfFrame();
            }
        }

        void SetGameObjectScale(GameObject go, float val)
        {
            go.transform.localScale = new Vector3(val, val, val);
        }
    }
}
