using I2.Loc;
using UnityEngine;

/// <summary>
/// Something the player can ask questions. Interacting opens the QuestionsPanel with its questions;
/// the panel plays each answer sentence's audio term here and calls Done when it closes, after
/// which it can be asked again.
/// </summary>
[RequireComponent(typeof(AudioSource), typeof(Localize))]
public class Questionable : Interactable
{
    [SerializeField] private Question[] questions;

    private bool asking;

    /// <summary>
    /// Length in seconds of the answer clip; 0 when the audio term gave no clip.
    /// </summary>
    public float CurrentAudioLength
    {
        get
        {
            AudioClip clip = GetComponent<AudioSource>().clip;
            return clip == null ? 0 : clip.length;
        }
    }

    public override void InitializeInteractions()
    {
        Interaction1 = new Interaction("ASK", InteractionIconName.Default, Ask, () => !asking);
    }

    private void Ask()
    {
        asking = true;
        UIManager.Instance.GetPanel<QuestionsPanel>().Open(this, questions);
    }

    public void PlayAnswerAudio(string audioTerm)
    {
        GetComponent<Localize>().SetTerm(audioTerm);
        GetComponent<AudioSource>().Play();
    }

    public void StopAnswerAudio()
    {
        GetComponent<AudioSource>().Stop();
    }

    public void Done()
    {
        StopAnswerAudio();
        asking = false;
    }
}
