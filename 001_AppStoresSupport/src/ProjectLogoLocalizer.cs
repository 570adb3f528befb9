/*
 * Takes the logo sprites from the project's artwork settings instead of the serialized fields,
 * reusing the base language switching.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectLogoLocalizer : LogoLocalizer
{
        protected override Sprite LogoSpriteAr {
        get {
            return GameManager.ProjectSettings.projectArtwork.projectLogoAr;
        }
    }
        protected override Sprite LogoSpriteEn {
        get {
            return GameManager.ProjectSettings.projectArtwork.projectLogoEn;
        }
    }
}
