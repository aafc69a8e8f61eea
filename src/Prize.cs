/*
 * Serializable pair of a prize type string and an integer value.
 */
using System;
using UnityEngine;

[Serializable]
internal class Prize
{
    public string type;

    public int value;

    public Prize(string type, int value)
    {
        this.type = type;
        this.value = value;
    }
}
