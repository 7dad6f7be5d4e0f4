/*
 * Plays a brand intro: icon squares rise one after another from 900 units below their laid-out
 * spots while fading in, then each name image fades in in turn, then scene index 1 loads. Awake
 * saves the positions and hides everything, and Start runs the coroutine chain, where each stage
 * starts the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BrandAnimation : MonoBehaviour {
    [SerializeField]
    private RectTransform iconParent;
    [SerializeField]
    private RectTransform nameParent;
    private List<RectTransform> squares;
    private List<Vector2> originalLocation;
    private List<Image> brandImages;
    
    [SerializeField]
    float frameDelay = 5;
    [SerializeField]
    float fadeDelay = 15;

    private void Awake() {
        squares = new List<RectTransform>();
        originalLocation = new List<Vector2>();
        brandImages = new List<Image>();

        foreach (RectTransform rT in iconParent) {
            squares.Add(rT);
            originalLocation.Add(rT.anchoredPosition);
            // originalLocation shares its index with squares, so AnimateSquares can look up where
            // each square belongs.
            rT.anchoredPosition = new Vector2(rT.anchoredPosition.x, rT.anchoredPosition.y - 900);
        }

        foreach (RectTransform rt in nameParent) {
            Image image = rt.gameObject.GetComponent<Image>();
            if (image != null) {
                brandImages.Add(image);
                // Zero alpha keeps the name hidden until AnimateName.
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0);
            }
        }
    }

    // Use this for initialization
    void Start () {
        // WaitForSeconds uses scaled time, so a paused scale would stall the first wait forever.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }

        StartCoroutine(AnimateSquares());
	}
	
    IEnumerator AnimateSquares() {
        yield return new WaitForSeconds(0.2f);

        foreach (RectTransform rt in squares) {
            int counter = 0;
            Image image = rt.gameObject.GetComponent<Image>();
            // Exact equality ends the loop because Lerp clamps t at 1; with frameDelay 5, counter
            // reaches 5 and the square lands exactly after six frames.
            while (!object.Equals(rt.anchoredPosition, originalLocation[squares.IndexOf(rt)])) {
                rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, originalLocation[squares.IndexOf(rt)], counter / frameDelay);
                image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(0, 1, counter / frameDelay));
                counter++;
                yield return null;
            }
        }

        StartCoroutine(AnimateName());
    }

    IEnumerator AnimateName() {
        foreach (Image image in brandImages) {
            int counter = 0;
            // Each image takes fadeDelay frames, one alpha step per frame.
            while (counter < fadeDelay) {
                image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(0, 1, counter / fadeDelay));
                counter++;
                yield return null;
            }
        }

        StartCoroutine(LoadTitle());
    }

    IEnumerator LoadTitle() {
        yield return null;
        // Waits one frame, then loads the scene at build index 1.
        Application.LoadLevel(1);
    }
}
