/*
 * Asset kinds a localized term can hold, with text first.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        Object
    }
}
