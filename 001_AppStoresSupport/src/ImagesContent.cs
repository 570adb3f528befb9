/*
 * Shows a slideshow of textures on one material slot of a renderer. The texture list is seeded
 * with the inspector images, and the component registers with ImageContentLoader together with a
 * list of image URLs. Initialize runs once, from Start. It fills combinedImages, registers, builds
 * the URL and duration fields and shows the first image. While playing, UpdateContent moves to the
 * next image every switchImageTime seconds and wraps to the start. Outside author mode the
 * interactions offer play/pause when there are two or more images, and a fullscreen panel. Save
 * and load carry the URL list and the switch time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class ImagesContent : PanelContent, IEditable, ISaveable, IInteractable
{
    // Constant Variables
    private const int maxImageResolution = 512;

    [SerializeField]
    private int _editPanelOrder;


    [Header("Images Options")]
    [SerializeField]
    public List<string> ImagesUrls = new List<string>();
    [SerializeField]
    protected List<Texture2D> images;
    [SerializeField]
    protected float switchImageTime = 1;
    [SerializeField]
    protected int imageMaterialIndex;
    [SerializeField]
    private bool isEmissionMateial = true;

    /// <summary>
    /// The slideshow list: the inspector images come first, followed by anything added after
    /// registration; currentImageIndex points into this list.
    /// </summary>
    public List<Texture2D> combinedImages = new List<Texture2D>();

    [SerializeField]
    private Renderer _renderer;
    /// <summary>
    /// Collects frame time until it reaches switchImageTime, then UpdateContent sets it back to
    /// zero.
    /// </summary>
    private float timeSinceLastSwitch;
    private int currentImageIndex;

    private Interaction playInteraction;
    private Interaction fullscreenInteraction;
    /// <summary>
    /// Makes Initialize a one-time setup, so a second call, from Start or elsewhere, returns early.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Falls back to the renderer's main texture while the current index has no image (yet).
    /// </summary>
    public Texture CurrentTexture
    {
        get
        {
            // The index is past the end while the list is shorter than it, for example index 0 on
            // an empty list before any image exists.
            if (combinedImages.Count > currentImageIndex)
            {
                return combinedImages[currentImageIndex];
            }
            else
            {
                return _renderer.material.mainTexture;
            }
        }
    }


    public int GetOrder { get { return _editPanelOrder; } }


    public Interaction GetInteraction1
    {
        get
        {
            // Returns null, which hides play/pause, unless PlayByInteracting is set and there are
            // at least two images to cycle.
            if (controlOptions.PlayByInteracting && combinedImages.Count > 1)
            {
                return playInteraction;
            }
            else
            {
                return null;
            }
        }
    }

    public Interaction GetInteraction2
    {
        get
        {
            return fullscreenInteraction;
        }
    }

    public Interaction GetInteraction3
    {
        get
        {
            return null;
        }
    }

    public bool Interact1Check()
    {
        // Applies the same test as NeedsPlayInteraction.
        return !GameManager.IsAuthorMode && combinedImages != null && combinedImages.Count > 1;
    }

    public bool Interact2Check()
    {
        return !GameManager.IsAuthorMode;
    }

    public bool Interact3Check()
    {
        return false;
    }

    void Start()
    {
        Initialize();
    }

    private void UpdateImageDuration()
    {
        // editableFields index 1 is the ImageDuration number field created in Initialize.
        switchImageTime = (editableFields[1] as EntityNumberField).FieldValue;
    }

    private void UpdateUrlFieldTarget()
    {
        // editableFields index 0 is the multi-string URL field.
        ImagesUrls = (editableFields[0] as EntityMultiStringField).FieldStrings;

        // The list is cleared and given the inspector images again, as in Initialize, before
        // re-registering so the loader can add the images of the new URLs.
        combinedImages.Clear();
        combinedImages.AddRange(images);
        ImageContentLoader.Instance.RegisterImageContent(this);
    }

    public List<EntityField> GetFields()
    {
        return editableFields;
    }

    public override void UpdateContent()
    {
        if (!isPlaying)
            return;

        // Example: with switchImageTime 1, time adds up over frames until it is at least 1. On the
        // next frame it resets to 0 and advances without adding that frame's deltaTime, so each
        // image stays up a little longer than one second.
        if (timeSinceLastSwitch < switchImageTime)
        {
            timeSinceLastSwitch += Time.deltaTime;
        }
        else
        {
            timeSinceLastSwitch = 0;
            // The index advances before drawing, so the next image appears on the same frame the
            // timer resets.
            IncreaseIndex();
            ShowNextImage();
        }
    }

    private void TogglePlay()
    {
    }
    public override void Play()
    {

        isPlaying = true;

    }

    public override void Pause()
    {
        isPlaying = false;
    }

    public override void Stop()
    {
        isPlaying = false;
        // Unlike Pause, Stop rewinds to the first image and draws it right away.
        currentImageIndex = 0;
        ShowNextImage();
    }

    private void ShowNextImage()
    {
        // An empty list or an index past the end draws nothing, so the renderer keeps its previous
        // texture.
        if (combinedImages.Count > 0 && combinedImages.Count > currentImageIndex)
        {
            // Renderer.materials gives this renderer its own material instances, so other objects
            // that share the material keep their texture.
            _renderer.materials[imageMaterialIndex].mainTexture = combinedImages[currentImageIndex];
            if (isEmissionMateial == true)
            {
                // The emission map gets the same texture, so an emissive material lights up with
                // the current image.
                _renderer.materials[imageMaterialIndex].SetTexture("_EmissionMap", combinedImages[currentImageIndex]);
            }
        }
    }

    public override void Initialize()
    {
        if (initialized)
        {
            return;
        }

        base.Initialize();
        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
        }

        // A new list filled from images keeps later additions out of the inspector list; a null
        // images list makes AddRange throw.
        combinedImages = new List<Texture2D>();
        combinedImages.AddRange(images);

        if (ImagesUrls == null || ImagesUrls.Count == 0)
        {
            ImagesUrls = new List<string> { string.Empty };
        }

        // Registration runs after combinedImages holds the inspector images and before the
        // editable fields are built.
        ImageContentLoader.Instance.RegisterImageContent(this);


        editableFields = new List<EntityField>()
        {
            new EntityMultiStringField("ImageUrl", UpdateUrlFieldTarget,
                false, ImagesUrls),

            new EntityNumberField ("ImageDuration", UpdateImageDuration,
                false, switchImageTime,false)

        };

        ShowNextImage();
        initialized = true;
    }

    private void IncreaseIndex()
    {
        currentImageIndex++;
        // Wraps around: with 3 images the index goes 2 → 3 → 0. With no images it always returns
        // to 0.
        if (currentImageIndex >= combinedImages.Count)
        {
            currentImageIndex = 0;
        }
    }


    public void InitializeInteractions()
    {
        // The tip and the icon are passed as methods, so they are read when shown and follow the
        // current IsPlaying value.
        playInteraction = new Interaction(GetPlayInteractionTip, GetPlayInteractionSprite, TogglePlay, NeedsPlayInteraction);
        // The fullscreen interaction calls SecondInteraction, which opens the ShowImage panel;
        // InteractCheck allows it only outside author mode.
        fullscreenInteraction = new Interaction("FULLSCREEN", InteractionIconName.Default, SecondInteraction,
         InteractCheck);
    }

    private bool NeedsPlayInteraction()
    {
        return !GameManager.IsAuthorMode && combinedImages != null && combinedImages.Count > 1;
    }

    private bool InteractCheck()
    {
        return !GameManager.IsAuthorMode;

    }

    private string GetPlayInteractionTip()
    {
        // The tip names the action a press would take, so it reads Pause while the slideshow
        // plays.
        if (IsPlaying)
        {
            return "Pause";
        }
        else
        {
            return "Play";
        }
    }

    private Sprite GetPlayInteractionSprite()
    {
        if (IsPlaying)
        {
            return GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Pause);
        }

        return GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Play);
    }

    /// <summary>
    /// Switches between Play and Pause based on IsPlaying.
    /// </summary>
    public void FirstInteraction()
    {
        if (IsPlaying)
        {
            Pause();
        }
        else
        {
            Play();
        }
    }


    public void SecondInteraction()
    {
        UIManager.Instance.OpenPanel(UI_Panels.ShowImage);
    }


    public DataModel SaveToDataModel()
    {
        return new ImagesContentDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        ImagesContentDataModel dataModel = JsonUtility.FromJson<ImagesContentDataModel>(data);
        dataModel.LoadFromDataModel(this);
    }

    public void OnLookEnter()
    {
    }

    public void OnLookExit()
    {
    }

    private class ImagesContentDataModel : DataModel
    {

        [SerializeField]
        private List<string> _imagesUrls;
        [SerializeField]
        private float _switchImageTime;

        public ImagesContentDataModel(ImagesContent content)
        {
            // The model holds the same list object as the component, and serialization reads it at
            // save time.
            _imagesUrls = content.ImagesUrls;
            _switchImageTime = content.switchImageTime;
        }

        public void LoadFromDataModel(ImagesContent content)
        {
            // Only the fields change here. The displayed images and the editor fields use the new
            // values only if Initialize runs afterwards or the URL field is edited; once
            // initialized, Initialize returns early.
            content.ImagesUrls = _imagesUrls;
            content.switchImageTime = _switchImageTime;
        }
    }
}
