/*
 * Adds no members to RendererHolder, so it carries only that base behavior.
 */
using UnityEngine;

public class CarToneRenderer : RendererHolder
{
}
