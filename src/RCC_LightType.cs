/*
 * Four light kinds, numbered implicitly 0 to 3 in declaration order.
 */
using UnityEngine;

public enum RCC_LightType { HeadLight, BrakeLight, ReverseLight, Indicator }
