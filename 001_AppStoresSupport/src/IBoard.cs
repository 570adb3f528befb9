/*
 * Contract for an object whose text can be set and read back.
 */
using UnityEngine;

interface IBoard
{
    void SetText(string str);
    string GetText();
}
