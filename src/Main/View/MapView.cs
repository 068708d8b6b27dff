/*
 * Builds and drives the scrollable world-map screen. OnLoaded wires up child objects of the loaded
 * prefab: scene buttons, lamp, purchase, back and a hold-to-confirm reset button. It also picks a
 * day or night look from the clock and limits how far the map may scroll. The reset button runs
 * several coroutines on Client.Instance that share a few flags to cancel one another and to block
 * a new press while an animation is still running. The scroll position is saved in SceneModel on
 * Destroy and restored on the next load.
 */
using System.Collections;
using System.Collections.Generic;
using BasicScript.Component;
using Game.Core;
using Game.Main.Controller;
using Game.Main.Model;
using Game.Manager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Main.View
{
    /// <summary>
    /// Map screen view. It owns no Update loop; all animation runs as coroutines started on
    /// Client.Instance.
    /// </summary>
    public class MapView : BaseView
    {
        private SceneController clr;

        /// <summary>
        /// Content root inside the ScrollView. Every map object looked up by name lives under it.
        /// </summary>
        private Transform scrollArea;

        private List<ButtonObject> btns = new List<ButtonObject>();

        private Image mask;

        private Image sky;

        private ScrollRect scrollRect;

        /// <summary>
        /// Lowest horizontalNormalizedPosition OnScrollRectValueChange allows. It is negative, so
        /// the map can be pulled slightly past its left edge.
        /// </summary>
        private float leftBorad;

        /// <summary>
        /// Highest allowed horizontalNormalizedPosition, above 1 so the map can overscroll on the
        /// right.
        /// </summary>
        private float rightBoard;

        private GameObject btnReset;

        private Transform btnResetIcon;

        private Image btnResetBG;

        /// <summary>
        /// True from a reset-button press until release, exit or a finished fill. Up and Exit only
        /// react while it is set, so ExitBtnReset runs once per press.
        /// </summary>
        private bool isInBtnResetArea;

        /// <summary>
        /// Shared by the zoom-in and zoom-out coroutines. Whichever starts clears it, waits a frame
        /// so the other's loop sees false and quits, then claims it.
        /// </summary>
        private bool isBtnResetAnimPlaying;

        /// <summary>
        /// Set while either the fill or the unfill animation runs. OnBtnResetDown ignores presses
        /// while it is set, so a new fill cannot start until an unfill has emptied the button.
        /// </summary>
        private bool isBtnResetFillAnimPlaying;

        /// <summary>
        /// Elapsed seconds of the two-second icon spin played after a completed reset.
        /// </summary>
        private float rotateTime;

        /// <summary>
        /// The reset button zooms between these uniform scales while held and released.
        /// </summary>
        private float btnResetMinScale = 1f;

        private float btnResetMaxScale = 1.25f;

        /// <summary>
        /// Tower children whose name contains "A"; they are shown by day. tower2s holds all other
        /// tower children, shown by night.
        /// </summary>
        private List<GameObject> tower1s = new List<GameObject>();

        private List<GameObject> tower2s = new List<GameObject>();

        private List<Image> shadows = new List<Image>();

        /// <summary>
        /// Line children whose name starts with "1". They get a separate colour from the rest in
        /// lines.
        /// </summary>
        private List<Image> topLines = new List<Image>();

        private List<Image> lines = new List<Image>();

        private bool isSun = false;

        private Image water;

        private Image light1;

        private Image light2;

        /// <summary>
        /// Created lazily on the first reset press and reused, so StopAudio can cut the current
        /// reset sound before the next one plays.
        /// </summary>
        private AudioPlayer resetAudioPlayer;

        /// <summary>
        /// Loads the map prefab onto the UI manager's UI layer. The controller is kept for scene
        /// changes, the purchase view and clearing the archive.
        /// </summary>
        public MapView(SceneController clr) : base("prefabs/ui/scene/mapview", Singleton<UIManager>.Instance.uiLayer)
        {
            viewName = "MapView";
            this.clr = clr;
        }

        /// <summary>
        /// Runs once the prefab is loaded. It looks up children by fixed path, so a renamed node in
        /// the prefab makes Find return null and the chained GetComponent calls throw.
        /// </summary>
        protected override void OnLoaded()
        {
            scrollRect = transform.Find("ScrollView").GetComponent<ScrollRect>();

            // int.MinValue marks "no saved position", and the map then opens centred. Any other
            // value was written by Destroy on a previous visit.
            if (Singleton<SceneModel>.Instance.mapViewScrollX == int.MinValue)
            {
                scrollRect.horizontalNormalizedPosition = 0.5f;
            }
            else
            {
                scrollRect.horizontalNormalizedPosition = Singleton<SceneModel>.Instance.mapViewScrollX;
            }

            // Added after the initial position is set, so restoring the saved value does not pass
            // through the clamp.
            scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);

            scrollArea = transform.Find("ScrollView/Area");

            water = scrollArea.Find("Water").GetComponent<Image>();

            var shadow = scrollArea.Find("Shadow");

            var childCount = shadow.childCount;

            for (var i = 0; i < childCount; i++)
            {
                shadows.Add(shadow.GetChild(i).GetComponent<Image>());
            }

            var tower = scrollArea.Find("Tower");

            childCount = tower.childCount;

            for (var i = 0; i < childCount; i++)
            {
                var child = tower.GetChild(i);

                // Matching is a substring test, so any tower child with a capital A anywhere in
                // its name counts as a day tower.
                if (child.name.Contains("A"))
                {
                    tower1s.Add(child.gameObject);
                }
                else
                {
                    tower2s.Add(child.gameObject);
                }
            }

            var line = scrollArea.Find("Line");

            childCount = line.childCount;

            for (var i = 0; i < childCount; i++)
            {
                var child = line.GetChild(i);

                if (child.name.StartsWith("1"))
                {
                    topLines.Add(child.GetComponent<Image>());
                }
                else
                {
                    lines.Add(child.GetComponent<Image>());
                }
            }

            light1 = scrollArea.Find("Light1").GetComponent<Image>();

            light2 = scrollArea.Find("Light2").GetComponent<Image>();

            var btnSceneA = scrollArea.Find("BtnSceneA/Image").gameObject;

            AddButtonScript(btnSceneA);

            var btnSceneB = scrollArea.Find("BtnSceneB/Image").gameObject;

            AddButtonScript(btnSceneB);

            var btnSceneC = scrollArea.Find("BtnSceneC/Image").gameObject;

            AddButtonScript(btnSceneC);

            var btnSceneD = scrollArea.Find("BtnSceneD/Image").gameObject;

            AddButtonScript(btnSceneD);

            var btnSceneE = scrollArea.Find("BtnSceneE/Image").gameObject;

            AddButtonScript(btnSceneE);

            var btnSceneF = scrollArea.Find("BtnSceneF/Image").gameObject;

            AddButtonScript(btnSceneF);

            // The parameterless GetComponentsInChildren visits only active objects, including
            // scrollArea itself. Each object receives at most one behaviour: the first matching
            // prefix wins in this else-if chain.
            var trans = scrollArea.GetComponentsInChildren<Transform>();

            foreach (var t in trans)
            {
                if (t.name.StartsWith("Character"))
                {
                    t.gameObject.AddComponent<MapViewCharacter>();
                }
                else if (t.name.StartsWith("Cars"))
                {
                    t.gameObject.AddComponent<MapViewCarManager>();
                }
                else if (t.name.StartsWith("Cat"))
                {
                    t.gameObject.AddComponent<MapViewCat>();
                }
                else if (t.name.StartsWith("Clound"))
                {
                    t.gameObject.AddComponent<MapViewClound>();
                }
            }

            btnReset = GetChild("BtnReset").gameObject;

            btnResetIcon = GetChild("BtnReset/Icon");

            btnResetBG = GetChild("BtnReset/FillBG").GetComponent<Image>();

            // Reset is hold-to-confirm. Down starts filling, and Up or Exit before the fill
            // completes rolls it back; no click handler is needed.
            UIEventSystem.Get(btnReset).AddEventListener(EventTriggerType.PointerDown, OnBtnResetDown);

            UIEventSystem.Get(btnReset).AddEventListener(EventTriggerType.PointerUp, OnBtnResetUp);

            UIEventSystem.Get(btnReset).AddEventListener(EventTriggerType.PointerExit, OnBtnResetExit);

            var btnLight = scrollArea.Find("BtnLight").gameObject;

            // The lamp state survives restarts through SaveManager; the lamp image is only
            // switched on here, so the prefab is assumed to start with it off.
            if (Singleton<SaveManager>.Instance.IsMapViewLampOpen)
            {
                btnLight.transform.Find("Image").gameObject.SetActive(true);
            }

            UIEventSystem.Get(btnLight).AddEventListener(EventTriggerType.PointerClick,
                delegate
                {
                    // The lamp is looked up again on each click and toggled from its own active
                    // state, which is then written back to the save.
                    var lamp = btnLight.transform.Find("Image").gameObject;

                    lamp.SetActive(!lamp.activeSelf);

                    Singleton<AudioManager>.Instance.PlaySound("sound_lamp_open_close", 0);

                    Singleton<SaveManager>.Instance.IsMapViewLampOpen = lamp.activeSelf;
                });

            var btnPurchase = GetChild("BtnPurchase").gameObject;

            // Scales given to InitParams here are used by ZoomIn on press; ZoomOut runs on both
            // Exit and Up, so dragging off the button restores it.
            var btnPurchaseScript = btnPurchase.AddComponent<ButtonObject>();

            btnPurchaseScript.InitParams(1.25f, 1.25f, 1f, 1f);

            UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerDown,
                delegate
                {
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);

                    btnPurchaseScript.ZoomIn();
                });

            UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerExit,
                delegate { btnPurchaseScript.ZoomOut(); });

            UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerUp,
                delegate { btnPurchaseScript.ZoomOut(); });

            UIEventSystem.Get(btnPurchase).AddEventListener(EventTriggerType.PointerClick,
                delegate
                {
                    clr.OCPurchaseView(true, true);
                });

            var btnBack = GetChild("BtnBack").gameObject;

            var btnBackScript = btnBack.AddComponent<ButtonObject>();

            btnBackScript.InitParams(1.25f, 1.25f, 1f, 1f);

            UIEventSystem.Get(btnBack).AddEventListener(EventTriggerType.PointerDown,
                delegate
                {
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);

                    btnBackScript.ZoomIn();
                });

            UIEventSystem.Get(btnBack).AddEventListener(EventTriggerType.PointerExit,
                delegate { btnBackScript.ZoomOut(); });

            UIEventSystem.Get(btnBack).AddEventListener(EventTriggerType.PointerUp,
                delegate { btnBackScript.ZoomOut(); });

            UIEventSystem.Get(btnBack).AddEventListener(EventTriggerType.PointerClick,
                delegate { clr.ChangeScene(SceneType.MAIN_VIEW); });

            mask = GetChild("Mask").GetComponent<Image>();

            sky = GetChild("Sky").GetComponent<Image>();

            // Day covers hours 7 to 18 inclusive of the local clock. For example, 6:59 is night,
            // 18:30 is day and 19:00 is night. The theme is chosen once per load.
            var hour = System.DateTime.Now.Hour;

            if (hour < 7 || hour > 18)
            {
                IsSunVisibled(false);
            }
            else
            {
                IsSunVisibled(true);
            }

            // Overscroll scales with aspect ratio. For 1920x1080, ratio ≈ 1.778, so leftBorad ≈
            // -0.089 and rightBoard ≈ 1.189.
            var ratio = (float)Screen.width / (float)Screen.height;

            leftBorad = -0.05f * ratio;

            rightBoard = 1f + 0.106f * ratio;

            var cableCar = scrollArea.Find("CableCar").gameObject;

            cableCar.AddComponent<MapViewCableCar>();

            Singleton<AudioManager>.Instance.PlayMusic("music_main_scene");
        }

        /// <summary>
        /// Applies the day or night palette to sky, water, lights, shadows and lines, swaps the
        /// tower sets and shows the sun or the moon. It relies on OnLoaded having filled the lists
        /// and fetched sky, water and the lights first. Each call adds another MapViewSunMoon to
        /// the shown body.
        /// </summary>
        private void IsSunVisibled(bool val)
        {
            isSun = val;

            if (val)
            {
                sky.color = new Color32(125, 174, 244, 255);

                water.color = new Color32(148, 235, 255, 255);

                light1.color = new Color32(128, 179, 245, 255);

                light2.color = new Color32(134, 186, 245, 255);

                for (var i = 0; i < shadows.Count; i++)
                {
                    shadows[i].color = new Color32(156, 207, 249, 255);
                }

                for (var i = 0; i < tower1s.Count; i++)
                {
                    tower1s[i].SetActive(true);
                }

                for (var i = 0; i < tower2s.Count; i++)
                {
                    tower2s[i].SetActive(false);
                }

                for (var i = 0; i < topLines.Count; i++)
                {
                    topLines[i].color = new Color32(86, 130, 175, 255);
                }

                for (var i = 0; i < lines.Count; i++)
                {
                    lines[i].color = new Color32(111, 161, 232, 255);
                }

                var sun = scrollArea.Find("Sun").gameObject;

                sun.AddComponent<MapViewSunMoon>();

                sun.SetActive(true);

                scrollArea.Find("Moon").gameObject.SetActive(false);
            }
            else
            {
                sky.color = new Color32(34, 37, 91, 255);

                water.color = new Color32(108, 150, 255, 255);

                light1.color = new Color32(35, 39, 97, 255);

                light2.color = new Color32(61, 76, 123, 255);

                for (var i = 0; i < shadows.Count; i++)
                {
                    shadows[i].color = new Color32(89, 88, 137, 255);
                }

                for (var i = 0; i < tower1s.Count; i++)
                {
                    tower1s[i].SetActive(false);
                }

                for (var i = 0; i < tower2s.Count; i++)
                {
                    tower2s[i].SetActive(true);
                }

                for (var i = 0; i < topLines.Count; i++)
                {
                    topLines[i].color = new Color32(86, 86, 132, 255);
                }

                for (var i = 0; i < lines.Count; i++)
                {
                    lines[i].color = new Color32(61, 61, 119, 255);
                }

                var moon = scrollArea.Find("Moon").gameObject;

                moon.AddComponent<MapViewSunMoon>();

                moon.SetActive(true);

                scrollArea.Find("Sun").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clamps horizontal scrolling to the overscroll range. Assigning
        /// horizontalNormalizedPosition inside its own change callback raises the event again, but
        /// the second value is already in range, so it stops there.
        /// </summary>
        public void OnScrollRectValueChange(Vector2 val)
        {
            if (val.x < leftBorad)
            {
                scrollRect.horizontalNormalizedPosition = leftBorad;
            }
            else if (val.x > rightBoard)
            {
                scrollRect.horizontalNormalizedPosition = rightBoard;
            }
        }

        /// <summary>
        /// Makes a scene building clickable. The ButtonObject scales the parent node, while events
        /// are caught on its Image child.
        /// </summary>
        private void AddButtonScript(GameObject btnObj)
        {
            var btnScript = btnObj.transform.parent.gameObject.AddComponent<ButtonObject>();

            btnScript.InitParams(1.01f, 0.95f, 1f, 1f);

            btns.Add(btnScript);

            // Drag events are forwarded to the ScrollRect so a swipe that starts on a building
            // still scrolls the map instead of being consumed by the button's own event handling.
            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.BeginDrag, delegate(BaseEventData evt)
            {
                scrollRect.OnBeginDrag((PointerEventData)evt);
            });

            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.Drag, delegate(BaseEventData evt)
            {
                scrollRect.OnDrag((PointerEventData)evt);
            });

            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.EndDrag, delegate(BaseEventData evt)
            {
                scrollRect.OnEndDrag((PointerEventData)evt);
            });

            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.PointerDown,
                delegate(BaseEventData evt)
                {
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);

                    btnScript.ZoomIn();
                });

            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.PointerExit,
                delegate(BaseEventData evt) { btnScript.ZoomOut(); });

            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.PointerUp,
                delegate(BaseEventData evt) { btnScript.ZoomOut(); }
                );

            // The scene is chosen by the parent node's name, and the letters do not follow scene
            // order: BtnSceneA opens SCENE_6 and BtnSceneC opens SCENE_1. A parent with any other
            // name does nothing.
            UIEventSystem.Get(btnObj).AddEventListener(EventTriggerType.PointerClick, delegate(BaseEventData evt)
            {
                if (btnObj.transform.parent.name.Equals("BtnSceneA"))
                    clr.ChangeScene(SceneType.SCENE_6);
                else if (btnObj.transform.parent.name.Equals("BtnSceneB"))
                    clr.ChangeScene(SceneType.SCENE_2);
                else if (btnObj.transform.parent.name.Equals("BtnSceneC"))
                    clr.ChangeScene(SceneType.SCENE_1);
                else if (btnObj.transform.parent.name.Equals("BtnSceneD"))
                    clr.ChangeScene(SceneType.SCENE_3);
                else if (btnObj.transform.parent.name.Equals("BtnSceneE"))
                    clr.ChangeScene(SceneType.SCENE_4);
                else if (btnObj.transform.parent.name.Equals("BtnSceneF"))
                    clr.ChangeScene(SceneType.SCENE_5);
            });
        }

        private void OnBtnResetClick(BaseEventData evt)
        {
            clr.ClearArchive();
        }

        /// <summary>
        /// Starts a hold. It plays the reset sound, then runs the zoom-in and fill coroutines in
        /// parallel. A press during a fill or unfill is dropped.
        /// </summary>
        private void OnBtnResetDown(BaseEventData evt)
        {
            if (isBtnResetFillAnimPlaying)
            {
                return;
            }

            isInBtnResetArea = true;

            if (resetAudioPlayer == null)
            {
                resetAudioPlayer = Singleton<AudioManager>.Instance.CreateAudioPlayer(transform, false);
            }

            Singleton<AudioManager>.Instance.PlayAudio("sound_btn_reset", false, resetAudioPlayer);

            Client.Instance.StartCoroutine(PlayBtnResetZoomInAnim());

            Client.Instance.StartCoroutine(PlayFillResetBtnAnim());
        }

        /// <summary>
        /// Releasing inside an active hold rolls the button back.
        /// </summary>
        private void OnBtnResetUp(BaseEventData evt)
        {
            if (isInBtnResetArea)
            {
                isInBtnResetArea = false;

                ExitBtnReset();
            }
        }

        /// <summary>
        /// Leaving the button while holding rolls back just like releasing.
        /// </summary>
        private void OnBtnResetExit(BaseEventData evt)
        {
            if (isInBtnResetArea)
            {
                isInBtnResetArea = false;

                ExitBtnReset();
            }
        }

        /// <summary>
        /// Rollback: stops the hold sound, plays the release sound and starts zoom-out and unfill.
        /// Unfill's frame of waiting is what stops a still-running fill loop.
        /// </summary>
        private void ExitBtnReset()
        {
            Singleton<AudioManager>.Instance.StopAudio(resetAudioPlayer);

            Singleton<AudioManager>.Instance.PlayAudio("sound_btn_reset_2", false, resetAudioPlayer);

            Client.Instance.StartCoroutine(PlayBtnResetZoomOutAnim());

            Client.Instance.StartCoroutine(PlayUnfillResetBtnAnim());
        }

        /// <summary>
        /// Fills the reset button by 1 per second of hold while the icon turns 360° per second, so
        /// an empty button takes about one second. The loop stops when the view's transform is gone
        /// or unfill clears the shared flag. On completion it clears the archive and runs the whole
        /// success sequence inside this coroutine.
        /// </summary>
        private IEnumerator PlayFillResetBtnAnim()
        {
            isBtnResetFillAnimPlaying = true;

            yield return new WaitForEndOfFrame();

            // Fill and rotation resume from the current state, so a press during a partial
            // rollback would continue from there.
            var curFill = btnResetBG.fillAmount;

            var curRotation = btnResetIcon.localRotation.eulerAngles.z;

            while (transform != null && isBtnResetFillAnimPlaying)
            {
                btnResetBG.fillAmount = curFill;

                curFill += Time.deltaTime;

                curRotation += Time.deltaTime * 360f;

                if (curFill >= 1f)
                {
                    btnResetBG.fillAmount = 1f;

                    btnResetIcon.eulerAngles = new Vector3(0, 0, 0);

                    clr.ClearArchive();

                    // Cleared so a release after the reset no longer triggers a second
                    // ExitBtnReset.
                    isInBtnResetArea = false;

                    Client.Instance.StartCoroutine(PlayResetSuccessAnim());

                    var isZoomIn = true;

                    var curScale = btnReset.transform.localScale.x;

                    // A quick bump to 1.2x the current scale at 2 units per second. From the 1.25
                    // maximum the target is 1.5, reached in about 0.125 s.
                    var targetScale = curScale * 1.2f;

                    while (isZoomIn)
                    {
                        curScale += Time.deltaTime * 2f;

                        if (curScale >= targetScale)
                        {
                            SetGameObjectScale(btnReset, targetScale);

                            isZoomIn = false;
                        }
                        else
                        {
                            SetGameObjectScale(btnReset, curScale);
                        }

                        yield return new WaitForEndOfFrame();
                    }

                    // Starts the normal rollback. The unfill coroutine clears and then re-sets the
                    // shared flag, which the wait below watches.
                    ExitBtnReset();

                    yield return new WaitForSeconds(0.1f);

                    // Waits until unfill has emptied the button and cleared the flag before the
                    // final spin.
                    while (isBtnResetFillAnimPlaying)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    rotateTime = 0f;

                    // Two full clockwise turns over two seconds, then snaps back to zero.
                    while (rotateTime < 2f)
                    {
                        btnResetIcon.eulerAngles = new Vector3(0, 0, -rotateTime * 360f);

                        rotateTime += Time.deltaTime;

                        if (rotateTime >= 2)
                        {
                            btnResetIcon.eulerAngles = new Vector3(0, 0, 0);
                        }

                        yield return new WaitForEndOfFrame();
                    }

                    // Also hides the mask here, in case the success fade has not finished on its
                    // own.
                    mask.gameObject.SetActive(false);

                    yield break;
                }

                btnResetBG.fillAmount = curFill;

                btnResetIcon.eulerAngles = new Vector3(0, 0, curRotation);

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// White flash over the screen: the mask fades in over 1 s, holds for 0.2 s, fades out over
        /// 1 s and is then hidden. The timing comes from per-frame deltaTime, so it roughly follows
        /// frame rate pauses.
        /// </summary>
        private IEnumerator PlayResetSuccessAnim()
        {
            var timer = 0f;

            var isPlaying = true;

            mask.color = new Color(1, 1, 1, 0);

            mask.gameObject.SetActive(true);

            var stage = 0;

            while (isPlaying)
            {
                if (stage == 0)
                {
                    timer += Time.deltaTime;

                    if (timer >= 1)
                    {
                        stage = 1;

                        timer = 0;

                        mask.color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        mask.color = new Color(1, 1, 1, timer);
                    }
                }

                else if (stage == 1)
                {
                    timer += Time.deltaTime;

                    if (timer >= 0.2f)
                    {
                        timer = 0f;

                        stage = 2;
                    }
                }

                else
                {
                    timer += Time.deltaTime;

                    if (timer >= 1)
                    {
                        mask.color = new Color(1, 1, 1, 0);

                        stage = 0;

                        isPlaying = false;

                        mask.gameObject.SetActive(false);
                    }
                    else
                    {
                        mask.color = new Color(1, 1, 1, 1 - timer);
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Empties the fill at 2 per second while spinning the icon back at 720° per second. For
        /// example, a release at fill 0.6 takes about 0.3 s. It claims the shared flag after a
        /// frame and clears it when empty, which re-enables presses.
        /// </summary>
        private IEnumerator PlayUnfillResetBtnAnim()
        {
            isBtnResetFillAnimPlaying = false;

            yield return new WaitForEndOfFrame();

            isBtnResetFillAnimPlaying = true;

            var curFill = btnResetBG.fillAmount;

            var curRotation = btnResetIcon.localRotation.eulerAngles.z;

            while (transform != null && isBtnResetFillAnimPlaying)
            {
                btnResetBG.fillAmount = curFill;

                curFill -= Time.deltaTime * 2f;

                curRotation -= Time.deltaTime * 720;

                if (curFill <= 0f)
                {
                    btnResetBG.fillAmount = 0f;

                    btnResetIcon.eulerAngles = new Vector3(0, 0, 0);

                    isBtnResetFillAnimPlaying = false;
                }
                else
                {
                    btnResetBG.fillAmount = curFill;

                    btnResetIcon.eulerAngles = new Vector3(0, 0, curRotation);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Grows the reset button by 1 scale unit per second up to btnResetMaxScale. From 1 it
        /// takes 0.25 s, and it stops early when another zoom coroutine takes over.
        /// </summary>
        private IEnumerator PlayBtnResetZoomInAnim()
        {
            isBtnResetAnimPlaying = false;

            yield return new WaitForEndOfFrame();

            isBtnResetAnimPlaying = true;

            var curScale = btnReset.transform.localScale.x;

            while (transform != null)
            {
                if (!isBtnResetAnimPlaying)
                {
                    yield break;
                }

                curScale += Time.deltaTime;

                if (curScale >= btnResetMaxScale)
                {
                    SetGameObjectScale(btnReset, btnResetMaxScale);

                    isBtnResetAnimPlaying = false;

                    yield break;
                }

                SetGameObjectScale(btnReset, curScale);

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Shrinks the button back to btnResetMinScale at the same rate, and stops the reset audio
        /// once it arrives.
        /// </summary>
        private IEnumerator PlayBtnResetZoomOutAnim()
        {
            isBtnResetAnimPlaying = false;

            yield return new WaitForEndOfFrame();

            isBtnResetAnimPlaying = true;

            var curScale = btnReset.transform.localScale.x;

            while (transform != null)
            {
                if (!isBtnResetAnimPlaying)
                {
                    yield break;
                }

                curScale -= Time.deltaTime;

                if (curScale <= btnResetMinScale)
                {
                    SetGameObjectScale(btnReset, btnResetMinScale);

                    isBtnResetAnimPlaying = false;

                    Singleton<AudioManager>.Instance.StopAudio(resetAudioPlayer);

                    yield break;
                }

                SetGameObjectScale(btnReset, curScale);

                yield return new WaitForEndOfFrame();
            }
        }

        private void SetGameObjectScale(GameObject go, float val)
        {
            go.transform.localScale = new Vector3(val, val, val);
        }

        /// <summary>
        /// Saves the scroll position so the next OnLoaded reopens the map where the player left it.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            Singleton<SceneModel>.Instance.mapViewScrollX = scrollRect.horizontalNormalizedPosition;
        }
    }
}
