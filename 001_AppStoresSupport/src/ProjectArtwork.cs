using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "ProjectArtwork", menuName = "New Setting File/ProjectArtwork", order = 1)]
public class ProjectArtwork : ScriptableObject
{
    [Header("Artwork")]
    public Sprite projectLogoEn;
    public Sprite projectLogoAr;
    public string introLogoAr;
    public string introLogoEn;
    public Sprite companyLogoEn;
    public Sprite companyLogoAr;
    public string copyrightTerm;


    [Header("BackGrounds")]
    public Sprite[] menuAndLoadingBackGrounds;

    [Header("Audio")]
    public AudioClip MainMenuMusic;
    public AudioClip UiAcceptSound;
    public AudioClip UiBackSound;
    public AudioClip UiHoverSound;
    public float FootStepsVolume = 0.5f;

    [Header("Fonts")]
    public Font englishFont;
    public Font arabicFont;

    public TMP_FontAsset arabicTextMeshProFont;
    public TMP_FontAsset englishTextMeshProFont;
    public TMP_FontAsset arabicTextMeshProFont_DS;
    public TMP_FontAsset englishTextMeshProFont_DS;

    [Header("Color Groups")]
    public ColorGroup[] colorGroups;
    [Header("Default Sprites")]
    public InteractionIcon[] InteractionSprites;

    //This will return a color group fromn the Artwork Color groups by name
    public ColorGroup GetColorGroup(ColorGroupName groupName)
    {
        for (int i = 0; i < colorGroups.Length; i++)
        {
            // With duplicate group names, only the first match is returned; callers must handle
            // null for a name that is not present.
            if (colorGroups[i].groupName == groupName)
            {
                return colorGroups[i];
            }
        }
        return null;
    }

    //This will return a sprite fromn the Artwork Sprite groups by name
    public Sprite GetInteractionIcon(InteractionIconName spriteName)
    {
        for (int i = 0; i < InteractionSprites.Length; i++)
        {
            if (InteractionSprites[i].interactionIconName == spriteName)
            {
                // Returns the entry's sprite, which is itself null if it was left unassigned.
                return InteractionSprites[i].sprite;
            }
        }
        return null;
    }
}
