/*
 * Scene-independent singleton that shows one modal dialog at a time: a message with one or two
 * buttons, a loading notice, or an input prompt with one or two buttons. Every public SetShow
 * method first calls SetHideInfo and then starts a coroutine. That coroutine waits until the
 * previous dialog is really gone, instantiates the ScreenInfo prefab under the Canvas, and turns
 * named children on or off to suit the variant. Every button is wired to call SetHideInfo first
 * and then the caller's listener, so a click always closes the dialog. ResizeWH scales a RawImage
 * from its native size to fit a reference width or height while keeping its aspect ratio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

namespace VeldaTix {
    public class ScreenInfoManager : MonoBehaviour {

        /// <summary>
        /// Set by the first instance to wake; later copies destroy themselves before assigning it.
        /// </summary>
        public static ScreenInfoManager Instance;

        /// <summary>
        /// The dialog currently shown. Unity's null check makes it test false once the object is
        /// destroyed, and the Show coroutines poll it for that.
        /// </summary>
        private GameObject goScreenInfoDialog;
        private GameObject goLoadingObject;

        /// <summary>
        /// Only the first instance survives. A duplicate, for example from reloading a scene that
        /// contains one, is destroyed at once, so Instance always points at the object kept by
        /// DontDestroyOnLoad.
        /// </summary>
        void Awake() {
            if (Instance) {
                DestroyImmediate(gameObject);
            } else {
                DontDestroyOnLoad(gameObject);
                Instance = this;
                Debug.Log("ScreenInfoManager Awake");
            }
        }

        // Use this for initialization
        void Start() {

        }

        /// <summary>
        /// Builds a fresh dialog from Resources/ScreenInfo. The scene needs an object named Canvas,
        /// or Find returns null and the parenting line throws.
        /// </summary>
        private void CreateScreenInfoPrefab() {
            GameObject prefab = Resources.Load("ScreenInfo") as GameObject;
            goScreenInfoDialog = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

            // SetParent keeps the world position by default, so scale and local position are reset
            // afterwards to sit the dialog at the Canvas origin at scale 1.
            goScreenInfoDialog.transform.SetParent(GameObject.Find("Canvas").transform);
            goScreenInfoDialog.name = "screenInfo";
            goScreenInfoDialog.transform.localScale = new Vector3(1, 1, 1);
            goScreenInfoDialog.transform.localPosition = Vector3.zero;

            RectTransform rect = goScreenInfoDialog.GetComponent<RectTransform>();
            // Zero offsets make the rect match its anchors exactly, so with stretched anchors the
            // dialog fills the Canvas.
            rect.offsetMin = new Vector2(0, 0);
            rect.offsetMax = new Vector2(0, 0);
        }

        private IEnumerator ShowInfoOneButton(string text, UnityAction onClickListener, string okText, Texture2D texture) {
            Debug.Log("ShowInfoOneButton");
            // Destroy only takes effect at the end of the frame, so this loop yields one frame at
            // a time until the old dialog has gone. As a result, no more than one dialog exists
            // once the new one is created.
            while (goScreenInfoDialog) {
                SetHideInfo();
                yield return null;
            }

            Debug.Log("ShowInfoOneButton");

            CreateScreenInfoPrefab();

            // The prefab must have direct children with these exact names; for a missing one,
            // FindChild returns null and .gameObject throws, ending the coroutine.
            GameObject goTexture = goScreenInfoDialog.transform.FindChild("Texture").gameObject;
            GameObject goInputField = goScreenInfoDialog.transform.FindChild("InputField").gameObject;
            GameObject goLabelInfo = goScreenInfoDialog.transform.FindChild("LabelInfo").gameObject;
            GameObject goLabelWait = goScreenInfoDialog.transform.FindChild("LabelWait").gameObject;
            GameObject goLoad = goScreenInfoDialog.transform.FindChild("load").gameObject;
            GameObject goBtnOk = goScreenInfoDialog.transform.FindChild("BtnOk").gameObject;
            GameObject goBtnYes = goScreenInfoDialog.transform.FindChild("BtnYes").gameObject;
            GameObject goBtnNo = goScreenInfoDialog.transform.FindChild("BtnNo").gameObject;
            goBtnYes.SetActive(false);
            goBtnNo.SetActive(false);
            goBtnOk.SetActive(true);
            goLoad.SetActive(false);
            goInputField.SetActive(false);

            goBtnOk.GetComponentInChildren<Text>().text = okText;

            // Without a texture, the text goes to LabelInfo. With one, the image is sized by
            // ResizeWH and the text moves to LabelWait.
            if (texture == null) {
                goTexture.SetActive(false);
                goLabelInfo.SetActive(true);
                goLabelWait.SetActive(false);
                goLabelInfo.GetComponent<Text>().text = text;
            } else {
                goTexture.GetComponent<RawImage>().texture = texture;
                ResizeWH(goTexture);
                goLabelWait.SetActive(true);
                goLabelInfo.SetActive(false);
                goLabelWait.GetComponent<Text>().text = text;
            }

            // UnityEvent listeners run in the order they were added, so the dialog is hidden
            // before the caller's action runs. Each dialog is a new instance, so listeners never
            // pile up across shows.
            if (onClickListener != null) {
                goBtnOk.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
                goBtnOk.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClickListener);
            } else {
                goBtnOk.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }
        }

        // Call this method when you open ScreenInfo
        public void SetShowInfoOneButton(string text, UnityAction onClickListener = null, string okText = "OK", Texture2D texture = null) {
            // Trace: with no dialog showing, the coroutine skips its wait and builds the dialog
            // before StartCoroutine returns. With one showing, SetHideInfo only schedules its
            // destruction, so the coroutine yields and builds the new dialog on a later frame.
            SetHideInfo();
            StartCoroutine(ShowInfoOneButton(text, onClickListener, okText, texture));
        }

        /// <summary>
        /// Same flow as ShowInfoOneButton, but BtnOk is hidden and BtnYes and BtnNo are shown with
        /// their own labels.
        /// </summary>
        private IEnumerator ShowInfoTwoButton(string text, UnityAction onClickYesListener, UnityAction onClickNoListener, string yesText, string noText, Texture2D texture) {

            while (goScreenInfoDialog) {
                SetHideInfo();
                yield return null;
            }

            CreateScreenInfoPrefab();

            GameObject goTexture = goScreenInfoDialog.transform.FindChild("Texture").gameObject;
            GameObject goInputField = goScreenInfoDialog.transform.FindChild("InputField").gameObject;
            GameObject goLabelInfo = goScreenInfoDialog.transform.FindChild("LabelInfo").gameObject;
            GameObject goLabelWait = goScreenInfoDialog.transform.FindChild("LabelWait").gameObject;
            GameObject goLoad = goScreenInfoDialog.transform.FindChild("load").gameObject;
            GameObject goBtnOk = goScreenInfoDialog.transform.FindChild("BtnOk").gameObject;
            GameObject goBtnYes = goScreenInfoDialog.transform.FindChild("BtnYes").gameObject;
            GameObject goBtnNo = goScreenInfoDialog.transform.FindChild("BtnNo").gameObject;
            goBtnOk.SetActive(false);
            goBtnYes.SetActive(true);
            goBtnNo.SetActive(true);
            goLoad.SetActive(false);
            goInputField.SetActive(false);

            goBtnYes.GetComponentInChildren<Text>().text = yesText;
            goBtnNo.GetComponentInChildren<Text>().text = noText;

            if (texture == null) {
                goTexture.SetActive(false);
                goLabelInfo.SetActive(true);
                goLabelWait.SetActive(false);
                goLabelInfo.GetComponent<Text>().text = text;
            } else {
                goTexture.GetComponent<RawImage>().texture = texture;
                ResizeWH(goTexture);
                goLabelWait.SetActive(true);
                goLabelInfo.SetActive(false);
                goLabelWait.GetComponent<Text>().text = text;
            }

            // Each button hides the dialog and then runs only its own listener; with a null
            // listener, a click just closes the dialog.
            if (onClickYesListener != null) {
                goBtnYes.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
                goBtnYes.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClickYesListener);
            } else {
                goBtnYes.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }

            // Trace: pressing No with onClickNoListener set runs SetHideInfo and then that
            // listener; onClickYesListener is not called.
            if (onClickNoListener != null) {
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClickNoListener);
            } else {
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }
        }

        // Call this method when you open ScreenInfo
        public void SetShowInfoTwoButton(string text, UnityAction onClickYesListener = null, UnityAction onClickNoListener = null, string yesText = "YES", string noText = "NO", Texture2D texture = null) {
            SetHideInfo();
            StartCoroutine(ShowInfoTwoButton(text, onClickYesListener, onClickNoListener, yesText, noText, texture));
        }

        /// <summary>
        /// Shows text in LabelWait with no buttons wired, so the dialog stays until SetHideInfo or
        /// another SetShow call removes it.
        /// </summary>
        private IEnumerator ShowInfoLoading(string text, Texture2D texture = null) {

            while (goScreenInfoDialog) {
                SetHideInfo();
                yield return null;
            }

            CreateScreenInfoPrefab();

            GameObject goTexture = goScreenInfoDialog.transform.FindChild("Texture").gameObject;
            GameObject goInputField = goScreenInfoDialog.transform.FindChild("InputField").gameObject;
            GameObject goLabelInfo = goScreenInfoDialog.transform.FindChild("LabelInfo").gameObject;
            GameObject goLabelWait = goScreenInfoDialog.transform.FindChild("LabelWait").gameObject;
            GameObject goLoad = goScreenInfoDialog.transform.FindChild("load").gameObject;
            GameObject goBtnOk = goScreenInfoDialog.transform.FindChild("BtnOk").gameObject;
            GameObject goBtnYes = goScreenInfoDialog.transform.FindChild("BtnYes").gameObject;
            GameObject goBtnNo = goScreenInfoDialog.transform.FindChild("BtnNo").gameObject;
            goBtnOk.SetActive(false);
            goBtnYes.SetActive(false);
            goBtnNo.SetActive(false);
            goInputField.SetActive(false);
            goLabelInfo.SetActive(false);
            goLabelWait.SetActive(true);

            goLabelWait.GetComponent<Text>().text = text;

            // With no texture, the load child keeps whatever active state the prefab gives it.
            // With a texture, the image is shown and load is hidden.
            if (texture == null) {
                goTexture.SetActive(false);
            } else {
                goTexture.SetActive(true);
                goTexture.GetComponent<RawImage>().texture = texture;
                ResizeWH(goTexture);
                goLoad.SetActive(false);
            }
        }

        // Call this method when you open ScreenInfo
        public void SetShowLoading(string text = "Loading...", Texture2D texture = null) {
            // Defaults the text to "Loading..."; the caller ends this dialog by calling
            // SetHideInfo.
            SetHideInfo();
            StartCoroutine(ShowInfoLoading(text, texture));
        }

        /// <summary>
        /// Prompt with one button. Texture, LabelWait, load, BtnYes and BtnNo are hidden, while
        /// InputField, LabelInfo and BtnOk keep the active state set in the prefab.
        /// </summary>
        private IEnumerator ShowInputOneButton(string text, string defaultText, UnityAction onClickListener, string okText) {
            Debug.Log("ShowInputOneButton");
            while (goScreenInfoDialog) {
                SetHideInfo();
                yield return null;
            }

            Debug.Log("ShowInfoOneButton");

            CreateScreenInfoPrefab();

            GameObject goTexture = goScreenInfoDialog.transform.FindChild("Texture").gameObject;
            GameObject goInputField = goScreenInfoDialog.transform.FindChild("InputField").gameObject;
            GameObject goLabelInfo = goScreenInfoDialog.transform.FindChild("LabelInfo").gameObject;
            GameObject goLabelWait = goScreenInfoDialog.transform.FindChild("LabelWait").gameObject;
            GameObject goLoad = goScreenInfoDialog.transform.FindChild("load").gameObject;
            GameObject goBtnOk = goScreenInfoDialog.transform.FindChild("BtnOk").gameObject;
            GameObject goBtnYes = goScreenInfoDialog.transform.FindChild("BtnYes").gameObject;
            GameObject goBtnNo = goScreenInfoDialog.transform.FindChild("BtnNo").gameObject;
            goBtnYes.SetActive(false);
            goBtnNo.SetActive(false);
            goLoad.SetActive(false);
            goLabelWait.SetActive(false);
            goTexture.SetActive(false);

            goBtnOk.GetComponentInChildren<Text>().text = okText;

            goLabelInfo.GetComponent<Text>().text = text;
            // defaultText becomes the grey placeholder hint, not the field's value, so an
            // untouched field keeps the prefab's own text.
            goInputField.transform.FindChild("Placeholder").GetComponent<Text>().text = defaultText;

            // The caller's listener runs after SetHideInfo has scheduled the dialog's destruction.
            // The object lasts until the frame ends, so the listener can still read the field
            // during that click.
            if (onClickListener != null) {
                UnityEngine.UI.Button btn = goBtnOk.GetComponent<UnityEngine.UI.Button>();
                btn.onClick.AddListener(SetHideInfo);
                btn.onClick.AddListener(onClickListener);
            } else {
                goBtnOk.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }
        }

        // Call this method when you open ScreenInfo
        public void SetShowInputOneButton(string text, string defaultText = "", UnityAction onClickListener = null, string okText = "OK") {
            Debug.Log("SetShowInputOneButton");
            SetHideInfo();
            StartCoroutine(ShowInputOneButton(text, defaultText, onClickListener, okText));
        }

        /// <summary>
        /// Same as ShowInputOneButton, but with Yes and No buttons instead of OK; BtnYes, BtnNo,
        /// InputField and LabelInfo keep their prefab active states.
        /// </summary>
        private IEnumerator ShowInputTwoButton(string text, string defaultText, UnityAction onClickYesListener, UnityAction onClickNoListener, string yesText, string noText) {

            while (goScreenInfoDialog) {
                SetHideInfo();
                yield return null;
            }

            CreateScreenInfoPrefab();

            GameObject goTexture = goScreenInfoDialog.transform.FindChild("Texture").gameObject;
            GameObject goInputField = goScreenInfoDialog.transform.FindChild("InputField").gameObject;
            GameObject goLabelInfo = goScreenInfoDialog.transform.FindChild("LabelInfo").gameObject;
            GameObject goLabelWait = goScreenInfoDialog.transform.FindChild("LabelWait").gameObject;
            GameObject goLoad = goScreenInfoDialog.transform.FindChild("load").gameObject;
            GameObject goBtnOk = goScreenInfoDialog.transform.FindChild("BtnOk").gameObject;
            GameObject goBtnYes = goScreenInfoDialog.transform.FindChild("BtnYes").gameObject;
            GameObject goBtnNo = goScreenInfoDialog.transform.FindChild("BtnNo").gameObject;
            goBtnOk.SetActive(false);
            goLoad.SetActive(false);
            goLabelWait.SetActive(false);
            goTexture.SetActive(false);

            goBtnYes.GetComponentInChildren<Text>().text = yesText;
            goBtnNo.GetComponentInChildren<Text>().text = noText;

            goLabelInfo.GetComponent<Text>().text = text;
            goInputField.transform.FindChild("Placeholder").GetComponent<Text>().text = defaultText;

            // Both buttons close the dialog first; each then calls its own listener only if one
            // was given.
            if (onClickYesListener != null) {
                UnityEngine.UI.Button btn = goBtnYes.GetComponent<UnityEngine.UI.Button>();
                btn.onClick.AddListener(SetHideInfo);
                btn.onClick.AddListener(onClickYesListener);
            } else {
                goBtnYes.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }

            if (onClickNoListener != null) {
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClickNoListener);
            } else {
                goBtnNo.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SetHideInfo);
            }
        }

        // Call this method when you open ScreenInfo
        public void SetShowInputTwoButton(string text, string defaultText = "", UnityAction onClickYesListener = null, UnityAction onClickNoListener = null, string okText = "Yes", string cancelText = "No") {
            // okText and cancelText become the Yes and No button labels.
            Debug.Log("SetShowInputTwoButton");
            SetHideInfo();
            StartCoroutine(ShowInputTwoButton(text, defaultText, onClickYesListener, onClickNoListener, okText, cancelText));
        }

        /// <summary>
        /// Every button calls this, and so does each SetShow method before its coroutine starts. It
        /// does nothing when no dialog is showing. Destruction is deferred to the end of the frame,
        /// so the fields still test true until then.
        /// </summary>
        public void SetHideInfo() {
            if (goLoadingObject) {
                Destroy(goLoadingObject);
                Debug.Log("Destroy Load");
            }

            if (goScreenInfoDialog) {
                Destroy(goScreenInfoDialog);
                Debug.Log("Destroy Dialog");
            }
        }

        /// <summary>
        /// Scales a RawImage to fit from its texture's native size. Landscape images (width greater
        /// than height) get a target width: the given width, or MenuLeft.instance.GetWidth() minus
        /// 80. Square and portrait images get a target height: the given height, or 900. Passing 0
        /// selects the default, so a size of 0 cannot be requested.
        /// </summary>
        public void ResizeWH(GameObject go, float width = 0, float height = 0) {
            RawImage image = go.GetComponent<RawImage>();
            RectTransform rt = go.GetComponent<RectTransform>();

            // SetNativeSize makes the rect the texture's pixel size, so the rect values read below
            // come from the image itself.
            image.SetNativeSize();

            float tWidth = 0;
            float tHeight = 0;
            float diff = 0;
            float sizeRef = 0;
            float sizeRefMax = 0;

            // Example: a 400x200 image with GetWidth() returning 680 gives sizeRef 600, diff 200,
            // width 600 and height 200 / 400 * 600 = 300.
            if (rt.rect.width > rt.rect.height) {
                if (width == 0) {
                    sizeRef = MenuLeft.instance.GetWidth() - 80;
                } else {
                    sizeRef = width;
                }
                // Both branches land on a width equal to sizeRef: a smaller image grows by the gap
                // and a larger one shrinks by it, so images are scaled up as well as down.
                if (rt.rect.width < sizeRef)
                {
                    diff = sizeRef - rt.rect.width;
                    tWidth = rt.rect.width + diff;
                    // Height follows the original aspect ratio, height / width, times the new
                    // width.
                    tHeight = rt.rect.height / rt.rect.width * tWidth;
                } else
                  {
                    diff = rt.rect.width - sizeRef;
                    tWidth = rt.rect.width - diff;
                    tHeight = rt.rect.height / rt.rect.width * tWidth;
                }
            } else {
                if (height == 0) {
                    sizeRefMax = 900;
                } else {
                    sizeRefMax = height;
                }
                // Example: a 300x600 image with the default 900 gives height 900 and width 300 /
                // 600 * 900 = 450.
                if (rt.rect.height < sizeRefMax)
                {
                    diff = sizeRefMax - rt.rect.height;
                    tHeight = rt.rect.height + diff;
                    tWidth = rt.rect.width / rt.rect.height * tHeight;
                } else
                  {
                    diff = rt.rect.height - sizeRefMax;
                    tHeight = rt.rect.height - diff;
                    tWidth = rt.rect.width / rt.rect.height * tHeight;
                }
            }

            // The size is applied through sizeDelta, so this is the final size only when the
            // Texture child's anchors do not stretch.
            rt.sizeDelta = new Vector2(tWidth, tHeight);
        }
    }
}
