/*
 * Shows a key prompt that pulses its key image and fades out a growing highlight ring at a fixed
 * interval, optionally following a world transform on screen. ShowNotification fills the texts and
 * activates the object, and OnEnable primes the counter so the first pulse starts on the first
 * Update. Update counts intervalInSeconds between pulses while isScaling is false; ScaleUp sets
 * the flag and then runs ScaleDown and Highlight together, and ScaleDown clears it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Talnovo.UI
{
    public class DesktopKeyNotification : MonoBehaviour
    {
        [SerializeField] Transform keyCodeImage;
        [SerializeField] Image highlightImage;
        [SerializeField] Text label;
        [SerializeField] Text keyCode;

        float counter;
        bool isScaling;
        Vector3 targetScale = Vector3.one;
        Transform targetTransform;
        float intervalInSeconds = 0.75f;
        Vector3 maxScale = new Vector3(1.1f, 1.1f, 1f);
        Vector3 maxScaleHighlight = new Vector3(2f, 2f, 2f);

        public void ShowNotification(string message, KeyCode keyCode, Transform targetTransform)
        {
            // Reset because disabling the object mid-pulse stops the coroutines and leaves the
            // image enlarged.
            this.keyCodeImage.localScale = Vector3.one;
            this.targetTransform = targetTransform;
            label.text = message;
            this.keyCode.text = keyCode.ToString();
            gameObject.SetActive(true);
        }

        void OnEnable()
        {
            counter = intervalInSeconds;
            isScaling = false;
        }

        public void HideNotification()
        {
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (!isScaling)
            {
                if (counter >= intervalInSeconds)
                {
                    counter = 0;

                    if (gameObject.activeInHierarchy && gameObject.activeSelf)
                    {
                        StartCoroutine(ScaleUp());
                    }
                }
                else
                {
                    counter += Time.deltaTime;
                }
            }

            // Skipped when no target was given or Game.game does not exist yet, leaving the popup
            // where it is.
            if (targetTransform != null && Game.game != null)
            {
                transform.position = Core.GetScreenPosition(Game.game.controls.cameras.activeCamera,
                    targetTransform);
            }
        }

        IEnumerator ScaleUp()
        {
            isScaling = true;
            float scaleCounter = 0;

            while (scaleCounter < 1f)
            {
                keyCodeImage.localScale = Vector3.Lerp(Vector3.one, maxScale, scaleCounter);
                // A step of deltaTime times 15 makes each half last about a fifteenth of a second;
                // at 60 fps each step is 0.25, so four frames.
                scaleCounter += Time.deltaTime * 15f;
                yield return null;
            }

            // StartCoroutine cannot start on an inactive object, so the follow-up halves only
            // start while it is active.
            if (gameObject.activeInHierarchy && gameObject.activeSelf)
            {
                StartCoroutine(ScaleDown());
                StartCoroutine(Highlight());
            }
        }

        IEnumerator ScaleDown()
        {
            float scaleCounter = 0;

            while (scaleCounter < 1f)
            {
                keyCodeImage.localScale = Vector3.Lerp(maxScale, Vector3.one, scaleCounter);
                scaleCounter += Time.deltaTime * 15f;
                yield return null;
            }

            // Clears the flag so Update can start the next interval; disabling mid-pulse leaves it
            // set until OnEnable clears it.
            isScaling = false;
        }

        IEnumerator Highlight()
        {
            float highlightCounter = 0;
            float alpha = 1f;

            while (highlightCounter <= intervalInSeconds)
            {
                highlightImage.transform.localScale = Vector3.Lerp(maxScale, maxScaleHighlight, highlightCounter);
                alpha = Mathf.Lerp(1f, 0f, highlightCounter);
                highlightImage.color = new Color(highlightImage.color.r, highlightImage.color.g,
                    highlightImage.color.b, alpha - 0.25f);
                // Adding deltaTime times 0.75 while the counter is at most 0.75 makes the fade
                // last about one second; alpha starts at 0.75 and ends at 0.25 minus 0.25, i.e. 0,
                // with the ring scale at 1.775.
                highlightCounter += Time.deltaTime * intervalInSeconds;
                yield return null;
            }
        }
    }
}
