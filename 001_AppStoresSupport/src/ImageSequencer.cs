/*
 * Crossfades the project's menu and loading backgrounds forever while slowly enlarging both
 * images. Awake puts the first sprite on an opaque image2 and starts PlayImageSequence, in which
 * image1's alpha alone does the crossfade: image1 fades in with the next sprite, holds, image2
 * takes the sprite after that, image1 fades out, and image2 holds. The sprite array needs at least
 * one entry, since Awake reads index 0. Each image's scale goes back to one only when its sprite
 * is swapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageSequencer : MonoBehaviour {
    public Image image1;
    public RectTransform image1Rect;

    public Image image2;
    public RectTransform image2Rect;

    public AnimationCurve transitionInCurve;
    public AnimationCurve transitionOutCurve;
    
    public float timePerImage = 3f;
    public float transitionSpeed = 1f;
    public float scaleSpeed = 1f;

    /// <summary>
    /// Reused as image1's colour during both fades; only its alpha ever changes.
    /// </summary>
    private Color transparentColor = new Color(1f,1f,1f,0f);
    private Color opaqueColor = new Color(1f, 1f, 1f, 1f);
    private int currentSprite = 0;
    private Vector3 scale = new Vector3(1f, 1f, 1f);
    private float t = 0f;
    private float s = 0f;


    void Awake() {
        image2.sprite = GameManager.ProjectSettings.projectArtwork.menuAndLoadingBackGrounds[0];
        image1.color = transparentColor;
        image2.color = opaqueColor;
        
        StartCoroutine(PlayImageSequence());
    }

    IEnumerator PlayImageSequence() {

        while (true) {
            // reset image 1 scale
            image1Rect.localScale = Vector3.one;

            // fade in 
            image1.sprite = GameManager.ProjectSettings.projectArtwork.menuAndLoadingBackGrounds[GetNextSpriteIndex()];
            // t runs from 0 to 1 at transitionSpeed per second, so a speed of 0.5 gives a
            // two-second fade, with alpha read from transitionInCurve at each t.
            t = 0f;
            while (t < 1f) {
                t += Time.deltaTime * transitionSpeed;
                transparentColor.a = transitionInCurve.Evaluate(t);
                image1.color = transparentColor;

                IncrementImagesScale();

                yield return null;
            }
            // t usually overshoots 1 on the last frame, so alpha is pinned to exactly 1 here.
            transparentColor.a = 1f;
            image1.color = transparentColor;

            // show
            t = 0f;
            while (t < timePerImage) {
                t += Time.deltaTime;
                IncrementImagesScale();
                yield return null;
            }
            
            // fade out            
            image2Rect.localScale = Vector3.one;
            // image2 takes the next sprite before image1 fades out, so the fade reveals the new
            // picture.
            image2.sprite = GameManager.ProjectSettings.projectArtwork.menuAndLoadingBackGrounds[GetNextSpriteIndex()];
            t = 0f;
            // Unlike the fade in, this loop is bounded by alpha rather than t: it ends only once
            // transitionOutCurve yields 0 or less.
            while (transparentColor.a > 0) {
                t += Time.deltaTime * transitionSpeed;
                transparentColor.a = transitionOutCurve.Evaluate(t);
                image1.color = transparentColor;

                IncrementImagesScale();

                yield return null;
            }
            transparentColor.a = 0f;
            image1.color = transparentColor;

            // hide
            t = 0f;
            while (t < timePerImage) {
                t += Time.deltaTime;
                IncrementImagesScale();
                yield return null;
            }
        }
    }

    int GetNextSpriteIndex() {
        // Wraps after the last sprite: with three sprites successive calls return 1, 2, 0, 1; with
        // one sprite every call returns 0.
        if(currentSprite + 1 > GameManager.ProjectSettings.projectArtwork.menuAndLoadingBackGrounds.Length - 1) {
            // go back to the begining
            currentSprite = 0;
            return currentSprite;
        } else {
            return ++currentSprite; // also incremenets it
        }
    }


    void IncrementImagesScale() {
        // Adds scaleSpeed per second on every axis, so at 0.1 a three-second hold grows an image
        // by about 0.3.
        image1Rect.localScale += new Vector3(Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed);
        image2Rect.localScale += new Vector3(Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed);
    }

}
