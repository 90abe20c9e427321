/*
 * Serializable data describing which tuning options a car offers and the choices or ranges for
 * each. Each option has a bool flag alongside either a list of entries or a single range object.
 * BaseConfig and its subclasses are the entry types, and several of them declare no fields of
 * their own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TuningConfig
{
	public bool chasisColor;
	public bool clirrens;
	public bool wheels;
	public bool wheelColor;
	public bool engine;
	public bool suspension;
	public bool brakes;
	public bool nitro;
	public bool glassTint;
	public bool number;
	public bool spoilers;
	public bool hoods;
	public bool doors;
	public bool wheelCamber;

	public int maxRepairCost = 1000;

	public GlassTintConfig glassTintConfig = new GlassTintConfig();
	/// <summary>
	/// ChasisColorConfig adds nothing to ColorConfig, so each entry here carries just one color.
	/// </summary>
	public List<ChasisColorConfig> chasisColors = new List<ChasisColorConfig>();
	public List<ColorConfig> wheelColors = new List<ColorConfig>();
	public List<PrefabConfig> wheelConfigs = new List<PrefabConfig>();
	/// <summary>
	/// Default range 0.05 to 0.5; TuningState's front and rear clearance both default to 0.1,
	/// inside it.
	/// </summary>
	public ClirrensConfig clirrensConfig = new ClirrensConfig();
	public List<EngineConfig> engineConfigs = new List<EngineConfig>();
	public List<SuspensionConfig> suspensionConfigs = new List<SuspensionConfig>();
	public List<BrakesConfig> brakesConfigs = new List<BrakesConfig>();
	public List<NitroConfig> nitroConfigs = new List<NitroConfig>();
	public NumberConfig numberConfig = new NumberConfig();
	public List<PrefabConfig> spoilersConfig = new List<PrefabConfig>();
	public List<PrefabConfig> hoodsConfig = new List<PrefabConfig>();
	public WheelCamberConfig wheelCamberConfig = new WheelCamberConfig();
	public List<DoorsConfig> doorConfigs = new List<DoorsConfig>();
}

[System.Serializable]
public class ColorConfig : BaseConfig
{
	public Color color = Color.white;
}

[System.Serializable]
public class ClirrensConfig : BaseConfig
{
	public float min = 0.05f;
	public float max = 0.5f;
}

[System.Serializable]
public class WheelCamberConfig : BaseConfig
{
	public float min = 0.05f;
	public float max = 0.5f;
}


[System.Serializable]
public class EngineConfig : BaseConfig
{
	public int power = 0;
	public int maxSpeed = 0;
}

[System.Serializable]
public class GlassTintConfig : BaseConfig
{
	public Material material;
	/// <summary>
	/// Default tint range 0.1 to 1, with TuningState.GlassTint starting at 0.1, the minimum.
	/// </summary>
	public float min = 0.1f;
	public float max = 1f;
}

[System.Serializable]
public class SuspensionConfig : BaseConfig
{
	public float front = 7000;
	public float rear = 7000;

	public float forward = 1000;
	public int spring = 40000;
	public int damping = 1500;
}

[System.Serializable]
public class NumberConfig : BaseConfig
{
}

/// <summary>
/// Empty root type shared by every entry kind declared here.
/// </summary>
[System.Serializable]
public class BaseConfig
{
}

[System.Serializable]
public class PrefabConfig : BaseConfig
{
}

[System.Serializable]
public class ChasisColorConfig : ColorConfig
{
}

[System.Serializable]
public class BrakesConfig : BaseConfig
{
}

[System.Serializable]
public class NitroConfig : BaseConfig
{
}

[System.Serializable]
public class DoorsConfig : BaseConfig
{
}
