/*
 * Lets the user pick or record an image or video, uploads it, and writes the returned URL into an
 * input field. Start wires the button to the image or video flow according to mediaType. A press
 * subscribes this instance to static picker, recorder and pipeline events, then shows the
 * gallery-or-camera chooser. Images go through the image pipeline before their bytes are uploaded,
 * while videos upload straight from their file path.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HtmlAgilityPack;
using System;

public class UploadButton : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField urlField;
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private MEDIA_TYPE mediaType;
    [SerializeField]
    private CanvasGroup parentPanel;

    private Button button;

    private string fileExtension;

    // A cancelled pick raises no event, so the button pressed before still listens until another
    // button is pressed.
    private static UploadButton pressedLast;

    void Start()
    {
        // A mediaType other than IMAGE or VIDEO leaves the button with no listener.
        button = GetComponentInChildren<Button>();
        switch (mediaType)
        {
            case MEDIA_TYPE.IMAGE:
                button.onClick.AddListener(OnImageUploadPressed);
                break;
            case MEDIA_TYPE.VIDEO:
                button.onClick.AddListener(OnVideoUploadPressed);
                break;
        }
    }
    public void SetLoadingPanel(GameObject loadingPanel)
    {
        this.loadingPanel = loadingPanel;
    }

    public void SetParentPanel(CanvasGroup parentPanelCanvasGroup)
    {
        parentPanel = parentPanelCanvasGroup;
    }

    private void OnImageUploadPressed()
    {
        // Detaching first also covers pressing the same button twice: its own handlers are removed
        // before they are added again, so one pick does not fire twice.
        ListenAlone();
        ImagePicker.OnImagePick += OnImagePicked;
        ImagePipeline.OnPipelineCompleted += OnImagePipelineCompleted;
        ImageRecorder.OnImageRecorded += OnImagePicked;
        GalleryOrCameraPanel.Instance.Show(parentPanel, (source) =>
        {
            switch (source)
            {
                case MEDIA_SOURCE.GALLERY:
                    Singleton<ImagePicker>.Instance.StartImageSelection();
                    break;
                case MEDIA_SOURCE.CAMERA:
                    Singleton<ImageRecorder>.Instance.StartImageRecording();
                    break;
            }
        });
    }

    /// <summary>
    /// Both the gallery event and the camera event lead here; the pipeline's completion event, not
    /// this method, ends the image flow.
    /// </summary>
    private void OnImagePicked(string path)
    {
        if (loadingPanel)
        {
            loadingPanel.SetActive(true);
        }
        // For "photo.png", LastIndexOf gives 5 and the extension is "png"; a path without a dot
        // gives -1, so the whole path is kept.
        fileExtension = path.Substring(path.LastIndexOf('.') + 1);
        Singleton<ImagePipeline>.Instance.StartImagePipeline(path);
    }

    private void OnImagePipelineCompleted(byte[] image)
    {
        // Handlers are removed only once the processed bytes arrive, so a second pick made before
        // then still reaches this button.
        ImagePicker.OnImagePick -= OnImagePicked;
        ImagePipeline.OnPipelineCompleted -= OnImagePipelineCompleted;
        ImageRecorder.OnImageRecorded -= OnImagePicked;

        Singleton<FileUploader>.Instance.Upload(image, "jpg", (url) =>
        {
            // A null URL leaves the field as it was; the loading panel is hidden either way.
            if (url != null)
            {
                string oldUrl = urlField.text;
                // The replaced file is deleted only when the previous field value contains the
                // storage host string; other URLs are left untouched.
                if (oldUrl.Contains("firebasestorage"))
                {
                    Singleton<FileUploader>.Instance.Delete(MEDIA_TYPE.IMAGE, oldUrl);
                }
                urlField.text = url;
            }
            if (loadingPanel)
            {
                loadingPanel.SetActive(false);
            }
        });
    }

    private void OnVideoUploadPressed()
    {
        ListenAlone();
        VideoPicker.OnVideoPick += OnVideoPicked;
        VideoRecorder.OnVideoRecorded += OnVideoPicked;
        GalleryOrCameraPanel.Instance.Show(parentPanel, (source) =>
        {
            switch (source)
            {
                case MEDIA_SOURCE.GALLERY:
                    Singleton<VideoPicker>.Instance.StartVideoSelection();
                    break;
                case MEDIA_SOURCE.CAMERA:
                    Singleton<VideoRecorder>.Instance.StartVideoRecording();
                    break;
            }
        });
    }

    private void ListenAlone()
    {
        // ReferenceEquals tests for a real C# null and bypasses Unity's overloaded comparison, so
        // the handlers of a destroyed previous button are still removed.
        if (!ReferenceEquals(pressedLast, null))
        {
            ImagePicker.OnImagePick -= pressedLast.OnImagePicked;
            ImagePipeline.OnPipelineCompleted -= pressedLast.OnImagePipelineCompleted;
            ImageRecorder.OnImageRecorded -= pressedLast.OnImagePicked;
            VideoPicker.OnVideoPick -= pressedLast.OnVideoPicked;
            VideoRecorder.OnVideoRecorded -= pressedLast.OnVideoPicked;
        }
        pressedLast = this;
    }

    private void OnVideoPicked(string path)
    {
        // Unlike images, video handlers are removed as soon as a path arrives, since no pipeline
        // step follows.
        VideoPicker.OnVideoPick -= OnVideoPicked;
        VideoRecorder.OnVideoRecorded -= OnVideoPicked;

        if (loadingPanel)
        {
            loadingPanel.SetActive(true);
        }
        fileExtension = path.Substring(path.LastIndexOf('.') + 1);
        Singleton<FileUploader>.Instance.Upload(path, fileExtension, (url) =>
        {
            if (url != null)
            {
                string oldUrl = urlField.text;
                if (oldUrl.Contains("firebasestorage"))
                {
                    Singleton<FileUploader>.Instance.Delete(MEDIA_TYPE.VIDEO, oldUrl);
                }
                urlField.text = url;
            }
            if (loadingPanel)
            {
                loadingPanel.SetActive(false);
            }
        });
    }
}
