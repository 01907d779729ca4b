/*
 * Holds one floating-text message: its text, colour and size. SetTextData overwrites all three,
 * copying the FloatVariable's current value into size, and returns the same instance so it can be
 * passed inline. TextDone raises EOnTextDone with this instance and needs a subscriber.
 */
using System;
using UnityEngine;

[Serializable]
public class TextData
{
    public delegate void DOnTextDone(TextData textData);
    public event DOnTextDone EOnTextDone;

    public string text;
    public Color color;
    public float size;

    public TextData()
    {

    }

    public TextData(string text, Color color, FloatVariable size)
    {
        this.text = text;
        this.color = color;
        this.size = size.value;
    }

    public void TextDone()
    {
        EOnTextDone.Invoke(this);
    }

    public TextData SetTextData(string text, Color color, FloatVariable size)
    {
        this.text = text;
        this.color = color;
        this.size = size.value;
        return this;
    }
}
