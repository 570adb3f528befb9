/*
 * Base for one piece of panel media. On Awake it finds or adds the MultiMediaPanel on its
 * GameObject and registers with it, and the panel then calls Play, Pause, UpdateContent and
 * PassDistance. Subclasses supply the media; the base supplies the optional stop timer and the
 * away-distance stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(MultiMediaPanel))]
public abstract class PanelContent : MonoBehaviour {

    /// <summary>
    /// Read once by the panel at registration to decide which events control this content.
    /// </summary>
    public ContentControlsOptions controlOptions;
    public AutoCloseOptions autoCloseOptions;
    [SerializeField]
    protected bool loop;
    protected bool isPlaying = false;
    private Coroutine autoClose;

    protected MultiMediaPanel multimediaPanel;
    protected List<EntityField> editableFields = new List<EntityField>();

    public virtual bool IsPlaying {
        get {
            return isPlaying;
        }
    }

    public virtual bool Loop
    {
        get {
            return loop;
        }
        set {
            loop = value;
        }
    }

    protected virtual void Awake() {
        multimediaPanel = GetComponent<MultiMediaPanel>();
        if (multimediaPanel == null) {
            multimediaPanel = gameObject.AddComponent<MultiMediaPanel>();
        }
        multimediaPanel.AddContent(this);
    }

    public virtual void Play() {
        // Zero or a negative time means no auto close; each Play call restarts the timer.
        if (autoCloseOptions.StopAfterTime > 0) {
            if (autoClose != null) StopCoroutine(autoClose);
            autoClose = StartCoroutine(AutoCloseAfterTime(autoCloseOptions.StopAfterTime));
        }
    }

    IEnumerator AutoCloseAfterTime(float time) {
        yield return new WaitForSeconds(time);
        // Calls the subclass's Stop, the same call the away-distance check makes.
        Stop();
    }

    public void PassDistance(float distance) {
        // Checked only while playing, so a content that has already stopped is left alone.
        if (IsPlaying && distance > autoCloseOptions.StopByAwayDistance) {
            Stop();
        }
    }

    public abstract void UpdateContent();
    public abstract void Pause();
    public abstract void Stop();

    public virtual void Initialize() { }

}
