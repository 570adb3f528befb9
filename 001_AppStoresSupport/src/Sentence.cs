/*
 * Holds serializable data for one sentence: a text term, an audio term and a delay in seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Sentence
{
	public string sentenceTextTerm;
	public string sentenceAudioTerm;
	public float sentenceDelayInSeconds;
}
