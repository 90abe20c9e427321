using UnityEngine;

/// <summary>
/// Adds no members to RendererHolder, so it carries only that base behavior.
/// </summary>
public class CarWheelRenderer : RendererHolder
{
}
