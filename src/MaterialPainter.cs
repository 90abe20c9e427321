/*
 * Tints materials by setting whichever color properties their shader uses, and places a material
 * into a renderer slot either by replacing it in the shared array or by copying properties into
 * the renderer's instance.
 */
using UnityEngine;

public class MaterialPainter
{
    /// <summary>
    /// With instantiateNew true the caller gets a fresh copy and m stays unchanged; with false, m
    /// itself is modified and returned.
    /// </summary>
    public static Material ApplyColor(Material m, Color c, bool instantiateNew = true)
    {
        if (instantiateNew)
        {
            m = Object.Instantiate(m);
        }

        // Shaders are matched by exact name; any shader not listed falls back to the main color
        // property.
        switch (m.shader.name)
        {
            case "OG/MaskedStandart(Specular setup)":
            case "Custom/CustomStandard (Specular setup)":
                m.SetColor("_MaskColor", c);
                break;
            case "ColorMask/Standard":
            case "ColorMask/Standard (Specular setup)":
                m.SetColor("_RedColor", c);
                m.SetColor("_BlueColor", c);
                m.SetColor("_GreenColor", c);
                m.SetColor("_AlphaColor", c);
                break;
            default:
                m.color = c;
                break;
        }

        return m;
    }

    public static void ApplyMaterial(Material mat, int index, Renderer renderer, bool shared = false)
    {
        if (shared)
        {
            // The array is copied out, changed and assigned back, since editing the returned array
            // alone does not update the renderer.
            var materials = renderer.sharedMaterials;
            materials[index] = mat;
            renderer.sharedMaterials = materials;
        }
        else
        {
            // The slot keeps its own material instance and only takes over mat's property values.
            renderer.materials[index].CopyPropertiesFromMaterial(mat);
        }
    }
}
