/*
 * Toggles a set of renderers' objects together and sets their material alpha from a 0 to 1 value
 * mapped into the min to max range. The first renderer defines Value, so the array must not be
 * empty. Awake applies the stored alpha, and each alpha assignment applies it again to every
 * material.
 */
using System;
using UnityEngine;

public class OpacityControlSink : ToggleControlSink
{
    [SerializeField]
    private string label;

    [SerializeField]
    private float _alpha = 1f;
	
    public UnityEngine.Renderer[] renderers;

    [SerializeField]
    private string icon = "\ue601";

    public float min = 0.15f;
    public float max = 1.0f;

    public override event Action<bool> ValueChanged;

    public override string Label
    {
        get
        {
            return label;
        }
    }

    public override string Icon
    {
        get
        {
            return Value ? icon : string.Empty;
        }
    }

    public override bool Value
    {
        get
        {
            return renderers[0].gameObject.activeSelf;
        }
        set
        {
            if (renderers[0].gameObject.activeSelf != value)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].gameObject.SetActive(value);
                }
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }

    public float alpha
    {
        get
        {
            return _alpha;
        }
        set
        {
            _alpha = value;
            UpdateRendererAlpha();
        }
    }

    private void Awake()
    {
        UpdateRendererAlpha();
    }

    private void UpdateRendererAlpha()
    {
        // Example: _alpha 0.5 with min 0.15 and max 1 gives 0.15 + 0.85 * 0.5 = 0.575, and even 0
        // leaves the materials at 0.15.
        var alpha = min + (max - min) * _alpha;
        for (int i = 0; i < renderers.Length; i++)
        {
            // Renderer.materials returns this renderer's own material instances, so objects
            // sharing the material are not changed.
            var materials = renderers[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                var color = materials[j].color;
                color.a = alpha;
                // Color is a struct, so the edited copy must be written back.
                materials[j].color = color;
            }
        }
    }
}
