/*
 * Looks up colors by name in a ColorPresets asset. Get loads the asset from Resources when it is
 * not yet stored, and relies on OnEnable to put the instance in the static field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ColorPresets : ScriptableObject
{
    [Serializable]
    public class Preset
    {
        public string name;
        public Color color;
    }

    [SerializeField]
    List<Preset> presets;

    private static ColorPresets asset;
    void OnEnable()
    {
        asset = this;
    }

    public static Color Get(string name)
    {
        if (asset == null)
        {
            Resources.Load<ColorPresets>("ColorPresets");
        }
        // First throws if no preset has exactly this name.
        return asset.presets.First(p => p.name.CompareTo(name) == 0).color;
    }
}
