/*
 * Displays a player's name and country flag and turns the tag each frame to stay parallel to the
 * main camera's view. SetName picks the Arabic or English font before shaping and writing the
 * text. SetFlag loads a flag texture from Resources by country code.
 */
using UnityEngine;
using ArabicSupport;
using TMPro;

public class NameTag : MonoBehaviour
{ 
    [SerializeField]
    private TextMeshPro nametag;
    [SerializeField]
    private Renderer flagRenderer;
    [SerializeField]
    private TMP_FontAsset arabicFont;
    [SerializeField]
    private TMP_FontAsset englishFont;
    private Camera m_Camera;

    private Texture2D flag;
    void Update()
    {
        if (m_Camera == null)
        {
            m_Camera = Camera.main;
        }
        else
        {
            // Pointing the forward axis opposite the camera's view direction, with the camera's up
            // as up, keeps the tag aligned with the screen wherever it sits.
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
             m_Camera.transform.rotation * Vector3.up);
        }
       
    }

    public void SetName(string name)
    {
        SetFont(name);
        if (nametag != null)
        {
            // ArabicFixer.Fix shapes Arabic text for display.
            nametag.text = ArabicFixer.Fix(name);
        }
        else
        {
            nametag.text = "Guest";
        }
    }

    public void SetFlag(string country)
    {
        if(country != string.Empty && flagRenderer != null){
            if(country == "IL"){
                country = "PS"; // IL to PS
            }
       // The code is trimmed and uppercased to form the Resources path; a missing texture leaves
       // the renderer unchanged.
       flag = Resources.Load<Texture2D>(country.Trim().ToUpper());
       if(flagRenderer != null && flag != null)
       {
            // Reading material gives this renderer its own instance, so the following
            // sharedMaterial changes affect that copy and not the shared asset.
            flagRenderer.material.mainTexture = flag;
            flagRenderer.sharedMaterial.shader = Shader.Find("Diffuse");
			flagRenderer.sharedMaterial.color = new Color (0.51f,0.51f,0.51f,0.51f);
       }

        }
    }

  

    
    public bool HasArabicCharacter(string input)
{
    // Arabic characters fall between 0x0600 and 0x06FF
    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u0600-\u06FF]|[\u0750-\u077F]|[\uFB50-\uFC3F]|[\uFE70-\uFEFC]");
    return regex.IsMatch(input);
}
    private void SetFont(string name)
    {
        // A single character in the listed ranges, even in a mostly Latin name, selects the Arabic
        // font.
        if (HasArabicCharacter(name))
        {
            nametag.font = arabicFont;
        }
        else
        {
            nametag.font = englishFont;
        }
    }
}
