using UnityEngine;

/// <summary>
/// Applies a car's saved tuning to its model: chassis colour, wheel colour and glass tint, each only
/// where the car's TuningConfig enables it.
/// </summary>
[RequireComponent(typeof(CarStateHolder))]
public class TuningController : TuningBehaviour
{
    private CarState car;

    public TuningState State { get; private set; }

    public static string PrefsTag(string carId)
    {
        return string.Format("{0}_tuning", carId);
    }

    public void Initialize()
    {
        car = GetComponent<CarStateHolder>().state;
    }

    /// <summary>
    /// A car with nothing saved gets the default TuningState.
    /// </summary>
    public void Load()
    {
        State = TuningState.Create(PlayerPrefs.GetString(PrefsTag(car.id)));
        SetChasisColor(State.ChasisColor);
        SetWheelColor(State.WheelColor);
        SetGlassTint(State.GlassTint);
    }

    public override void SetChasisColor(int color)
    {
        base.SetChasisColor(color);
        if (car.tuning.chasisColor && color >= 0 && color < car.tuning.chasisColors.Count)
            Paint<CarChasisRenderer>(car.tuning.chasisColors[color].color);
    }

    public override void SetWheelColor(int wheelColor)
    {
        base.SetWheelColor(wheelColor);
        if (car.tuning.wheelColor && wheelColor >= 0 && wheelColor < car.tuning.wheelColors.Count)
            Paint<CarWheelRenderer>(car.tuning.wheelColors[wheelColor].color);
    }

    /// <summary>
    /// The tint is the glass's opacity, kept within the config's bounds.
    /// </summary>
    public override void SetGlassTint(float tint)
    {
        base.SetGlassTint(tint);
        if (car.tuning.glassTint)
            Paint<CarToneRenderer>(new Color(0, 0, 0, Mathf.Clamp(tint, car.tuning.glassTintConfig.min, car.tuning.glassTintConfig.max)));
    }

    private void Paint<T>(Color color) where T : RendererHolder
    {
        foreach (T holder in GetComponentsInChildren<T>(true))
        {
            Renderer target = holder.Renderer;
            Material painted = MaterialPainter.ApplyColor(target.sharedMaterials[holder.material], color);
            MaterialPainter.ApplyMaterial(painted, holder.material, target);
        }
    }
}
