using System;

/// <summary>
/// A question that a Questionable can be asked: the term of its text and the answer, told sentence
/// by sentence.
/// </summary>
[Serializable]
public class Question
{
    public string questionTextTerm;
    public Sentence[] answers;
}
